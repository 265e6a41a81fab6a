/*
 * Fades a group of lights together between 0 and maxIntensity. Start reads the first light to set
 * the current state, Activate picks the direction and starts LightsOff or LightsOn, and both fades
 * share endLoop so a new fade can stop a running one.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LightSwitch : MonoBehaviour
{
	public Transform[] myObject;
	public float maxIntensity = 1;
	public float speed = 2;
	
	private bool lightsOn = true;
	private bool endLoop = true;
	
	void Start()
	{
		if(myObject[0])
		{
			if(myObject[0].GetComponent<Light>())
			{
				if(myObject[0].GetComponent<Light>().enabled == true)
					lightsOn = true;
				else
				{
					// A disabled light is switched on at intensity 0, so the fade in LightsOn shows it.
					lightsOn = false;
					foreach(Transform child in myObject)
					{
						child.GetComponent<Light>().intensity = 0;
						child.GetComponent<Light>().enabled = true;
					}
				}
			}
			else
				Debug.LogWarning("This is not a Light! You have assigned a GameObject without a Light component to the LightSwitch script.");
		}
	}
	
	public IEnumerator Activate()
	{
		// Setting endLoop and waiting one frame lets a running fade leave its loop before the next
		// one starts.
		endLoop = true;
		yield return null;
		
		// The state flips only if the first light still has room to fade that way.
		if(lightsOn == true && myObject[0].GetComponent<Light>().intensity > 0)
		{
			lightsOn = false;
			StartCoroutine(LightsOff());
		}
		else if(lightsOn == false && myObject[0].GetComponent<Light>().intensity < maxIntensity)
		{
			lightsOn = true;
			StartCoroutine(LightsOn());
		}
	}
	
	public IEnumerator LightsOff()
	{
		endLoop = false;
		while (!endLoop)
		{
			foreach(Transform child in myObject)
			{
				child.GetComponent<Light>().intensity -= speed * Time.deltaTime;
				if(child.GetComponent<Light>().intensity <= 0)
				{
					// Any single light reaching 0 ends the fade for all lights in the group.
					endLoop = true;
				}
			}
			yield return null;
		}
	}
	
	public IEnumerator LightsOn()
	{
		endLoop = false;
		while (!endLoop)
		{
			foreach(Transform child in myObject)
			{
				child.GetComponent<Light>().intensity += speed * Time.deltaTime;
				if(child.GetComponent<Light>().intensity >= maxIntensity)
				{
					endLoop = true;
				}
			}
			yield return null;
		}
	}
}
