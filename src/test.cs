using UnityEngine;

public class test : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {

        // Shows the current number of touches, for checking touch input on a device.
        GetComponent<UnityEngine.UI.Text>().text = "" + Input.touchCount;
	}
}
