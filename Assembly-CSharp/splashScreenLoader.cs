using UnityEngine;
using UnityEngine.SceneManagement;

public class splashScreenLoader : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Shows the splash for six seconds, then loads the intro scene.
        Invoke("OpenScene", 6f);
    }

    void OpenScene()
    {
        SceneManager.LoadScene("intro");
    }
}
