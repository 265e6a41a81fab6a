/*
 * Lets the player break a coffin open once. It needs an Interact press within 4 units while aiming
 * at it, and the object named axe must report movingObj "axe". The coffin then gets physics, an
 * Obj with the woodico icon, a push, and the wood impact sound.
 */
using CnControls;
using UnityEngine;

public class AxeCoffinOpen : MonoBehaviour
{
    FpsRaycast player;
    bool coffinBroke;
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<FpsRaycast>();
        coffinBroke = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(Vector3.Distance(transform.position, player.transform.position) < 4 && player.hit.transform.name == transform.name && GameObject.Find("axe")?.GetComponent<Obj>().movingObj == "axe" && CnInputManager.GetButtonDown("Interact") && coffinBroke == false)
        {
            Rigidbody rigidbody = this.gameObject.AddComponent<Rigidbody>();
            Obj obj = this.gameObject.AddComponent<Obj>();
            obj.iconName = "woodico";
            // Both forces are applied in the same frame, so the coffin is thrown diagonally up and
            // to the left.
            rigidbody.AddForce(Vector3.up * 2300);
            rigidbody.AddForce(Vector3.left * 2300);
            AudioManager.Instance.PlaySound(AudioManager.Instance.impactWood);
            // Setting the flag stops later presses from running this block again.
            coffinBroke = true;
        }
    }
}
