/*
 * Starts the default clip at its end, then each Activate cross-fades to the next listed animation
 * in turn.
 */
using UnityEngine;

[System.Serializable]
public class AnimationSwitch : MonoBehaviour
{
	public string[] animations;
	private int interval;
	
	void Start()
	{
		string animationName = GetComponent<Animation>().clip.name;
		GetComponent<Animation>()[animationName].time = GetComponent<Animation>()[animationName].length;
	}
	
	public void Activate()
	{
		GetComponent<Animation>().CrossFade(animations[interval]);
		interval++;
		
		// Wraps back to the first name, so with two names the order is 0, 1, 0, 1.
		if(interval >= animations.Length)
			interval = 0;
	}
}
