using UnityEngine;

[System.Serializable]
public class SpawnObject : MonoBehaviour
{
	public Transform myObject;
	
	public Transform[] spawnPos;
	
	public Color[] randomColors;
	
	public void Activate()
	{
		foreach(Transform index in spawnPos)
		{
			Transform myClone = Instantiate(myObject, index.transform.position, index.transform.rotation);
			// Reading material gives each clone its own copy; the int overload of Random.Range
			// excludes its max, so any color can be picked.
			myClone.GetComponent<Renderer>().material.color = randomColors[Random.Range(0, randomColors.Length)];
		}
	}
}
