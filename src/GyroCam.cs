/*
 * Drives this object's rotation from the device gyroscope, from mouse or touch drag, or from a
 * fixed rotation. Awake sets the static Instance and falls back to drag input when no gyroscope is
 * reported. Each Update builds a target rotation: either the converted gyro attitude or a
 * smoothed, drag-driven Euler rotation. After SetGyroInput, that target blends back to the gyro
 * over one second. _pctFolow then eases between the rotation passed to HardSetRotation and the
 * target, and the result is applied after the fixed 180 degree yaw in _initRotation.
 */
using UnityEngine;

public class GyroCam : MonoBehaviour {
	public bool ManualInput = false;
	public static GyroCam Instance;
	public GameObject GyroButtonGO;

    float _stopManualTimer = 0;


    Vector2 _prevInput;

    bool _followGyro = true;
    public bool FollowGyro
    {
        get {
            return _followGyro;
        }
        set{
            _followGyro = value;
        }
    }

	// Use this for initialization
	void Awake () {
		Instance = this;
		Input.gyro.enabled = true;
		if(!SystemInfo.supportsGyroscope)
		{
			GyroButtonGO.SetActive(false);
			ManualInput = true;
		}
	}

	/// <summary>
	/// Negates z and w of the gyro attitude and pre-rotates it by 90 degrees about x before it is
	/// used as a camera rotation.
	/// </summary>
	static Quaternion ConvertRotation(Quaternion q)
	{ return Quaternion.Euler(90f, 0f, 0f) * new Quaternion(q.x, q.y, -q.z, -q.w); }


	Quaternion startRot = Quaternion.Euler(0, 180, 0);
	float _pctFolow = 1;
	Quaternion _hardSetQuat = Quaternion.identity;

	public void HardSetRotation(Quaternion rot)
	{
		_hardSetQuat = _initRotation * rot;
        FollowGyro = false;
	}

	Vector3 _manualEuler = Vector3.zero;
	public void SetGyroInput()
	{
		if(ManualInput)
			_stopManualTimer = 1;
	}

	/// <summary>
	/// Switching to drag input seeds the drag state from the current rotation. The added 180
	/// degrees of yaw cancels _initRotation's yaw, roll is dropped, and pitch is mapped into
	/// -90..90, so a reported pitch of 350 becomes -10.
	/// </summary>
	public void SetManualInput()
	{
        _stopManualTimer = 0;
        if(ManualInput)
		    return;




		ManualInput = true;
		Vector3 currEuler = transform.rotation.eulerAngles;
		currEuler = new Vector3(currEuler.x, currEuler.y + 180, currEuler.z);
		_manualGyro = Quaternion.Euler(currEuler);
		currEuler.z = 0;
		_manualEuler = currEuler;

		if(_manualEuler.x > 90)
			_manualEuler.x = _manualEuler.x -360;
		_manualEuler.x = Mathf.Clamp(_manualEuler.x, -90, 90);



	}

	Quaternion _initRotation = Quaternion.Euler(0, 180, 0);
	Quaternion _manualGyro = Quaternion.identity;

	public void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			_prevInput = Input.mousePosition;
		}
		else if(Input.GetMouseButton(0))
		{
			Vector2 currInput = Input.mousePosition;
			Vector2 diffInput = currInput - _prevInput;

			if(ManualInput)
			{
				_manualEuler.y += (diffInput.x * Time.deltaTime) * .2f;
				_manualEuler.x -= (diffInput.y * Time.deltaTime) * .2f;
				_manualEuler.x = Mathf.Clamp(_manualEuler.x, -90, 90);
			}

		}


		Quaternion targetRot;
		if(ManualInput)
		{
			_manualGyro = Quaternion.Lerp(_manualGyro,Quaternion.Euler(_manualEuler), Time.deltaTime*3);
			targetRot = _manualGyro;

			if(_stopManualTimer > 0)
			{
				_stopManualTimer -= Time.deltaTime;
				if(SystemInfo.supportsGyroscope)
				{
					if(_stopManualTimer <= 1)
					{
						targetRot = Quaternion.Lerp(ConvertRotation(Input.gyro.attitude),targetRot,_stopManualTimer);
					}

					if(_stopManualTimer <= 0)
					{
						ManualInput = false;
					} 
				}
			}
		}
		else
		{
			targetRot = ConvertRotation(Input.gyro.attitude);
		}






        //Lerp more smoothly.
        if (FollowGyro && _pctFolow < 1)
        {
            // Closes about 6 x deltaTime of the remaining gap each frame and snaps to the end once
            // within 0.001, so the blend finishes instead of creeping on forever.
            _pctFolow = Mathf.Lerp(_pctFolow, 1f, Time.deltaTime * 6);
           if(Mathf.Abs(_pctFolow-1) <= .001f)
                _pctFolow = 1;
        }
        else if (!FollowGyro && _pctFolow > 0)
        {
            _pctFolow = Mathf.Lerp(_pctFolow, 0f, Time.deltaTime * 6);
            if (Mathf.Abs(_pctFolow) <= .001f)
                _pctFolow = 0;
        }


        _pctFolow = Mathf.Clamp01(_pctFolow);

		transform.rotation = _initRotation * Quaternion.Lerp(_hardSetQuat, targetRot, _pctFolow);


	}
}
