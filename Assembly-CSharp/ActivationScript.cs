/*
 * On left click, casts a ray forward from this object, up to 5 units, and sends Activate to a hit
 * object tagged Interact.
 */
using UnityEngine;

[System.Serializable]
public class ActivationScript : MonoBehaviour
{
	public RaycastHit hit;
	private int activationDistance = 5;
	
	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(Physics.Raycast(transform.position, transform.forward, out hit, activationDistance))
			{
				if(hit.transform.tag == "Interact")
				{
					hit.transform.gameObject.SendMessage("Activate");
				}
			}
		}
	}
}
