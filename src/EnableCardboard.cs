/*
 * Toggles the camera between stereo VR mode and plain mode, and animates a button image to match.
 * Start applies the initial stereo state. Each button click flips _isCardboard and applies it
 * again. Update slides a float frame index toward the last sprite in stereo mode, or toward the
 * first otherwise, at 15 frames per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnableCardboard : MonoBehaviour {
    public GameObject CameraGO;
    public Image CardboardButtonImage;
    public Sprite[] CardboardSprites;
    /// <summary>
    /// Kept as a float so that small per-frame steps add up. With 4 sprites and deltaTime 0.02, it
    /// gains 0.3 per frame and reaches index 3 in ten frames.
    /// </summary>
    float _spriteIndex = 0f;

    bool _isCardboard = true;

	// Use this for initialization
	void Start () {
        SwitchCardboard();
	}
	
	// Update is called once per frame
	void Update () {
        if (_isCardboard)
        {
            if (_spriteIndex < CardboardSprites.Length - 1)
                _spriteIndex += Time.deltaTime * 15;
            else
                _spriteIndex = CardboardSprites.Length - 1;
        }
        else
        {
            if (_spriteIndex > 0)
                _spriteIndex -= Time.deltaTime * 15;
            else
                _spriteIndex = 0;
        }
        _spriteIndex = Mathf.Clamp(_spriteIndex, 0, CardboardSprites.Length - 1);
        // The float index is truncated, so 2.9 shows sprite 2. The clamp above keeps it inside the
        // array.
        CardboardButtonImage.sprite = CardboardSprites[(int)_spriteIndex];

	}

    public void CardboardButtonClicked()
    {
        _isCardboard = !_isCardboard;
        SwitchCardboard();
    }

    /// <summary>
    /// Each component is looked up and checked before it is set, so a camera without one of them
    /// still gets the others switched.
    /// </summary>
    void SwitchCardboard()
    {
        Cardboard cardboard = CameraGO.GetComponent<Cardboard>();
        if(cardboard != null)
        {
            cardboard.VRModeEnabled = _isCardboard;
            cardboard.enabled = _isCardboard;
        }

        if (CameraGO.GetComponent<StereoController>() != null)
            CameraGO.GetComponent<StereoController>().enabled = _isCardboard;

        if (CameraGO.GetComponent<CardboardHead>() != null)
            CameraGO.GetComponent<CardboardHead>().enabled = _isCardboard;

    }
}
