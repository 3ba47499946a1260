/*
 * Shows a speech object named Pivot when the main camera comes within distanceToPlayer of the
 * object named GhostShootInteraction. Both objects are looked up once, in Start.
 */
using UnityEngine;


public class ShowText : MonoBehaviour {

    GameObject SpeechScale;
    GameObject Parent;
    public float distanceToPlayer = 20;
    // Use this for initialization
    void Start () {
        SpeechScale = GameObject.Find("Pivot");
        Parent = GameObject.Find("GhostShootInteraction");

    }
	
	// Update is called once per frame
	void Update () {

        
        float distance = Vector3.Distance(Camera.main.transform.position, Parent.transform.position);
        Vector3 theScale = new Vector3(0.1f, 0.1f, 0.1f);

        // Within range, the scale grows by 0.1 per frame and is capped at 1 after about ten
        // frames. Out of range, it snaps back to 0.01.
        if (distance <= distanceToPlayer)
        {
            SpeechScale.transform.localScale += theScale;
            if(SpeechScale.transform.localScale.x >= 1)
            SpeechScale.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            SpeechScale.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        }
    }
}
