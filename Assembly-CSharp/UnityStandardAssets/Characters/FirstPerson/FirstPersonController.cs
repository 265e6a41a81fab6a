using CnControls;
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    /// <summary>
    /// Walks the player's CharacterController from the movement axes and turns the view through
    /// MouseLook. Disabled, it neither moves nor turns; a trap that caught the player holds them
    /// until the trap calls stuckFalser.
    /// </summary>
    public class FirstPersonController : MonoBehaviour
    {
        public float walkSpeed = 5f;
        public MouseLook mouseLook = new MouseLook();

        CharacterController controller;
        Transform cam;
        bool stuck;

        void Start()
        {
            controller = GetComponent<CharacterController>();
            cam = Camera.main.transform;
            mouseLook.Init(transform);
        }

        void Update()
        {
            mouseLook.LookRotation(transform, cam);

            Vector3 move = transform.forward * CnInputManager.GetAxis("Vertical") + transform.right * CnInputManager.GetAxis("Horizontal");
            if (stuck)
            {
                move = Vector3.zero;
            }
            controller.SimpleMove(move * walkSpeed);
        }

        void OnTriggerEnter(Collider col)
        {
            // The trap closes on this same trigger entry and holds the player until it calls
            // stuckFalser.
            if (col.GetComponent<Trap>() != null)
            {
                stuck = true;
            }
        }

        public void stuckFalser()
        {
            stuck = false;
        }
    }
}
