/*
 * Static numeric helpers for percentages, absolute differences and linear range remapping.
 */
using System;
using UnityEngine;

[Serializable]
public class MathG : MonoBehaviour
{
	public static float Percentage(float goal, float target, bool round)
	{
		float percentage = goal / target * 100f;
		if (round)
		{
			percentage = Mathf.Round(percentage);
		}
		return percentage;
	}

	public static int DifferenceInt(int value1, int value2)
	{
		if (value1 < value2)
		{
			return value2 - value1;
		}
		return value1 - value2;
	}

	public static float DifferenceFloat(float value1, float value2)
	{
		if (value1 < value2)
		{
			return value2 - value1;
		}
		return value1 - value2;
	}

	public static float Map(float x, float inMin, float inMax, float outMin, float outMax)
	{
		// For example, Map(4, 0, 10, 0, 1) gives 0.4; the result is not clamped, and equal inMin
		// and inMax divide by zero.
		return (x - inMin) * (outMax - outMin) / (inMax - inMin) + outMin;
	}
}
