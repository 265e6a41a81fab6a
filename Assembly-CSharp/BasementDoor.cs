/*
 * Unlocks the linked yellowDoor only after three locks are cleared with Interact presses: prying
 * the wood with the crowbar, using the keycard on the reader, and using the yellow key on its
 * lock. Each check needs the item within 3 units of its target and the player's raycast hit to
 * match by tag or name. Each check sets its own flag, so it runs once. Clearing the keycard lock
 * swaps the yellow lamp for the green one.
 */
using CnControls;
using UnityEngine;

public class BasementDoor : MonoBehaviour
{
    public bool YellowOpen, crowbarOpen, keycardOpen;
    public GameObject lampYellow;
    public GameObject lampGreen;
    public GameObject YellowKey;
    public GameObject YellowLock;
    public GameObject crowbar;
    public GameObject keycard;
    public GameObject wood1;
    public GameObject wood2;
    public GameObject keycardReader;
    public DoorStandard yellowDoor;


    private float YellowDist, crowbarDist, keycardDist;
    private FpsRaycast player;
    // Start is called before the first frame update
    void Start()
    {
        lampGreen.SetActive(false);
        lampYellow.SetActive(true);
        player = FindObjectOfType<FpsRaycast>();
        crowbarOpen = YellowOpen = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Distances are recomputed every frame because the items can be moved. Only wood1 is
        // measured for the crowbar, though both planks are released.
        YellowDist = Vector3.Distance(YellowKey.transform.position, YellowLock.transform.position);
        crowbarDist = Vector3.Distance(crowbar.transform.position, wood1.transform.position);
        keycardDist = Vector3.Distance(keycard.transform.position, keycardReader.transform.position);
        if(CnInputManager.GetButtonDown("Interact") && crowbarDist < 3 && player.hit.transform.tag == "wood" && !crowbarOpen)
        {
            // Adding a Rigidbody to each plank hands them to physics, so they drop free.
            wood1.AddComponent<Rigidbody>();
            wood2.AddComponent<Rigidbody>();
            AudioManager.Instance.PlaySound(AudioManager.Instance.impactWood);
            crowbarOpen = true;
        }
        if (CnInputManager.GetButtonDown("Interact") && keycardDist < 3 && player.hit.transform.name == "KeycardReader" && !keycardOpen)
        {
            AudioManager.Instance.PlaySound(AudioManager.Instance.accessSound);
            lampYellow.SetActive(false);
            lampGreen.SetActive(true);
            keycardOpen = true;
        }
        if (CnInputManager.GetButtonDown("Interact") && YellowDist < 3 && player.hit.transform.name == "YellowKeyLock" && !YellowOpen)
        {
            YellowOpen = true;
            YellowLock.AddComponent<Rigidbody>();
            AudioManager.Instance.PlaySound(AudioManager.Instance.KeyOpenSound);
        }
        // Nothing in Update clears these flags, so once all three are true the door is set
        // unlocked again every frame.
        if(YellowOpen && crowbarOpen && keycardOpen)
        {
            yellowDoor.locked = false;
        }
    }
}
