/*
 * Moves a target between its starting position and newPos, switching direction on each Activate.
 * Both move coroutines share endLoop, which Activate sets before waiting a frame so a running move
 * stops first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MoveTowards : MonoBehaviour
{
	public Transform myObject;
	public float speed = 5;
	public Vector3 newPos;
	
	private Vector3 startPos;
	private bool moved = false;
	private bool endLoop = true;
	
	void Start()
	{
		startPos = myObject.transform.position;
	}
	
	public IEnumerator Activate()
	{
		if(moved == false)
		{
			endLoop = true;
			yield return null;
			StartCoroutine(MoveToNew());
		}
		else
		{
			endLoop = true;
			yield return null;
			StartCoroutine(MoveToStart());
		}
		// Flips after the move starts, so the next call heads the other way even if this move is
		// unfinished.
		moved = !moved;
	}
	
	public IEnumerator MoveToNew()
	{
		endLoop = false;
		while(!endLoop)
		{
			myObject.transform.position = Vector3.MoveTowards(myObject.transform.position, newPos, speed * Time.deltaTime);
			float distanceBetween = Vector3.Distance(myObject.transform.position, newPos);
			// Within 0.1 units the object snaps to the exact target; at speed 5 it covers 5 units
			// per second.
			if(distanceBetween < 0.1f)
			{
				myObject.transform.position = newPos;
				endLoop = true;
			}
			yield return null;
		}
	}
	
	public IEnumerator MoveToStart()
	{
		endLoop = false;
		while(!endLoop)
		{
			myObject.transform.position = Vector3.MoveTowards(myObject.transform.position, startPos, speed * Time.deltaTime);
			float distanceBetween = Vector3.Distance(myObject.transform.position, startPos);
			if(distanceBetween < 0.1f)
			{
				myObject.transform.position = startPos;
				endLoop = true;
			}
			yield return null;
		}
	}
}
