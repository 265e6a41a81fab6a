/*
 * Plays the two footstep clips in turn for the Neighbor on the same object, paced by its speed:
 * one step per second when walking and one per 0.4 s when running. The sound flag lets only one
 * step coroutine run at a time, and the coroutine sets it back only after both steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NeighborFootStep : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip foot1;
    public AudioClip foot2;
    Neighbor neighbor;
    bool sound;

    void Start()
    {
        sound = true;
        neighbor = GetComponent<Neighbor>();
    }

    void Update()
    {
        // Speed 0 and speeds from 3 to 5 start no steps. WALK_SPEED 2 lands in the walking band
        // and RUN_SPEED 7 in the running band.
        if(neighbor.speed > 0 && neighbor.speed < 3f && sound)
        {
            StartCoroutine(footSoundWALK());
            sound = false;
        }
        else if (neighbor.speed > 5f && sound)
        {
            StartCoroutine(footSoundRUN());
            sound = false;
        }
    }

    IEnumerator footSoundWALK()
    {
        audioSource.PlayOneShot(foot1, 1f);
        yield return new WaitForSeconds(1f);
        audioSource.PlayOneShot(foot2, 1f);
        yield return new WaitForSeconds(1f);
        sound = true;
    }
    IEnumerator footSoundRUN()
    {
        audioSource.PlayOneShot(foot1, 1f);
        yield return new WaitForSeconds(0.4f);
        audioSource.PlayOneShot(foot2, 1f);
        yield return new WaitForSeconds(0.4f);
        sound = true;
    }
}
