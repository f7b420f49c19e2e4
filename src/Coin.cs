/*
 * Pooled coin that SetMyMoney gives a value, a gold or silver look and a fresh 20-second life. It
 * is tossed up once, falls under gravity and, once grounded, drifts toward the player inside 4
 * units. Inside 2 units it shows its value above itself, plays a sound and credits the money.
 * DestroyIcon then spawns a vanish effect and returns the coin to the pool. Each branch only picks
 * a velocity, and one Move at the end applies it.
 */
using UnityEngine;

public class Coin : MonoBehaviour 
{
	CharacterController controller;
	Vector3 moveDirection=Vector3.zero;
	int gravity=20;
	int myMoney;
	public Texture goldtexture;
	public Texture slivetexture;
	Transform myTransform;
	GameObject controlObject;
	GameObject player;
	bool ifdo=true;
	float speed=8;
	float rotationNum;
	GamePool coinNumMagicGamePool;
	GamePool coinGamePool;
	GamePool coinDisapperGamePool;
	GameObject coinNumMagic;
	Color colorgold=new Color(0.5882353f,0.6117647f,0.2627451f);
	Color colorslive=new Color(0.43137255f,0.43137255f,0.43137255f);
	ZZCoinNumMagic zZCoinNumMagicScript;
	GameObject myCameraObject;
	Transform myCamera;
	Vector3 direct;
	bool ifDropAudio=true;
	float distance=10;
	Vector3 myCoinPosition=new Vector3(0,2.5f,0);
	float deathTime;
	bool ifBeginTime=true;
	void Awake () 
	{
		controller=this.GetComponent<CharacterController>();
		myTransform=transform;
		myCameraObject=AllControl.myCamera;
		myCamera=myCameraObject.GetComponent<Transform>();
		coinNumMagicGamePool=AllControl.coinNumMagicGamePool;
		deathTime=Time.time+20;
	}
	
	void Start () 
	{
		player=AllControl.player;
		coinGamePool=AllControl.coinGamePool;
		coinDisapperGamePool=AllControl.coinDisapperGamePool;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Turns only on every third frame using that frame's deltaTime, so the effective spin is
		// about a third of 300 degrees per second.
		if((Time.frameCount%3)==0)
		{
			myTransform.Rotate(Time.deltaTime*300,Time.deltaTime*300,0);
		}
		if(ifBeginTime)
		{
			if(Time.time>deathTime)
			{
				// ifdo is cleared so the launch block below does not fire on the frame the coin
				// times out.
				ifdo=false;
				coinGamePool.KillTorpedo(this.gameObject);
				ifBeginTime=false;
			}
		}
		if(ifdo)
		{
			// 1.3 times speed 8 gives 10.4 units per second upward, with up to 5.6 sideways on
			// each of x and z.
			moveDirection.y=1.3f;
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
			}
			else
			{
				if((Time.frameCount%3)==0)
				{
					direct=player.transform.position-myTransform.position;
					distance=Vector3.Distance(myTransform.position,player.transform.position);
				}
				if(ifDropAudio)
				{
					AllControl.PlayDropCoin();
					ifDropAudio=false;
				}
				// Beyond 4 units the coin only gets a small downward push each frame instead of
				// keeping its landing velocity.
				if(distance>=4)
				{
					moveDirection=new Vector3(0,0,0);
					moveDirection.y-=gravity*Time.deltaTime;
				}
				else if((distance<4)&&(distance>=2))
				{
					moveDirection=direct;
				}
				else if(distance<2)
				{
					moveDirection=direct;
					// The value popup appears 2.5 units above the coin and is oriented by the
					// camera's forward vector.
					coinNumMagic=coinNumMagicGamePool.MagicByHitGameObject(myTransform.position+myCoinPosition,myCamera.forward);
					zZCoinNumMagicScript=coinNumMagic.GetComponent<ZZCoinNumMagic>();
					zZCoinNumMagicScript.SetMyNum(myMoney.ToString());
					AllControl.PlayEatCoin();
					DestroyIcon();
				}
			}
		}
		// Applies whichever velocity was chosen above; skipped while the GameObject is inactive.
		if(this.gameObject.active)
		{
			controller.Move(moveDirection*Time.deltaTime);
		}
	}
	
	void DestroyIcon()
	{
		AllControl.PlusMoney(myMoney);
		distance=10;
		coinDisapperGamePool.SpawnGameObject(myCoinPosition+myTransform.position,myCamera.forward);
		ifDropAudio=true;
		ifdo=true;
		coinGamePool.KillTorpedo(this.gameObject);
	}
	
	public void SetMyMoney(int money)
	{
		myMoney=money;
		// 10 or more uses the gold texture and tint, so 10 is gold and 9 is silver.
		if(money>=10)
		{
			renderer.material.mainTexture=goldtexture;
			renderer.material.color=colorgold;
		}
		else
		{
			renderer.material.mainTexture=slivetexture;
			renderer.material.color=colorslive;
		}
		ifBeginTime=true;
		deathTime=Time.time+20;
		ifdo=true;
		// A coin that timed out on the ground still has these from its last use.
		ifDropAudio=true;
		distance=10;
	}
}
