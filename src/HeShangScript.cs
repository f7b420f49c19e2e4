/*
 * Runs a pooled melee enemy that chases the player, swings one attack and reacts to hits, with its
 * legacy Animation clips as its state. Update plays the death fade, holds the enemy idle until the
 * thisTime countdown ends, then calls AnimationControl. AnimationControl reads the playing clip
 * and its normalizedTime to run, spawn a hit box or pick the next clip. OnTriggerEnter picks a
 * front or back reaction and calls HurtNum for damage and effects. SetLevel resets the enemy for
 * each reuse, and SetTexture chooses its skin from the level.
 */
using UnityEngine;

public class HeShangScript : MonoBehaviour {
	
	/// <summary>
	/// The offset to the player, used as the run step in AnimationControl.
	/// </summary>
	private Vector3 moveDirection = new Vector3(0, 0, 0);
	private int gravity = 15;
	
	public AudioSource audio_byHurt;
	
	private emptyManager empty1;
	private battle g_battle;
	
	private CharacterController controller;
	private GameObject player;
	private Transform myTransform;
	
	private GameObject myCameraObject;
	private Transform myCamera;
	
	private GamePool smallWhiteMagic;
	private GamePool Magic_ByHitGamePool;
	private GameObject Magic_ByHit;
	private SuperSprite MagicScript;
	private int MagicByHitID;
	private int MagicNum_byHit = 1;
	private Vector3 myBloodNumPosition=new Vector3(0,3.5f,1);
	private GamePool npcBloodNum;
	private NpcBloodNum npcBloodNumScript;
	
	private GamePool NPCHitBoxGamePoolScript;
	private PlayerHitBox playerHitBoxScript;
	
	private bool ifDisapper=false;
	private bool ifDisapper2=false;
	private Color color;
	public GameObject mybody;
	public GameObject shadow;
	/// <summary>
	/// Dot product of the facing and the unnormalised offset to the player, so its size grows with
	/// distance.
	/// </summary>
	private float angle;
	
	private bool ifStarFront = true;
	private bool ifDropCoin = true;
	/// <summary>
	/// Level used until SetLevel; Start also calls SetTexture with it.
	/// </summary>
	private int myLevel=20;
	
	/// <summary>
	/// Countdown of the idle hold: 0.5 seconds on first spawn, 2 seconds after each SetLevel.
	/// </summary>
	private float thisTime=0.5f;
	
	private GamePool heshangGamePool;
	private Vector3 zeroPosition=new Vector3(0,0,0);
	
	private bool ifbox=true;
	private int nowHpOfEmpty=1;
	
	public Texture2D texture1;
	public Texture2D texture2;
	public Texture2D texture3;
	
	public Material toumingMaterial;
	public Material feitoumingMaterial;
	private Animation myAnimation;
	
	void Awake()
	{
		myAnimation = animation;
		empty1 = new emptyManager();
		g_battle = battle.getBattle();
		color=mybody.renderer.material.color;
	}
	
	// Use this for initialization
	void Start () {
		myTransform = transform;
		controller = GetComponent<CharacterController> ();
		heshangGamePool=ChinaEnemyControl.chinaEnemyControlScript.GetHeshangGamePool();

		player = AllControl.player;	
		SetTexture();
		nowHpOfEmpty=empty1.getEmptyBloodNow();
		
		myAnimation.wrapMode = WrapMode.Loop;
		// ClampForever on idle and hit lets them hold their last frame, so their end can be
		// detected.
		myAnimation["idle"].wrapMode = WrapMode.ClampForever;
		myAnimation["hit"].wrapMode = WrapMode.ClampForever;
		myAnimation["frontByHit"].wrapMode = WrapMode.ClampForever;
		myAnimation["backByHit"].wrapMode = WrapMode.ClampForever;
		myAnimation["fall"].wrapMode = WrapMode.ClampForever;
		
		myAnimation["run"].speed=1f;
		myAnimation["hit"].speed=1.5f;
		// At speed 4.5 a hurt reaction takes under a quarter of its clip length.
		myAnimation["frontByHit"].speed=4.5f;
		myAnimation["backByHit"].speed=4.5f;
		
		smallWhiteMagic=AllControl.star_baotu_1GamePool;
		Magic_ByHitGamePool=AllControl.magic_ByHitGamePool;
		NPCHitBoxGamePoolScript = AllControl.NPChitBoxGamePool;
		MagicNum_byHit = AllControl.MagicNum_byHitEnemy;
		npcBloodNum = AllControl.npcHurtBloodGamePool;
		
		myCameraObject=AllControl.myCamera;
		myCamera=myCameraObject.GetComponent<Transform>();
		
	}
	
