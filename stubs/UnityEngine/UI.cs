// A plain stand-in for the Unity engine's UI: an Image's sprite and color, and a Text's text.
// Nothing is drawn.
namespace UnityEngine.UI;

public class Image : MonoBehaviour {
    public Sprite sprite;
    public Color color = new Color(1, 1, 1, 1);
    Color _fadeFrom, _fadeTo;
    float _fadeTime, _fadeElapsed;

    public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
    {
        _fadeFrom = color;
        _fadeTo = targetColor;
        if (!useAlpha)
            _fadeTo.a = color.a;
        _fadeTime = duration;
        _fadeElapsed = 0;
    }

    // The color moves linearly to the target over the fade's duration.
    void Update()
    {
        if (_fadeElapsed >= _fadeTime)
            return;
        _fadeElapsed += Time.deltaTime;
        float t = _fadeElapsed / _fadeTime;
        color = new Color(Mathf.Lerp(_fadeFrom.r, _fadeTo.r, t), Mathf.Lerp(_fadeFrom.g, _fadeTo.g, t),
            Mathf.Lerp(_fadeFrom.b, _fadeTo.b, t), Mathf.Lerp(_fadeFrom.a, _fadeTo.a, t));
    }
}

public class Text : MonoBehaviour {
    public string text = "";
}
