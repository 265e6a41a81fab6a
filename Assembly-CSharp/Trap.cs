/*
 * Bear trap that holds the player on entry and frees them after five Jump presses, switching a
 * press hint image and the "open" animator flag; every release calls stuckFalser on the
 * first-person controller.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class Trap : MonoBehaviour
{
    private int stuckPoint;
    private Animator anim;
    public bool stuck;
    public GameObject pressSpaceInfo;
    private FirstPersonController fpsController;

    // Start is called before the first frame update
    void Start()
    {
        fpsController = FindObjectOfType<FirstPersonController>();
        stuck = false;
        anim = GetComponent<Animator>();
        // The hint is found by the "pressImage" tag and stays hidden until a trap catches the
        // player.
        pressSpaceInfo = GameObject.FindGameObjectWithTag("pressImage");
        pressSpaceInfo.GetComponent<Image>().enabled = false;
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player" && stuck == false)
        {
            stuck = true;
            anim.SetBool("open", false);
            pressSpaceInfo.GetComponent<Image>().enabled = true;
            AudioManager.Instance.PlaySound(AudioManager.Instance.bearTrapSound);
        }
    }

    // Update is called once per frame
    void Update()
    {
       // For example, presses one to four raise stuckPoint to 4; the fifth makes it 5, which
       // passes the > 4 check, releases the player and resets the count to 0.
       if(stuck && CnControls.CnInputManager.GetButtonDown("Jump") && stuckPoint < 5)
        {
            stuckPoint++;

            if(stuckPoint > 4)
            {
                pressSpaceInfo.GetComponent<Image>().enabled = false;
                anim.SetBool("open", true);
                stuck = false;
                fpsController.stuckFalser();
                stuckPoint = 0;
            }
        }
    }

    /// <summary>
    /// Releases in the same way as the fifth press, whether or not this trap is holding the player.
    /// </summary>
    public void RemovedAllTrap()
    {
        pressSpaceInfo.GetComponent<Image>().enabled = false;
        anim.SetBool("open", true);
        stuck = false;
        fpsController.stuckFalser();
        stuckPoint = 0;
    }
}
