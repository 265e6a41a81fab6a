/*
 * Unlocks three colour-coded doors. Each frame it measures how far each key object is from its
 * lock. When Interact is pressed, a key lies within 3 units of its lock, and the player's raycast
 * is on that lock's named object, the lock gets a Rigidbody so physics takes it over. At the same
 * time the key sound plays and the matching door's locked flag is cleared.
 */
using CnControls;
using UnityEngine;

public class KeyManager : MonoBehaviour
{
    public GameObject redKey;
    public GameObject BlueKey;
    public GameObject YellowKey;
    public GameObject GreenKey;

    public GameObject redLock;
    public GameObject BlueLock;
    public GameObject YellowLock;
    public GameObject GreenLock;

    /// <summary>
    /// Set true when the matching lock opens; nothing here resets them.
    /// </summary>
    public bool redOpen, BlueOpen, GreenOpen;

    /// <summary>
    /// Recomputed at the top of every Update and read only in that same frame.
    /// </summary>
    float redDist, BlueDist, GreenDist;

    public DoorStandard redDoor, blueDoor, greenDoor;

    FpsRaycast player;

    // Start is called before the first frame update
    void Start()
    {
        redOpen = BlueOpen = GreenOpen = false;
        player = FindObjectOfType<FpsRaycast>();

    }

    // Update is called once per frame
    void Update()
    {

        redDist = Vector3.Distance(redKey.transform.position, redLock.transform.position);
        BlueDist = Vector3.Distance(BlueKey.transform.position, BlueLock.transform.position);
        GreenDist = Vector3.Distance(GreenKey.transform.position, GreenLock.transform.position);


        if (CnInputManager.GetButtonDown("Interact"))
        {
            // Distance shows the key has been placed at its lock, and the hit name shows the
            // player is aiming at that lock; both are needed.
            if (redDist < 3 && player.hit.transform.name == "RedKeyLock")
            {
                redOpen = true;
                
                redLock.AddComponent<Rigidbody>();
                AudioManager.Instance.PlaySound(AudioManager.Instance.KeyOpenSound);
                redDoor.locked = false;

            }

            if (GreenDist < 3 && player.hit.transform.name == "GreenKeyLock")
            {
                GreenOpen = true;
                
                GreenLock.AddComponent<Rigidbody>();
                AudioManager.Instance.PlaySound(AudioManager.Instance.KeyOpenSound);
                greenDoor.locked = false;
            }


            if (BlueDist < 3 && player.hit.transform.name == "BlueKeyLock")
            {
                BlueOpen = true;
                
                BlueLock.AddComponent<Rigidbody>();
                AudioManager.Instance.PlaySound(AudioManager.Instance.KeyOpenSound);
                blueDoor.locked = false;
            }
        }

       
    }
}
