/*
 * Loading screen. GoGame, guarded by loadScene so it runs once, shows "Loading..." and starts
 * LoadNewScene. After a 3-second wait, that coroutine loads the scene index set in the inspector
 * asynchronously. While loading, Update pulses the text alpha from 0 to 1 and back every two
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneLoader : MonoBehaviour
{
    bool loadScene;
    [SerializeField]private int scene;
    [SerializeField]private Text loadingText;
    void Start()
    {
        ReklamScript.BannerGoster();
        loadingText.text = "";
    }

    void Update()
    {
        if(loadScene)
        {
            // Mathf.PingPong(Time.time, 1) rises from 0 to 1 over one second and falls back over
            // the next, keeping the RGB unchanged.
            loadingText.color = new Color(loadingText.color.r, loadingText.color.g, loadingText.color.b, Mathf.PingPong(Time.time, 1));
        }
    }

    IEnumerator LoadNewScene()
    {
        yield return new WaitForSeconds(3f);

        AsyncOperation async = Application.LoadLevelAsync(scene);
        while (!async.isDone)
        {
            // Waits one frame per check until the load reports done.
            yield return null;
        }
    }
    public void GoGame()
    {
        ReklamScript.BannerGoster();
        if (!loadScene)
        {
            loadScene = true;
            loadingText.text = "Loading...";
            StartCoroutine(LoadNewScene());
        }
        
    }
}
