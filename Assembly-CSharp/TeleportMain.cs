/*
 * Runs a cutscene when the player enters the trigger: the player and canvas are hidden, the
 * animation camera, neighbor and ship appear, timed clips play, and the "Main" scene loads 13.7
 * seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TeleportMain : MonoBehaviour
{
    public GameObject animCamera, DarkNeighbor, spaceShip, myCanvas, player;

    AudioSource mySource;

    public AudioClip shipCome, neighborDownSpaceShip, spaceshipPass, tension;

    // Start is called before the first frame update
    void Start()
    {
        mySource = GetComponent<AudioSource>();

        // The cutscene objects stay hidden until the trigger fires.
        animCamera.SetActive(false);
        DarkNeighbor.SetActive(false);
        spaceShip.SetActive(false);
    }

   void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            StartCoroutine(startScene());
            player.SetActive(false);
            animCamera.SetActive(true);
            myCanvas.SetActive(false);
            DarkNeighbor.SetActive(true);
            spaceShip.SetActive(true);

           mySource.PlayOneShot(shipCome, 1f);

            StartCoroutine(SoundManager());
        }
    }

    IEnumerator startScene()
    {
        yield return new WaitForSeconds(13.7f);
        SceneManager.LoadScene("Main");
    }

    /// <summary>
    /// The waits add up, so after entry neighborDownSpaceShip plays at 3.4 s, spaceshipPass at 5.9
    /// s and tension at 6.1 s, all before the scene load at 13.7 s.
    /// </summary>
    IEnumerator SoundManager()
    {
        yield return new WaitForSeconds(3.4f);
        mySource.PlayOneShot(neighborDownSpaceShip, 1f);

        yield return new WaitForSeconds(2.5f);
        mySource.PlayOneShot(spaceshipPass, 1f);

        yield return new WaitForSeconds(0.2f);
        mySource.PlayOneShot(tension, 1f);
    }
}
