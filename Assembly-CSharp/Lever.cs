/*
 * Pulling this lever lowers DownObj like an elevator. With the player within 3 units, aiming at
 * the lever and pressing Interact, the lever animates and a coroutine plays the lever and start
 * sounds. That coroutine then loops the moving sound on the shared AudioManager source. Each frame
 * DownObj moves toward height 16.79 at 1 unit per second with a fixed rotation; on arrival the
 * loop stops and the stop sound plays.
 */
using System.Collections;
using CnControls;
using UnityEngine;

public class Lever : MonoBehaviour
{
    public FpsRaycast pRay;
    

    public GameObject DownObj;

    public Transform playerObj;

    

    bool move;

    Animator anim;

    /// <summary>
    /// Start at true and are cleared after their sound sequence, so each sequence plays only once.
    /// </summary>
    bool startSound, stopSound;

  
    


    void Start()
    {
        playerObj = GameObject.Find("Player").GetComponent<Transform>();
        startSound = stopSound = true;
        
        move = false;
        anim = GetComponent<Animator>();
    }

  
    void Update()
    {

        
        
        float playerDist = Vector3.Distance(playerObj.position, transform.position);



        if (playerDist < 3 && pRay.hit.transform.name == transform.name && CnInputManager.GetButtonDown("Interact")){

            anim.SetTrigger("open");
            move = true;

            StartCoroutine(startSOUND());
           
            
        }

        if (move){
            

            // Only the height changes; x and z copy DownObj's current position, so the move is
            // purely vertical.
            Vector3 dest = new Vector3(DownObj.transform.position.x, 16.79f, DownObj.transform.position.z);


            DownObj.transform.position = Vector3.MoveTowards(DownObj.transform.position, dest, 1f * Time.deltaTime);
            DownObj.transform.rotation = Quaternion.Euler(90, 180, 180);

            

            // MoveTowards lands exactly on dest, so this holds on every later frame; stopSound
            // keeps the stop sequence from repeating.
            if (Vector3.Distance(DownObj.transform.position, dest) < 0.01f)
            {
                 
                stopSOUND();
                 

            }

        }

        
    }

    IEnumerator startSOUND()
    {
         if (startSound){
            AudioManager.Instance.PlaySound(AudioManager.Instance.leverSound);
            yield return new WaitForSeconds(.3f);
            AudioManager.Instance.PlaySound(AudioManager.Instance.elevatorStartSound);
            yield return new WaitForSeconds(.3f);
            // The moving sound is played on the source itself rather than through PlaySound, so
            // stopSOUND can stop it later.
            AudioManager.Instance.audioSource.clip = AudioManager.Instance.elevatorMoveSound;
            AudioManager.Instance.audioSource.loop = true;
            AudioManager.Instance.audioSource.Play();
            startSound = false;
         }
        
    }

    void stopSOUND(){
        if (stopSound){
            AudioManager.Instance.audioSource.loop = false;
            AudioManager.Instance.audioSource.Stop();
            AudioManager.Instance.PlaySound(AudioManager.Instance.elevatorStopSound);
            stopSound = false;
        }
    }


}
