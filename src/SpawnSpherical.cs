/*
 * Spawns ghosts picked at random from ghostSprites at random points 20 units from the main camera,
 * until 20 have appeared. Once IncreaseKillCount has been called 20 times, DemoScene is reloaded.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SpawnSpherical : MonoBehaviour {

    Vector3 playerPosition;
    public List<GameObject> ghostSprites;
    float timer;
    float amountSpawned;
    float amountKilled;
    public float upperLimit = 2f;
    public float lowerLimit = .75f;
    float totalToSpawn = 20f;
    public float waitForCompletion = 2f;

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        playerPosition = GameObject.Find("Main Camera").transform.position;
        
        timer += Time.deltaTime;


        // A new random threshold is drawn every frame, so the wait is not a single uniform draw
        // between lowerLimit and upperLimit. The kill check below also runs only when this test
        // passes.
        if (timer >= Random.Range(lowerLimit, upperLimit))
        {
            // Ghosts spawn until totalToSpawn have appeared.
            if (amountSpawned < totalToSpawn)
            {
                int i = Random.Range(0, ghostSprites.Count);

                Instantiate(ghostSprites[i], RandomSpawnOffset() + playerPosition , Quaternion.identity);
       

                amountSpawned++;

                timer = 0;
            }

            if(amountKilled == totalToSpawn)
            {
                SceneManager.LoadScene("DemoScene");

            }

        }

        
    }

    
    /// <summary>
    /// Uses Cos(u) as z and Abs(sin u sin v) as height, so points stay in the upper half. Any draw
    /// with a height of 0.7 or more is retried, which keeps spawns below about 44 degrees of
    /// elevation.
    /// </summary>
    public static Vector3 OnUnitSphere()
    {
        

        float u = Random.value * Mathf.PI * 2;
        float v = Random.value * Mathf.PI * 2;

        float x = Mathf.Sin(u);

        if(Mathf.Abs(x * Mathf.Sin(v)) >= 0.7)
        {
            return OnUnitSphere();
        }

        return new Vector3((x * Mathf.Cos(v)), Mathf.Abs(x * Mathf.Sin(v)), (Mathf.Cos(u)));
    }

    Vector3 RandomSpawnOffset()
    {
        return OnUnitSphere() * 20f;
    }

    public void IncreaseKillCount()
    {
        amountKilled++;

        print(amountKilled);
    }
}
