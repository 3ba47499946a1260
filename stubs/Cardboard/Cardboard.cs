// A plain stand-in for the Google Cardboard SDK for Unity. Stereo rendering and head tracking
// belong to the SDK's renderer and the phone's sensors, which are not rebuilt here.
using UnityEngine;

public class Cardboard : MonoBehaviour {
    public bool VRModeEnabled = true;

    // True in the frame in which the viewer's button touches the screen: a touch or a click.
    public bool Triggered
    {
        get { return Input.touchCount > 0 || Input.GetMouseButtonDown(0); }
    }
}

public class StereoController : MonoBehaviour {
}

public class CardboardHead : MonoBehaviour {
}
