using System;
using CnControls;
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    /// <summary>
    /// Turns the view: the mouse X axis turns the body around, the mouse Y axis tilts the camera.
    /// </summary>
    [Serializable]
    public class MouseLook
    {
        public float sensitivity = 2f;

        float yaw, pitch;

        public void Init(Transform character)
        {
            yaw = character.rotation.eulerAngles.y;
            pitch = 0f;
        }

        public void LookRotation(Transform character, Transform camera)
        {
            yaw += CnInputManager.GetAxis("Mouse X") * sensitivity;
            pitch = Mathf.Clamp(pitch - CnInputManager.GetAxis("Mouse Y") * sensitivity, -90f, 90f);
            character.localRotation = Quaternion.Euler(0f, yaw, 0f);
            camera.localRotation = Quaternion.Euler(pitch, 0f, 0f);
        }
    }
}
