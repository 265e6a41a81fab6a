/*
 * Clones myObject at every spawn point with that point's rotation and gives each clone a random
 * color from randomColors.
 */
using UnityEngine;

[System.Serializable]
public class SpawnObject : MonoBehaviour
{
	public Transform myObject;
	
	public Transform[] spawnPos;
	
	public Color[] randomColors;
	
	public void Activate()
	{
		foreach(Transform spawnPoint in spawnPos)
		{
			Transform myClone = Instantiate(myObject, spawnPoint.position, spawnPoint.rotation);
			myClone.GetComponent<Renderer>().material.color = randomColors[Random.Range(0, randomColors.Length)];
		}
	}
}
