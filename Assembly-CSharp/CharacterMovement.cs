/*
 * Moves a character controller with WASD and Space, adds its own falling speed each frame, and
 * allows only forward drift while airborne.
 */
using UnityEngine;

[System.Serializable]
public class CharacterMovement : MonoBehaviour
{
	public float speed = 7, gravity = 10;
	private CharacterController controller;
	private Vector3 moveDirection = Vector3.zero;
	
	void Start()
	{
		controller = GetComponent<CharacterController>();
	}
	
	void Update()
	{
		Vector3 sideVector = transform.TransformDirection(Vector3.left);
		// With gravity 10, fall speed grows by 10 each second until it reaches -10, then stays
		// there.
		if(moveDirection.y > gravity*-1)
		{
			moveDirection.y -= gravity*Time.deltaTime;
		}
		
		controller.Move(moveDirection*Time.deltaTime);
		
		if(controller.isGrounded)
		{
			// Only one input acts per frame, in the order Space, w, s, a, d; a jump sets upward
			// speed to speed, 7 by default.
			if(Input.GetKeyDown(KeyCode.Space))
			{
				moveDirection.y = speed;
			}
			else if(Input.GetKey("w"))
			{
				controller.SimpleMove(transform.forward*speed);
			}
			
			else if(Input.GetKey("s"))
			{
				controller.SimpleMove(transform.forward*-speed);
			}
			
			else if(Input.GetKey("a")){
				controller.SimpleMove(sideVector*speed);
			}
			
			else if(Input.GetKey("d")){
				controller.SimpleMove(sideVector*-speed);
			}
		}
		else
		{
			if(Input.GetKey("w")){
				Vector3 moveOnAir = transform.TransformDirection(0,0,1);
				// Airborne forward speed is speed / 1.5, about 4.67 with the default 7.
				controller.Move(moveOnAir*Time.deltaTime*speed/1.5f);
			}
		}
	}
	
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// Pushes any touched rigidbody with force 10 along the character's facing.
		if(hit.transform.GetComponent<Rigidbody>())
		{
			hit.transform.GetComponent<Rigidbody>().AddForce(10*transform.forward);
		}
	}
}
