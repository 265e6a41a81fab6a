using System.Collections;
using UnityEngine;

/// <summary>
/// The player's aim and four-slot inventory. hit is what the main camera looks at, refreshed every
/// frame; Obj fills and empties the slots.
/// </summary>
public class FpsRaycast : MonoBehaviour
{
    public RaycastHit hit;

    public GameObject item1, item2, item3, item4;
    public GameObject Item1Btn, Item2Btn, Item3Btn, Item4Btn;
    public Sprite[] icons;
    public Sprite emptyIcon;
    public int InventoryCount;
    public bool croosSelected;

    /// <summary>
    /// Hidden in a wardrobe (Cupboard) or under a bed (Bed); the neighbour reads both.
    /// </summary>
    public bool playerInside, playerBedHide;

    /// <summary>
    /// True while every slot holds an item, so Obj refuses another pick-up.
    /// </summary>
    public bool fullInventory
    {
        get { return item1 != null && item2 != null && item3 != null && item4 != null; }
    }

    void Update()
    {
        Transform cam = Camera.main.transform;
        Physics.Raycast(cam.position, cam.forward, out hit);
    }

    /// <summary>
    /// Shows the item in the slot after the delay, so the player holds the one below the item just
    /// thrown.
    /// </summary>
    public void OpenITEM(int slot, float delay)
    {
        StartCoroutine(OpenItemLater(slot, delay));
    }

    IEnumerator OpenItemLater(int slot, float delay)
    {
        yield return new WaitForSeconds(delay);
        GameObject item = slot == 1 ? item1 : slot == 2 ? item2 : slot == 3 ? item3 : item4;
        if (item != null)
        {
            item.SetActive(true);
        }
    }
}
