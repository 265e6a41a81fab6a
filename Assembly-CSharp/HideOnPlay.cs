/*
 * Turns off this object's renderer at start, leaving the object itself active.
 */
using UnityEngine;

[System.Serializable]
public class HideOnPlay : MonoBehaviour
{
	void Start()
	{
		GetComponent<Renderer>().enabled = false;
	}
	
	void Update()
	{
	}
}
