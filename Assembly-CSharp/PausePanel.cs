/*
 * Toggles a pause menu with the Pause button by setting Time.timeScale to 0 and disabling the
 * first-person controller, and undoes both when it closes. The close, resume and respawn buttons
 * all unpause the same way; respawn then runs GameManager.GameRestart. Restart reloads the active
 * scene by build index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.SceneManagement;
using CnControls;

public class PausePanel : MonoBehaviour
{
    GameManager gameManager;
    public GameObject PauseObj;
    FirstPersonController player;
    MouseLook mouseLook;
    
    public Slider sensivitySlider;

    void Start()
    {
        
        gameManager = FindObjectOfType<GameManager>();
        // timeScale is static and survives the scene reload done by RESTARTGAMEBTN, so each load
        // starts unpaused here.
        Time.timeScale = 1;
        PauseObj.SetActive(false);
        player = FindObjectOfType<FirstPersonController>();
        
       
        
    }
    void Update()
    {
        if (CnInputManager.GetButtonDown("Pause"))
        {
            
            if (!PauseObj.activeInHierarchy)
            {
                Time.timeScale = 0;
                PauseObj.SetActive(true);
                player.enabled = false;
                
            }
            else
            {
                PauseObj.SetActive(false);
                Time.timeScale = 1;
                player.enabled = true;
            }
        }
    }
    public void CloseBTN()
    {
        PauseObj.SetActive(false);
        Time.timeScale = 1;
        player.enabled = true;
    }
   public void RESPAWNBTN()
    {
        PauseObj.SetActive(false);
        Time.timeScale = 1;
        player.enabled = true;
        // Time is restored first, so the restart coroutine's scaled waits actually advance.
        gameManager.StartCoroutine(gameManager.GameRestart());
    }
    public void RESUMEBTN()
    {
        PauseObj.SetActive(false);
        Time.timeScale = 1;
        player.enabled = true;
    }
    public void RESTARTGAMEBTN()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
