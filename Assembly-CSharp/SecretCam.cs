/*
 * Plays a detection sound and the "cam" animation when the player enters this trigger while the
 * electricity is on, then ignores entries for four seconds.
 */
using UnityEngine;

public class SecretCam : MonoBehaviour
{
    public bool SeePlayer;
    // Start is called before the first frame update
    void Start()
    {
        SeePlayer = false;
    }

    private void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player" && SeePlayer == false && Electricity.Instance.electricity)
        {
            
            AudioManager.Instance.PlaySound(AudioManager.Instance.CameraDetect);

            GetComponent<Animator>().SetTrigger("cam");

            Invoke("SeePlayerFalser", 4);

            // Blocks repeat detections until SeePlayerFalser runs four seconds later.
            SeePlayer = true;

        }
    }
    private void SeePlayerFalser()
    {
        SeePlayer = false;
    }
}
