/*
 * Opens the yellow door when the player, within 4 units, aims at this object and presses Interact
 * while all valves are open; otherwise plays an error sound.
 */
using UnityEngine;

public class YellowKeyOpenBTN : MonoBehaviour
{
    public FpsRaycast player;
    private ValveController valveController;
    public DoorStandard yellowDoor;
    



    // Start is called before the first frame update
    void Start()
    {
        valveController = FindObjectOfType<ValveController>();
    }

    // Update is called once per frame
    void Update()
    {
        float distance = Vector3.Distance(transform.position, player.GetComponent<Transform>().position);

        // The aim test compares the raycast hit's name with this object's name, so any object with
        // that name also matches.
        if (distance < 4 && player.hit.transform.name == transform.name && CnControls.CnInputManager.GetButtonDown("Interact"))
        {
            if (valveController.valveAccess)
            {
                yellowDoor.GetComponent<Animator>().SetBool("openDoor", true);
                AudioManager.Instance.PlaySound(AudioManager.Instance.accessSound);
            }
            else
            {
                AudioManager.Instance.PlaySound(AudioManager.Instance.errorSound);
            }
        }
    }
}
