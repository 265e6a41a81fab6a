/*
 * Holds billboard placement values and a helper that finds a component here or on the nearest
 * ancestor.
 */
using UnityEngine;

public class TOD_Billboard : MonoBehaviour
{
    public float Size = 1f;
    public float Distance = 1f;
    public float Azimuth;
    public float Altitude;

    T GetComponentInParents<T>() where T : Component
	{
		Transform transform = this.transform;
		T result = transform.GetComponent<T>();
		// Climbs one parent at a time; yields null when no ancestor has T.
		while (result == null && transform.parent != null)
		{
			transform = transform.parent;
			result = transform.GetComponent<T>();
		}
		return result;
	}
}
