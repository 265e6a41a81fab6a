/*
 * Turns the camera toward the neighbor's head when the player is caught. Once the Neighbor reports
 * a catch, camopen starts a timer. After four seconds the player controller is disabled and the
 * view eases toward neighborHead. On endGame the same happens at once, after the neighbor is moved
 * in front of the player. soundOff is shared by both paths, so FreakSound plays once until Init
 * clears it.
 */
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class CatchedCam : MonoBehaviour
    {
        public bool soundOff;
        Neighbor neighbor;
        public Transform neighborHead;
        [HideInInspector]
        public bool camopen;

        FirstPersonController player;

        float timer;
        

        Vector3 editedPos;


        void Start()
        {
            soundOff = false;
            timer = 0;
            camopen = false;
            neighbor = FindObjectOfType<Neighbor>();
            player = FindObjectOfType<FirstPersonController>();
        }

        /// <summary>
        /// Clears only the sound latch and timer. camopen and editedPos keep their values.
        /// </summary>
        public void Init()
        {
            soundOff = false;
            timer = 0;
        }

        void Update()
        {
            if(camopen)
            {
                timer += Time.deltaTime;
            }

            if (neighbor.bedCathed || neighbor.cathed)
            {
                camopen = true;
            }

            if (neighbor.endGame)
            {
                // The offset uses world axes: 1.5 units below the player and 1.7 toward negative
                // z, whatever way the player faces.
                neighbor.transform.position = new Vector3(player.transform.position.x, player.transform.position.y - 1.5f, player.transform.position.z -1.7f);
                neighbor.transform.LookAt(new Vector3(player.transform.position.x, neighbor.transform.position.y, player.transform.position.z));
                player.enabled = false;
                // editedPos starts at the zero vector, so the view swings in from the world
                // origin. At 60 fps the factor is about 0.1, which closes roughly a tenth of the
                // remaining gap each frame.
                editedPos = Vector3.Lerp(editedPos, neighborHead.position, Time.deltaTime * 6);
                transform.LookAt(editedPos);
                
                if(!soundOff)
                {
                    AudioManager.Instance.PlaySound(AudioManager.Instance.FreakSound);
                    soundOff = true;
                }

                
                
            }

            // timer only grows while camopen is set, so this waits four seconds after the catch
            // was first seen.
            if (camopen && timer > 4)
            {          
                player.enabled = false;
                editedPos = Vector3.Lerp(editedPos, neighborHead.position, Time.deltaTime * 6);
                transform.LookAt(editedPos);
                if (!soundOff)
                {
                    AudioManager.Instance.PlaySound(AudioManager.Instance.FreakSound);
                    soundOff = true;
                }
            }


        }
        

    }
}
