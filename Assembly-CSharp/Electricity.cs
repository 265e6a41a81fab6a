/*
 * Power switch. When the player is within 5 units, aims at it by name and presses Interact, it
 * flips the electricity flag and the animator's elec parameter and plays the matching on or off
 * sound. The first instance to start is exposed through the static Instance field, so other code
 * can read its state.
 */
using UnityEngine;

public class Electricity : MonoBehaviour
{
    public FpsRaycast player;
    public bool electricity;
    UnityStandardAssets.Characters.FirstPerson.FirstPersonController fpsController;
    Animator anim;

    public static Electricity Instance;

    // Start is called before the first frame update
    void Start()
    {
        // Later instances leave Instance unchanged, so it points to whichever switch ran Start
        // first.
        if (Instance == null) { Instance = this; }
        fpsController = FindObjectOfType<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
        anim = GetComponent<Animator>();
        // Power starts on, and the animator is set to match so the two agree from the first frame.
        electricity = true;
        anim.SetBool("elec", true);
    }

    // Update is called once per frame
    void Update()
    {
        // Distance is measured to the FirstPersonController, while the aim test uses the hit of
        // the separately assigned FpsRaycast field.
        float dist = Vector3.Distance(this.transform.position, fpsController.GetComponent<Transform>().position);

        if(dist < 5f && player.hit.transform.name == transform.name)
        {
            if(CnControls.CnInputManager.GetButtonDown("Interact"))
            {
                if(electricity)
                {
                    electricity = false;
                    anim.SetBool("elec", false);
                    AudioManager.Instance.PlaySound(AudioManager.Instance.electricityOFF);
                }
                else if (!electricity)
                {
                    electricity = true;
                    anim.SetBool("elec", true);
                    AudioManager.Instance.PlaySound(AudioManager.Instance.electricityON);
                }
            }
        }
    }
}
