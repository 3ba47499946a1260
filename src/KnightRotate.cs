using UnityEngine;
using System.Collections.Generic;

public class KnightRotate : MonoBehaviour
{

    public List<GameObject> KnightProperties;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < KnightProperties.Count; i++)
        {
            // Each listed object turns to face the main camera every frame, so Camera.main must
            // exist.
            KnightProperties[i].transform.LookAt(Camera.main.gameObject.transform);


        }

    }
}
