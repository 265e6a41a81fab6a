/*
 * Opens the fence one time when a fixed combination of button flags holds: Update checks the flags
 * every frame, then starts the fence animation and rings the bell.
 */
using UnityEngine;

public class ButtonOpenManager : MonoBehaviour
{
    public Animator fenceAnim;
    bool opened;

    public bool open1, open2, open3, open4, open5, open6, open7, open8, open9, open10;

    void Start()
    {
        opened = false;
    }

    
    void Update()
    {
        if (open1 && open2 && open4 && open9 && !open3 && !open5 && !open6 && !open7 && !open8 && !opened)
        {

            fenceAnim.SetBool("open", true);
            AudioManager.Instance.PlaySound(AudioManager.Instance.bell);
            // This latch stops the bell from replaying on later frames while the combination still
            // holds.
            opened = true;
            
        }
             
    }
}
