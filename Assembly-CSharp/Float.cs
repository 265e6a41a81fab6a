/*
 * Each frame lifts this object back to WaterHeight whenever it sinks below it.
 */
using UnityEngine;

[System.Serializable]
public class Float : MonoBehaviour
{
	public float WaterHeight = 15.5f;
	
	void Start()
	{
	}
	
	void Update()
	{
		if(transform.position.y < WaterHeight)
		{
			Vector3 position = transform.position;
			position.y = WaterHeight;
			transform.position = position;
		}
	}
}
