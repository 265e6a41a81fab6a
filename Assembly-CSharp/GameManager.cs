using System.Collections;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Restarts play after a catch or from the pause menu: the player goes back to the respawn point
/// and the neighbour, wardrobes, beds, traps and camera go back to their starting state.
/// </summary>
public class GameManager : MonoBehaviour
{
    public Transform respawnPoint;

    public IEnumerator GameRestart()
    {
        FpsRaycast player = FindObjectOfType<FpsRaycast>();
        player.transform.position = respawnPoint.position;
        player.playerInside = false;
        player.playerBedHide = false;

        foreach (Bed bed in FindObjectsOfType<Bed>())
        {
            bed.hide = false;
        }
        foreach (Cupboard cupboard in FindObjectsOfType<Cupboard>())
        {
            cupboard.CancelInvoke();
            cupboard.Init();
        }
        foreach (Trap trap in FindObjectsOfType<Trap>())
        {
            trap.RemovedAllTrap();
        }
        // Timers queued before the restart (a catch, a wake-up, a hit) must not fire after it.
        Neighbor neighbor = FindObjectOfType<Neighbor>();
        neighbor.CancelInvoke();
        neighbor.Init();

        // camopen must be cleared too, or the camera locks onto the neighbour again four seconds
        // later.
        CatchedCam catchedCam = FindObjectOfType<CatchedCam>();
        catchedCam.camopen = false;
        catchedCam.Init();

        player.GetComponent<FirstPersonController>().enabled = true;
        yield break;
    }
}
