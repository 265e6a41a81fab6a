/*
 * Casts a 1.3-unit ray forward from this object each frame and opens any unlocked door it hits by
 * calling NeighborDoorOpen.
 */
using UnityEngine;

public class NeighborRay : MonoBehaviour
{
    RaycastHit hit;
    DoorStandard myDoor;

    void Start()
    {
        
    }

    void Update()
    {
        Ray ray = new Ray(transform.position, transform.forward);
        if(Physics.Raycast(transform.position, transform.forward, out hit, 1.3f))
        {
            Debug.DrawLine(ray.origin, hit.point, Color.green);
            if(hit.transform.tag == "Door")
            {
                // The "Door" tag is on a child collider, so DoorStandard must be on its parent.
                myDoor = hit.transform.parent.GetComponent<DoorStandard>();
                if (!myDoor.Lockeded)
                {
                    myDoor.NeighborDoorOpen();
                }
            }
        }
    }
}
