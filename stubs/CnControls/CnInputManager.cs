// Stand-in for the CnControls input asset (no registry serves it): answers from the engine's Input.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static bool GetButton(string buttonName) => Input.GetButton(buttonName);
        public static bool GetButtonDown(string buttonName) => Input.GetButtonDown(buttonName);
        public static bool GetButtonUp(string buttonName) => Input.GetButtonUp(buttonName);
        public static float GetAxis(string axisName) => Input.GetAxis(axisName);
    }
}
