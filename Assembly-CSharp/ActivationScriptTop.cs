/*
 * On left click, casts a ray from the main camera through the mouse position, with no distance
 * limit, and sends Activate to a hit object tagged Interact.
 */
using UnityEngine;

[System.Serializable]
public class ActivationScriptTop : MonoBehaviour
{
	public RaycastHit hit;
	private float activationDistance = Mathf.Infinity;
	
	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit, activationDistance))
			{
				if(hit.transform.tag == "Interact")
				{
					hit.transform.gameObject.SendMessage("Activate");
				}
			}
		}
	}
}
