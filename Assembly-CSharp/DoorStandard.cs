/*
 * Toggles a door or chest animator's openDoor flag when the FpsRaycast aims at it within range and
 * Interact is pressed. Objects with Lockeded set go through the locked check. If locked is set,
 * Interact only plays the locked sound; if it is cleared, the door toggles as usual. Objects
 * without Lockeded toggle freely. NeighborDoorOpen forces the door open without closing it.
 */
using UnityEngine;

public class DoorStandard : MonoBehaviour
{
    FpsRaycast pRay;
    public enum TYPE {Chest, Door};
    public TYPE type;
    Animator anim;
    float dist;
    public bool Lockeded;

    [HideInInspector]
    public bool locked;

    void Start()
    {
        // Every object starts locked, but locked is only checked on the Lockeded door path.
        locked = true;
        anim = GetComponent<Animator>();
        pRay = FindObjectOfType<FpsRaycast>();
    }

    
    void Update()
    {

        if (Lockeded)
        {
            if (type == TYPE.Door)
            {
                bool openBool = anim.GetBool("openDoor");
                dist = Vector3.Distance(this.transform.position, pRay.transform.position);

                // A Lockeded door reacts only when the ray hits a Door-tagged object parented
                // directly to this door. Name matching is not used on this path.
                if (dist < 3.5f && pRay.hit.transform.tag == "Door" && pRay.hit.transform.parent == transform &&
                    CnControls.CnInputManager.GetButtonDown("Interact"))
                {
                    if (locked)
                    {
                        AudioManager.Instance.PlaySound(AudioManager.Instance.LockeddoorSound);
                    }
                    else if (!locked)
                    {
                        if (openBool)
                        {
                            anim.SetBool("openDoor", false);
                        }
                        else
                        {
                            anim.SetBool("openDoor", true);
                        }
                        AudioManager.Instance.PlaySound(AudioManager.Instance.doorSound);
                    }

                }
            }
        }


        // This check is separate from the Lockeded block, so a Lockeded door never reaches the
        // free toggle below.
        if (type == TYPE.Door && !Lockeded)
        {
            bool openBool = anim.GetBool("openDoor");
            dist = Vector3.Distance(this.transform.position, pRay.transform.position);

            // Either matching the name or being this door's Door-tagged child is enough, so a door
            // reacts to Interact only when it is aimed at within 3.5 units.
            if (dist < 3.5f && pRay.hit.transform.name == transform.name || dist < 3.5f && pRay.hit.transform.tag == "Door" && pRay.hit.transform.parent == transform)
            {
                if (CnControls.CnInputManager.GetButtonDown("Interact"))
                {
                    if (openBool)
                    {
                        anim.SetBool("openDoor", false);
                    }
                    else
                    {
                        anim.SetBool("openDoor", true);
                    }
                    AudioManager.Instance.PlaySound(AudioManager.Instance.doorSound);

                }

            }
        }
        else if (type == TYPE.Chest && !Lockeded)
        {
            bool openBool = anim.GetBool("openDoor");

            float dist = Vector3.Distance(this.transform.position, pRay.transform.position);

            // Chests use a shorter range of 3 units, match only by name, and play the chest sound
            // instead of the door sound.
            if (dist < 3 && pRay.hit.transform.name == transform.name && CnControls.CnInputManager.GetButtonDown("Interact"))
            {
                if (openBool)
                {
                    anim.SetBool("openDoor", false);
                }
                else
                {
                    anim.SetBool("openDoor", true);
                }
                AudioManager.Instance.PlaySound(AudioManager.Instance.chestSound);
            }

        }
    }

    /// <summary>
    /// Only sets openDoor when it is false, so repeated calls leave an open door open and never
    /// close it.
    /// </summary>
    public void NeighborDoorOpen()
    {
        bool openBool = anim.GetBool("openDoor");
        if (!openBool)
        {
            anim.SetBool("openDoor", true);
        }

    }








}