	void DeleteMagicHit(){
		// The active check skips an effect that is already back in its pool; MagicByHitID is left
		// as it is.
		if(MagicByHitID==1 && Magic_ByHit.active){
			Magic_ByHitGamePool.KillTorpedo(Magic_ByHit);
		}
	}
	
	/// <summary>
	/// Works like the boss version, except the previous effect is not returned before a new one is
	/// shown.
	/// </summary>
	void HurtNum(){
		int[] hurt=g_battle.getHurtByPerson(empty1);
		GameObject myNumGame=npcBloodNum.MagicByHitGameObject(myTransform.position+myBloodNumPosition,myCamera.forward);
		npcBloodNumScript=myNumGame.GetComponent<NpcBloodNum>();
		if(hurt[0]==1){
			npcBloodNumScript.SetMyNum(hurt[1].ToString());
		}else{
			npcBloodNumScript.SetMyNum("CRITICAL"+hurt[1]);
		}
		nowHpOfEmpty=empty1.getEmptyBloodNow();
		if(MagicNum_byHit==0 && hurt[0]==1){
			Vector3 plus=new Vector3(0,3f,1);
			Vector3 thisPosition=myTransform.position+plus;
			smallWhiteMagic.MagicByHitGameObject(thisPosition,myCamera.forward);
			MagicByHitID=0;
		}else if(MagicNum_byHit==1 && hurt[0]==1){
			ShowMagicByHit(0);
			MagicByHitID=1;
		}else if(MagicNum_byHit==2 || hurt[0]==2){
			ShowMagicByHit(1);
			MagicByHitID=1;
		}else if(MagicNum_byHit==3 || hurt[0]==3){
			ShowMagicByHit(2);
			MagicByHitID=1;
		}
	}
	
	void ShowMagicByHit(int num){
		Vector3 plus=new Vector3(0,3f,1);
		Vector3 thisPosition=myTransform.position+plus;
		Magic_ByHit=Magic_ByHitGamePool.MagicByHitGameObject(thisPosition,myCamera.forward);
		MagicScript=Magic_ByHit.GetComponent<SuperSprite>();
		MagicScript.DoAnim(num);
	}
	
	// Update is called once per frame
	void Update () {
		if(ifDisapper){
			// Alpha falls 2 per second, so from 1 it reaches zero in about half a second; each
			// fading frame returns early.
			if(mybody.renderer.material.color.a>0f){
				color.a=color.a-Time.deltaTime*2;
				mybody.renderer.material.color=color;
				return;
			}
		}
		
		if(ifDisapper){
			if(mybody.renderer.material.color.a<0f){
				shadow.active=false;
				ifDisapper2=true;
				ifDisapper=false;
				heshangGamePool.KillTorpedo(gameObject);
				return;
			}
		}
		
		if(ifDisapper2){
			return;
		}
		
		// Counts down the idle hold every live frame, including while the enemy is dead.
		thisTime-=Time.deltaTime;
		
		// Once health is gone, fall is forced each frame and AnimationControl runs its fall
		// branches.
		if(nowHpOfEmpty<=0){
			myAnimation.Play("fall");
			AnimationControl();
		}else if(nowHpOfEmpty>0 && thisTime>0){
			myAnimation.Play("idle");
		}else if(nowHpOfEmpty>0 && thisTime<=0){
			// The two local moves cancel, so the position is unchanged.
			myTransform.Translate(1f,0,0);
			myTransform.Translate(-1f,0,0);
			if (!controller.isGrounded) {  
				moveDirection.y -= gravity*Time.deltaTime;
			}
			
			AnimationControl();
		}
	}
	
