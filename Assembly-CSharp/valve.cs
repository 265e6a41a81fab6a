/*
 * Opens one of three valves when the player presses Interact while aiming within 2 units at a
 * collider with that valve's name, setting the flag ValveController reads and firing that valve's
 * animation trigger.
 */
using UnityEngine;

public class valve : MonoBehaviour
{
    public enum valves
    {
        valve1,
        valve2,
        valve3,
    }
    public valves myValve;
    FpsRaycast pRay;

    public bool sound;

    [HideInInspector]
    public bool valveBool1, valveBool2, valveBool3;

    public Animator anim;

    void Start()
    {
        sound = false;
        anim = GetComponent<Animator>();
        pRay = FindObjectOfType<FpsRaycast>();
    }

    // Update is called once per frame
    void Update()
    {
        // The match is by collider name, not by this object, so myValve decides which of the three
        // checks can fire.
        if (CnControls.CnInputManager.GetButtonDown("Interact")
            && pRay.hit.collider.name == "valve"
            && Vector3.Distance(pRay.transform.position, pRay.hit.point) < 2
            && myValve == valves.valve1)
        {
            valveBool1 = true;
            anim.SetTrigger("open");

            SoundCall();
        }

        if (CnControls.CnInputManager.GetButtonDown("Interact")
            && pRay.hit.collider.name == "valve2"
            && Vector3.Distance(pRay.transform.position, pRay.hit.point) < 2
            && myValve == valves.valve2)
        {
            valveBool2 = true;

            anim.SetTrigger("open2");

            SoundCall();
        }

        if (CnControls.CnInputManager.GetButtonDown("Interact")
            && pRay.hit.collider.name == "valve3"
            && Vector3.Distance(pRay.transform.position, pRay.hit.point) < 2
             && myValve == valves.valve3)
        {
            valveBool3 = true;

            anim.SetTrigger("open3");

            SoundCall();
        }
    }
    /// <summary>
    /// Plays the valve sound only on this instance's first opening; later presses still fire the
    /// trigger again.
    /// </summary>
    private void SoundCall()
    {
        if (sound == false)
        {
            AudioManager.Instance.PlaySound(AudioManager.Instance.valveSound);
            sound = true;
        }
    }
}
