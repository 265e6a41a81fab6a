/*
 * Lets the player install a carried battery. When the battery is within 5 units, is being carried
 * (movingObj "Battery") and the player's ray is on this box, Interact releases it from the
 * inventory, destroys it, shows the installed battery and sets powerOn. Instance keeps the first
 * PowerBox that starts.
 */
using UnityEngine;
using CnControls;

public class PowerBox : MonoBehaviour
{
    public GameObject normalBattery;
    public GameObject showBattery;
    FpsRaycast player;
    public bool powerOn;
    public static PowerBox Instance;

    void Start()
    {
        if(Instance == null)
        {
            Instance = this;
        }
        powerOn = false;
        showBattery.SetActive(false);
        normalBattery.SetActive(true);
        player = FindObjectOfType<FpsRaycast>();
    }

    void Update()
    {
        // After Destroy the reference compares equal to null, so the box stops checking once the
        // battery is in.
        if(normalBattery == null)
        {
            return;
        }
        float distance = Vector3.Distance(transform.position, normalBattery.transform.position);
        if (distance < 5f && normalBattery.GetComponent<Obj>().movingObj == "Battery" && player.hit.transform.name == this.transform.name)
        {
            if (CnInputManager.GetButtonDown("Interact") && !powerOn)
            {
                // Clears the carried object's inventory slot and parenting before the object is
                // destroyed.
                normalBattery.GetComponent<Obj>().OBJREMOVED();
                Destroy(normalBattery);
                showBattery.SetActive(true);
                powerOn = true;
                AudioManager.Instance.PlaySound(AudioManager.Instance.electricityON);
            }
        }
    }
}