	void AnimationControl(){
		
		// At the start of the fall the body turns transparent and two effects are shown.
		// Magic_ByHit keeps only the second effect, and coins drop once.
		if(myAnimation.IsPlaying("fall") && myAnimation["fall"].normalizedTime<1){
			
			if(ifDropCoin){
				mybody.renderer.material=toumingMaterial;
				DeleteMagicHit();
				ShowMagicByHit(2);
				AllControl.DropCoin(myLevel,myTransform.position);
				ShowMagicByHit(1);
				ifDropCoin=false;
			}
			
			return;
		}
		// The end of the fall starts the fade and reports the death once, using ifDropCoin as the
		// guard.
		if(myAnimation.IsPlaying("fall") && myAnimation["fall"].normalizedTime>=1){
			ifDisapper=true;
			if(!ifDropCoin){
				DeleteMagicHit();
				ChinaEnemyControl.chinaEnemyControlScript.PlusHeshangDeath();
				ifDropCoin=true;
			}
			
			return;
		}
		
		if(myAnimation.IsPlaying("frontByHit") && myAnimation["frontByHit"].normalizedTime<1){
			
			ifbox=true;
			// Pushes back at 8 units per second only while the reaction is between 0 and 20%.
			if(myAnimation["frontByHit"].normalizedTime>0 && myAnimation["frontByHit"].normalizedTime<0.2){
				controller.Move(-myTransform.forward*Time.deltaTime*8);
			}
			
			return;
			
		}
		if(myAnimation.IsPlaying("frontByHit") && myAnimation["frontByHit"].normalizedTime>=1){
			ifbox=true;
			if(MagicByHitID==1){
				DeleteMagicHit();
			}
			myAnimation.Play("idle");
			
			return;
		}
		
		if(myAnimation.IsPlaying("backByHit") && myAnimation["backByHit"].normalizedTime<1){
			
			ifbox=true;
			if(myAnimation["backByHit"].normalizedTime<0.2){
				controller.Move(myTransform.forward*Time.deltaTime*8);
			}
			
			return;
			
		}
		if(myAnimation.IsPlaying("backByHit") && myAnimation["backByHit"].normalizedTime>=1){
			if(MagicByHitID==1){
				DeleteMagicHit();
			}
			myAnimation.Play("idle");
			ifStarFront=true;
			
			return;
			
		}
		
		if(myAnimation.IsPlaying("hit") && myAnimation["hit"].normalizedTime<1){
			
			ifStarFront=true;
			// For the first 20% of the swing the enemy faces the player's full position, which may
			// tilt it when heights differ.
			if(myAnimation["hit"].normalizedTime<0.2){
				myTransform.LookAt(player.transform.position);
			}
			
			// One small box per swing at 45%; ifbox blocks a second one until the clip ends.
			if(myAnimation["hit"].normalizedTime>0.45 && ifbox){
				Vector3 plus=new Vector3(0.1f,1.5f,0);
				Vector3 thisPosition=myTransform.position+plus;
				Vector3 thisDirection=myTransform.forward;
				Vector3 ColliderSize=new Vector3(1,3f,1.5f);
				GameObject gameObject=NPCHitBoxGamePoolScript.SpawnGameObject(thisPosition,thisDirection,1,ColliderSize,zeroPosition,myLevel);
				playerHitBoxScript=gameObject.GetComponent<PlayerHitBox>();
				playerHitBoxScript.SetID(10);
				playerHitBoxScript.SetLevel(myLevel);
				ifbox=false;
			}
			
			return;
			
		}
		if(myAnimation.IsPlaying("hit") && myAnimation["hit"].normalizedTime>=1){
			
			ifStarFront=true;
			ifbox=true;
			myAnimation.Play("idle");
			
			return;
			
		}
		
		// Reached only when no fall, reaction or hit clip is running, so the flags are re-armed
		// for the next swing.
		ifStarFront=true;
		ifbox=true;
		
		Vector3 targetPosition=player.transform.position;
		float distance=Vector3.Distance(myTransform.position,targetPosition);
		// Beyond 5 units the enemy snaps to face the player; from 3 to 5 it turns smoothly. Both
		// bands move 4 times deltaTime of the gap each frame, about 6.7% per frame at 60 frames
		// per second.
		if(distance>5){
			myTransform.LookAt(player.transform);
			moveDirection=targetPosition-transform.position;
			controller.Move(moveDirection*Time.deltaTime*4);
			myAnimation.Play("run");
		}else if(distance>3){
			Quaternion targetRot = Quaternion.LookRotation(targetPosition - myTransform.position, Vector3.up);
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation, targetRot, Time.deltaTime * 10.0f);
			moveDirection=targetPosition-transform.position;
			controller.Move(moveDirection*Time.deltaTime*4);
			myAnimation.Play("run");
		}else if(distance<=3){
			Vector3 forward=myTransform.TransformDirection(Vector3.forward);
			Vector3 toOther = player.transform.position-myTransform.position;
			angle=Vector3.Dot(forward, toOther);
			// Because toOther is not normalised, the test is easier at range. At 3 units it needs
			// the cosine of the angle above about 0.17; at 1 unit, above 0.5.
			if(angle>0.5){
				if(myAnimation.isPlaying){
					myAnimation.CrossFade("hit");
				}else{
					myAnimation.Play("hit");
				}
			}else{
				// Otherwise the enemy turns twice as fast as in the chase and plays run without
				// moving, until it faces the player well enough to swing.
				Quaternion targetRot = Quaternion.LookRotation(targetPosition - myTransform.position, Vector3.up);
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, targetRot, Time.deltaTime * 20.0f);
				myAnimation.Play("run");
			}
		}
	}
	
	void OnTriggerEnter(Collider other){
		if(other.tag=="playerHitBox" && nowHpOfEmpty>0){
			
			Vector3 forward=myTransform.TransformDirection(Vector3.forward);
			Vector3 toOther = player.transform.position-myTransform.position;
			angle=Vector3.Dot(forward, toOther);
			// A negative dot product means the player is behind the enemy.
			if(angle<0){
				
				myAnimation.Stop();
				myAnimation.Play("backByHit");
				
			}else{
				
				myAnimation.Stop();
				myAnimation.Play("frontByHit");
				
			}
			audio_byHurt.Play();
			HurtNum();
			
		}
	}
	
	/// <summary>
	/// Restores the enemy for reuse: a 2-second idle hold, opaque material at full alpha, shadow
	/// shown, health refilled for the level, and a texture picked for it.
	/// </summary>
	public void SetLevel(int level){
		myLevel = level;
		color.a=1;
		thisTime=2f;
		shadow.active=true;
		mybody.renderer.material=feitoumingMaterial;
		mybody.renderer.material.color=color;
		ifDisapper2=false;
		empty1.setLevel (myLevel);
		empty1.fullBlood();
		nowHpOfEmpty=empty1.getEmptyBloodNow();
		SetTexture();
	}
	
	/// <summary>
	/// Level 40 or lower uses texture1, 41 to 45 texture2, and 46 to 50 texture3; above 50 the
	/// current texture stays.
	/// </summary>
	public void SetTexture(){
		if(myLevel<=40){
			mybody.renderer.material.mainTexture=texture1;
		}else if(myLevel<=45){
			mybody.renderer.material.mainTexture=texture2;
		}else if(myLevel<=50){
			mybody.renderer.material.mainTexture=texture3;
		}
	}
}
