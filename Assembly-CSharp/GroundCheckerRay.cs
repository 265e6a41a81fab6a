/*
 * Every frame casts a ray up to 4 units straight down, draws it for the editor view, and prints
 * the tag of whatever it hits.
 */
using UnityEngine;

public class GroundCheckerRay : MonoBehaviour
{
    public RaycastHit hit;
    
    void Start()
    {
    
    }

   
    void Update()
    {
        Ray ray = new Ray(transform.position, Vector3.down);

        Debug.DrawRay(transform.position, Vector3.down * 4, Color.black);

        if (Physics.Raycast(transform.position, Vector3.down, out hit, 4))
        {
            print(hit.collider.tag);
        }
    }
}
