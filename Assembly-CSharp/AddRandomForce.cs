/*
 * When activated, frees each listed rigidbody, turns on its gravity, pushes it with a random force
 * and detaches it from its parent.
 */
using UnityEngine;

[System.Serializable]
public class AddRandomForce : MonoBehaviour
{
	public Transform[] myObject;
	
	public void Activate()
	{
		foreach(Transform myTransform in myObject)
		{
			myTransform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			myTransform.GetComponent<Rigidbody>().useGravity = true;
			// Integer Range excludes its maximum, so each axis is 0 to 359, doubled below to at
			// most 718.
			Vector3 myRandomForce = new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));
			myTransform.GetComponent<Rigidbody>().AddForce(2 * myRandomForce);
			myTransform.parent = null;
		}
	}
}
