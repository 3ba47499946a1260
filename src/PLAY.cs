using UnityEngine;
using UnityEngine.SceneManagement;

public class PLAY : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }



    /// <summary>
    /// Loads the walk scene and replaces the current one.
    /// </summary>
    public void PlayLevel()
    {
        SceneManager.LoadScene("DemoScene");
    }
}
