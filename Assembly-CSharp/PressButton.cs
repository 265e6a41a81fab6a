/*
 * A toggle switch. Interact while the player's ray is on this object, within 4 units of its
 * parent, flips open. Every frame the state shows on the first child and is written into one of
 * ButtonOpenManager's open1–open10 flags, chosen by btnCount. Because that flag is rewritten each
 * frame, this component owns it. A btnCount outside 1–10 writes no flag.
 */
using UnityEngine;
using CnControls;

public class PressButton : MonoBehaviour
{
    Transform forDistBtn;
    public FpsRaycast player;
    public GameObject redbutton;
    public int btnCount;
    ButtonOpenManager btn;
    bool open;
    
    void Start()
    {
        btn = FindObjectOfType<ButtonOpenManager>();
        // Distance is measured to the parent, not to this object.
        forDistBtn = transform.parent;
        player = FindObjectOfType<FpsRaycast>();
        open = false;

        // The first child becomes the indicator and replaces any inspector value.
        redbutton = transform.GetChild(0).gameObject;
    }

    void Update()
    {
        // Written before the toggle below, so a press shows on screen and in the manager on the
        // next frame.
        if (open)
        {
            redbutton.SetActive(true);
            OpenChecker();
        }
        else
        {
            redbutton.SetActive(false);
            CloseChecker();
        }
        float distance = Vector3.Distance(player.transform.position, forDistBtn.position);
        // The hit is matched by name, so any object with the same name also counts.
        if (CnInputManager.GetButtonDown("Interact") && player.hit.transform.name == transform.name && distance < 4f)
        {
            open = !open;
            AudioManager.Instance.PlaySound(AudioManager.Instance.button);
        }
    }
    void OpenChecker()
    {
        // For example, btnCount 3 sets only open3.
        if (btnCount == 1)
        {
            btn.open1 = true;
            
        }
        if (btnCount == 2)
        {
            btn.open2 = true;
        }
        if (btnCount == 3)
        {
            btn.open3 = true;
        }
        if (btnCount == 4)
        {
            btn.open4 = true;
        }
        if (btnCount == 5)
        {
            btn.open5 = true;
        }
        if (btnCount == 6)
        {
            btn.open6 = true;
        }
        if (btnCount == 7)
        {
            btn.open7 = true;
        }
        if (btnCount == 8)
        {
            btn.open8 = true;
        }
        if (btnCount == 9)
        {
            btn.open9 = true;
        }
        if (btnCount == 10)
        {
            btn.open10 = true;
        }
    }
    
    void CloseChecker()
    {
        if (btnCount == 1)
        {
            btn.open1 = false;
            
        }
        if (btnCount == 2)
        {
            btn.open2 = false;
        }
        if (btnCount == 3)
        {
            btn.open3 = false;
        }
        if (btnCount == 4)
        {
            btn.open4 = false;
        }
        if (btnCount == 5)
        {
            btn.open5 = false;
        }
        if (btnCount == 6)
        {
            btn.open6 = false;
        }
        if (btnCount == 7)
        {
            btn.open7 = false;
        }
        if (btnCount == 8)
        {
            btn.open8 = false;
        }
        if (btnCount == 9)
        {
            btn.open9 = false;
        }
        if (btnCount == 10)
        {
            btn.open10 = false;
        }
    }
}
