using UnityEngine;

public class Bullet : MonoBehaviour {

    public float speed = 20f;
    Vector3 _target;

    /// <summary>
    /// Gives the point the bullet flies to. InputControl sets it right after spawning the bullet.
    /// </summary>
    public void SetTarget(Vector3 target)
    {
        _target = target;
    }

    // Update is called once per frame
    void Update () {
        transform.position = Vector3.MoveTowards(transform.position, _target, speed * Time.deltaTime);

        // The bullet is gone once it reaches its target.
        if (Vector3.Distance(transform.position, _target) < 0.001f)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // A bullet that meets a ghost destroys it and itself and counts the kill.
        if (other.tag == "Enemy")
        {
            Destroy(other.gameObject);
            Destroy(gameObject);
            GameObject.Find("Spawner").GetComponent<SpawnSpherical>().IncreaseKillCount();
        }
    }
}
