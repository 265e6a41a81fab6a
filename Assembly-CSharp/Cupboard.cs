/*
 * Hiding cupboard: within 3.5 units, Interact toggles the animator's open flag and plays a door
 * sound. While the player stays in the trigger with the door shut, FpsRaycast.playerInside is set,
 * and Interact reopens the door. When Neighbor.CupboardCatch is set, the door opens after four
 * seconds and plays the catch animation, and five seconds later the player's hiding flags are
 * cleared.
 */
using UnityEngine;
using CnControls;

public class Cupboard : MonoBehaviour
{
    Animator anim;
    FpsRaycast player;
    Neighbor neighbor;

    [HideInInspector]
    public bool safe;

    float playerDistance;

    public Transform neighborWaitPoint;

    void Start()
    {
        anim = GetComponent<Animator>();
        player = FindObjectOfType<FpsRaycast>();
        neighbor = FindObjectOfType<Neighbor>();
    }

    public void Init()
    {
        
    }

    private void OnTriggerStay(Collider col)
    {
        if (col.tag == "Player")
        {
            safe = true;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.tag == "Player")
        {
            safe = false;
        }
    }


    void Update()
    {
        playerDistance = Vector3.Distance(player.transform.position, transform.position);

        // The flag is read once per frame before either toggle runs, so a single press fires only
        // one of the two branches.
        bool openBool = anim.GetBool("open");

        if (playerDistance < 3.5f && CnInputManager.GetButtonDown("Interact") && !openBool)
        {
            anim.SetBool("open", true);
            AudioManager.Instance.PlaySound(AudioManager.Instance.doorSound);
        }

        if (playerDistance < 3.5f && openBool && CnInputManager.GetButtonDown("Interact"))
        {
            
                anim.SetBool("open", false);
            AudioManager.Instance.PlaySound(AudioManager.Instance.doorSound);

        }

        if(!openBool && safe)
        {
            player.playerInside = true;
        }

        // While the player is inside, pressing Interact also reaches this branch and the open
        // branch above. Both set open to true, so the door ends up open.
        if (player.playerInside && CnInputManager.GetButtonDown("Interact"))
        {
            
            anim.SetBool("open", true);

            player.playerInside = false;

        }


         // A new four-second Invoke is queued on every frame the flag stays set.
         if (neighbor.CupboardCatch)
        {
            Invoke("OpenDoorNeighborCatch", 4f);
        }

    }

    void OpenDoorNeighborCatch()
    {
        anim.SetBool("open", true);
        neighbor.CatchAnim();
        Invoke("hideCLose", 5f);
    }

    void hideCLose()
    {
        player.playerBedHide = false;
        player.playerInside = false;

    }
}
