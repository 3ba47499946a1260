/*
 * Fades the assigned panel to transparent white over three seconds, once, when the object starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuAppearScript : MonoBehaviour {

    public Image myPanel;
    Color colorToFadeTo;
    float fadeTime = 3;

    // Use this for initialization
    void Start()
    {

        colorToFadeTo = new Color(1f, 1f, 1f, 0f);
        myPanel.CrossFadeColor(colorToFadeTo, fadeTime, true, true);


    }
}
