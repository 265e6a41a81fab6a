/*
 * Lets the player dig this object away: within 10 units, with the player's raycast on an object of
 * the same name, with the shovel's Obj reporting movingObj as shovel and Interact pressed, it
 * plays the digging sound and destroys itself.
 */
using CnControls;
using UnityEngine;

public class Graveyard : MonoBehaviour
{
    FpsRaycast player;
    bool coffinBroke;
    void Start()
    {
        player = FindObjectOfType<FpsRaycast>();
        coffinBroke = false;
    }

    void Update()
    {
        // If no shovel object exists, the ?. makes the whole chain null, so the comparison fails
        // instead of throwing.
        if (Vector3.Distance(this.transform.position, player.transform.position) < 10.0f && player.hit.transform.name == this.transform.name && GameObject.Find("shovel")?.GetComponent<Obj>().movingObj == "shovel" && CnInputManager.GetButtonDown("Interact") && !coffinBroke) {
            AudioManager.Instance.PlaySound(AudioManager.Instance.diggingSound);
            coffinBroke = true;
            Destroy(this.gameObject);
            
        }
        
    }
}
