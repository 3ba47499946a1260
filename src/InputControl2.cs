/*
 * Minimal walker: every new touch flips continuous forward walking and is counted in taps. Holding
 * W walks forward on any platform.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputControl2 : MonoBehaviour {

    private GameObject[] touchesOld;
    private List<GameObject> touchList = new List<GameObject>();
    CharacterController characterController;
    bool _IsMoving = false;
    float _speed = 5f;

    int taps;

    // Use this for initialization
    void Start () {
        characterController = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0)
        {
            
            touchesOld = new GameObject[touchList.Count];
            touchList.CopyTo(touchesOld);
            touchList.Clear();

            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    taps++;
                    _IsMoving = !_IsMoving;

                   
                 
                }

            }



        }

        
         if (Input.GetKey(KeyCode.W))
        {
            print("W key was pressed");
            characterController.SimpleMove(transform.forward * _speed);


        }
    
     
         // Speed is in units per second; SimpleMove applies it over the frame and adds gravity
         // itself.
         if(_IsMoving)
         {
             characterController.SimpleMove(transform.forward * _speed);

         }
       
    }
}
