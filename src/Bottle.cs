/*
 * Pooled pickup that spins, is tossed upward once, falls under gravity and, once grounded, drifts
 * toward the player inside 3 units. It returns itself to the pool inside 1.5 units or after 10
 * seconds. The player and pool are read from AllControl in Start, so AllControl must already hold
 * them. DestroyIcon and SetBottle reset the launch, sound and distance state for reuse.
 */
using UnityEngine;

public class Bottle : MonoBehaviour 
{
	CharacterController controller;
	Vector3 moveDirection=Vector3.zero;
	int gravity=20;
	Transform myTransform;
	GameObject controlObject;
	GameObject player;
	bool ifdo=true;
	float speed=7;
	float rotationNum;
	GamePool redbottleGamePoolScript;
	GameObject myCameraObject;
	Transform myCamera;
	Vector3 direct;
	bool ifDropAudio=true;
	float distance=10;
	float deathTime;
	bool ifBeginTime=true;
	void Awake () 
	{
		controller=this.GetComponent<CharacterController>();
		myTransform=transform;
		deathTime=Time.time+10;
	}
	
	void Start () 
	{
		player=AllControl.player;
		redbottleGamePoolScript=AllControl.redbottleGamePool;
	}
	
	// Update is called once per frame
	void Update () 
	{
		myTransform.Rotate(Time.deltaTime*300,Time.deltaTime*300,0);
		if(ifBeginTime)
		{
			if(Time.time>deathTime)
			{
				redbottleGamePoolScript.KillTorpedo(this.gameObject);
				ifBeginTime=false;
			}
		}
		if(ifdo)
		{
			// The launch runs for one frame: y 1.1 and x, z within ±0.7, times speed 7, give 7.7
			// units per second upward and up to 4.9 sideways.
			moveDirection.y=1.1f;
			moveDirection.x=Random.Range(-0.7f ,0.7f);
			moveDirection.z=Random.Range(-0.7f ,0.7f);
			ifdo=false;
			moveDirection*=speed;
			controller.Move(moveDirection*Time.deltaTime);
		}
		if(!ifdo)
		{
			if(!controller.isGrounded)
			{
				moveDirection.y-=gravity*Time.deltaTime;
				controller.Move(moveDirection*Time.deltaTime);
			}
			else
			{
				// Distance starts at 10 and is refreshed only every fifth frame, so a landed
				// bottle stays still until the first refresh.
				if((Time.frameCount%5)==0)
				{
					direct=player.transform.position-myTransform.position;
					distance=Vector3.Distance(myTransform.position,player.transform.position);
				}
				if(ifDropAudio)
				{
					AllControl.PlayDropCoin();
					ifDropAudio=false;
				}
				// Velocity is the raw offset, so speed in units per second equals the distance; at
				// 2.5 units away it moves 2.5 units per second.
				if((distance<3)&&(distance>=1.5))
				{
					moveDirection=direct;
					controller.Move(moveDirection*Time.deltaTime);
				}
				else if(distance<1.5)
				{
					moveDirection=direct;
					controller.Move(moveDirection*Time.deltaTime);
					AllControl.PlayEatCoin();
					DestroyIcon();
				}
			}
		}
	}
	
	void DestroyIcon()
	{
		distance=10;
		ifDropAudio=true;
		ifdo=true;
		redbottleGamePoolScript.KillTorpedo(this.gameObject);
	}
	
	/// <summary>
	/// The money argument is not read. Calling this restarts the 10-second lifetime, the launch and
	/// the landing sound.
	/// </summary>
	public void SetBottle(int money)
	{
		ifBeginTime=true;
		deathTime=Time.time+10;
		ifdo=true;
		ifDropAudio=true;
		distance=10;
	}
}
