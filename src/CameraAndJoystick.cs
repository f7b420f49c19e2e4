/*
 * Moves this object's CharacterController from the LeftPad joystick, relative to the main camera's
 * facing, and turns the object toward its horizontal motion. Awake looks up the joystick, the
 * camera and the battle move speed. Start caches this object's transform and controller, and
 * Update uses them every frame. OnEndGame disables the joystick and stops Update.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CameraAndJoystick : MonoBehaviour
{
	private Joystick moveJoystick;

	private GameObject joystickObject;

	private Transform cameraTransform;

	private GameObject myCamera;

	public float speed;

	private Transform thisTransform;

	private CharacterController character;

	private PlayerOneScript animationController;

	/// <summary>
	/// Extra vertical speed built up while airborne; Update resets it to zero once the controller
	/// is grounded.
	/// </summary>
	private Vector3 velocity;

	private battle g_battle;

	private int battleSpeed;

	public CameraAndJoystick() => speed = 8;

	public virtual void Awake()
	{
		joystickObject = GameObject.Find("LeftPad");
		if (joystickObject)
		{
			moveJoystick = (Joystick)joystickObject.GetComponent("Joystick");
		}
		myCamera = GameObject.Find("Main Camera");
		cameraTransform = (Transform)myCamera.GetComponent(typeof(Transform));
		g_battle = battle.getBattle();
		battleSpeed = (int)g_battle.getMoveSpeed();
		// The battle move speed is divided by ten and added to the default of 8, so a move speed
		// of 20 gives 8 + 2 = 10 units per second.
		speed += UnityBuiltins.parseFloat(battleSpeed) / 10;
	}

	public virtual void Start()
	{
		thisTransform = (Transform)GetComponent(typeof(Transform));
		character = (CharacterController)GetComponent(typeof(CharacterController));
	}

	public virtual void FaceMovementDirection()
	{
		Vector3 velocity = this.character.velocity;
		velocity.y = 0;
		// Below 0.1 the facing is left unchanged, so a nearly still character keeps its last
		// direction.
		if (!(velocity.magnitude <= 0.1f))
		{
			thisTransform.forward = velocity.normalized;
		}
	}

	public virtual void OnEndGame()
	{
		moveJoystick.Disable();
		enabled = false;
	}

	public virtual void Update()
	{
		// X goes up by one and back down by one, so the position is the same before Move runs.
		Vector3 nudged = thisTransform.position;
		nudged.x = thisTransform.position.x + 1;
		thisTransform.position = nudged;
		Vector3 restored = thisTransform.position;
		restored.x = thisTransform.position.x - 1;
		thisTransform.position = restored;
		// Joystick x and y become x and z in camera space; y is then zeroed so a tilted camera
		// does not push the character up or down.
		Vector3 forward = cameraTransform.TransformDirection(new Vector3(moveJoystick.position.x, 0, moveJoystick.position.y));
		forward.y = 0;
		Vector3 velocity = forward.normalized;
		velocity *= speed;
		if (!character.isGrounded)
		{
			this.velocity.y = this.velocity.y + Physics.gravity.y * Time.deltaTime;
		}
		// The joystick velocity, the airborne fall speed and a full gravity vector are summed,
		// then scaled by deltaTime into this frame's displacement.
		velocity += this.velocity;
		velocity += Physics.gravity;
		velocity *= Time.deltaTime;
		character.Move(velocity);
		if (character.isGrounded)
		{
			this.velocity = Vector3.zero;
		}
		FaceMovementDirection();
	}

	public virtual void Main()
	{
	}
}
