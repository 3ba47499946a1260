/*
 * Player controller whose behaviour depends on the active scene name: it fires bullets in
 * ShootGame and walks in DemoScene. Both flags are recomputed at the start of every Update, before
 * any input is read. On Android a screen tap toggles continuous forward walking. Elsewhere W/S and
 * A/D move and turn, and in the shoot scene holding A lets the mouse aim. N and M load the two
 * scenes directly, and trigger contacts restart or advance scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class InputControl : MonoBehaviour {

    private List<GameObject> touchList = new List<GameObject>();
    bool _IsMoving = false;
    float _speed = 5f;
    CharacterController characterController;
    private GameObject[] touchesOld;
    public GameObject Bullet;
    bool CanIWalk = false;
    bool CanIShoot = false;
    public int shootrange;
    private float _timerCharachter = 0.0f;

    // Use this for initialization
    void Start () {
        characterController = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetActiveScene().name == "ShootGame")
        {
            CanIShoot = true;
        }
        else
        {
            CanIShoot = false;
        }

        if (SceneManager.GetActiveScene().name == "DemoScene")
        {
            CanIWalk = true;
        }
        else
        {
            CanIWalk = false;
        }

        // Triggered is read from the Cardboard component on this same object. Each shot targets
        // the point shootrange units straight ahead of the player.
        if (CanIShoot && GetComponent<Cardboard>().Triggered)
        {
            GameObject bulletClone = Instantiate(Bullet, transform.position, Quaternion.identity);
            bulletClone.GetComponent<Bullet>().SetTarget((transform.forward * shootrange) + transform.position);
        }

        if (CanIWalk && Application.platform != RuntimePlatform.Android)
        {
            CharacterMove();
        }

        if (CanIShoot && Application.platform != RuntimePlatform.Android)
        {
            CharacterShootRotate();
        }
     
        if (Input.touchCount > 0)
        {
            
            touchesOld = new GameObject[touchList.Count];
            touchList.CopyTo(touchesOld);
            touchList.Clear();

            // Each touch that begins this frame flips walking, so two touches starting in the same
            // frame cancel each other out.
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began && CanIWalk)
                {
                    _IsMoving = !_IsMoving;


                }
                
            }



        }
        
         // W flips _IsMoving on every platform, but the flag only drives movement on Android. On
         // other platforms, CharacterMove handles walking while W is held.
         if (Input.GetKeyDown(KeyCode.W) && CanIWalk)
        {
            _IsMoving = !_IsMoving;

        }

        if (Input.GetKeyDown(KeyCode.W) && CanIShoot)
        {
            GameObject bulletClone = Instantiate(Bullet, transform.position, Quaternion.identity);
            bulletClone.GetComponent<Bullet>().SetTarget((transform.forward * shootrange) + transform.position);
        }

         if (Input.GetKeyDown(KeyCode.N))
        {
            SceneManager.LoadScene("ShootGame");
        }

         if (Input.GetKeyDown(KeyCode.M))
        {
            SceneManager.LoadScene("DemoScene");
        }

         if(_IsMoving && Application.platform == RuntimePlatform.Android)
       {
           characterController.SimpleMove(transform.forward * _speed);
       }

         
       
    }

    /// <summary>
    /// Returns true only when the first collider straight ahead is tagged Character; a miss or any
    /// other tag gives false.
    /// </summary>
    private bool Raycast()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit))
        {
            if (hit.transform.gameObject.tag == "Character")

            {

                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// An Enemy contact restarts DemoScene in any scene. A Finish contact loads ShootGame only
    /// while walking is allowed, that is, in DemoScene.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy")
        {
            print("Character hit by enemy");
            SceneManager.LoadScene("DemoScene");
        }

        if (CanIWalk)
        {
            if (other.tag == "Finish")
            {
                SceneManager.LoadScene("ShootGame");
            }
        }

    }

    void CharacterMove()
    {
        if (Input.GetKey(KeyCode.W))
        {
            characterController.SimpleMove(transform.forward * _speed);

        }
        else if (Input.GetKey(KeyCode.S))
        {
            characterController.SimpleMove((transform.forward * -1) * _speed);

        }

        if (Input.GetKey(KeyCode.A))
        {
            transform.Rotate(new Vector3(0, -0.5f, 0));


        }
        else if (Input.GetKey(KeyCode.D))
        {
            transform.Rotate(new Vector3(0, 0.5f, 0));

        }
    }

    float mouseX, mouseY;
    

    /// <summary>
    /// Mouse deltas accumulate only while A is held, but the rotation is written on every call, so
    /// the aim keeps its last value once A is released.
    /// </summary>
    void CharacterShootRotate()
    {
        if (Input.GetKey(KeyCode.A))
        {
            // Yaw is scaled by 5 and wrapped, so 185 becomes -175. Pitch is scaled by 2.4,
            // inverted and held within 85 degrees either way.
            mouseX += (Input.GetAxis("Mouse X")) * 5;

            // wraps the angles between -180 to 180

            if (mouseX <= -180)
            {
                mouseX += 360;
            }
            else if (mouseX > 180)
            {
                mouseX -= 360;
            }

            mouseY -= (Input.GetAxis("Mouse Y")) * 2.4f;

            mouseY = Mathf.Clamp(mouseY, -85, 85);
        }
        transform.rotation = Quaternion.Euler(mouseY, mouseX, 0);
    }
}
