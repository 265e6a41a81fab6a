/*
 * Keeps this object under the camera in x and z, mirrored below y = 0, so a camera at height 3
 * puts it at -3.
 */
using UnityEngine;

[System.Serializable]
public class CameraReflectionProbe : MonoBehaviour
{
	public Camera cam;
	
	void Update()
	{
		Vector3 position = transform.position;
		position.y = -cam.transform.position.y;
		position.x = cam.transform.position.x;
		position.z = cam.transform.position.z;
		transform.position = position;
	}
}
