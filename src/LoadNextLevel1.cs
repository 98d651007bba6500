using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadNextLevel1 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // Path must match a scene added to the build settings or loading fails.
            SceneManager.LoadScene("Scenes/Level_2");
        }
    }
}
