/*
 * Runs a pooled boss as a state machine driven by its legacy Animation clips. Each frame, Update
 * handles the death fade and gravity. AnimationControl then reads which clip is playing and how
 * far it has run, and from that moves the CharacterController, spawns pooled hit boxes, plays
 * sounds or starts the next clip. OnTriggerEnter reacts to player hit boxes by forcing a front or
 * back hurt clip and calling HurtNum, which takes damage through the shared battle object and
 * refreshes the health that chooses the attack mix. A spawner calls SetLevel on each reuse, and
 * the boss hands itself back to its pool when its fade ends.
 */
using UnityEngine;

public class ChinaBoss1 : MonoBehaviour {
	
	/// <summary>
	/// Holds the fall speed in y while airborne. The walk step in AnimationControl overwrites the
	/// whole vector with the offset to the player, so the next fall continues from that offset's y.
	/// </summary>
	private Vector3 moveDirection = new Vector3(0, 0, 0);
	private int gravity = 15;
	
	public AudioSource audio_byHurt;
	public AudioSource auido_hit;
	public AudioSource auido_walk;
	
	/// <summary>
	/// Health and level record for this boss. battle reads it to work out damage, and SetLevel
	/// refills it.
	/// </summary>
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
	/// <summary>
	/// 1 while Magic_ByHit holds a pooled effect that has not yet been returned, 0 otherwise.
	/// </summary>
	private int MagicByHitID;
	/// <summary>
	/// Effect style copied from AllControl in Start; the values 0 to 3 pick the branches in
	/// HurtNum.
	/// </summary>
	private int MagicNum_byHit = 1;
	private Vector3 myBloodNumPosition=new Vector3(0,3.5f,1);
	private GamePool npcBloodNum;
	private NpcBloodNum npcBloodNumScript;
	
	private GamePool NPCHitBoxGamePoolScript;
	private PlayerHitBox playerHitBoxScript;
	
	public GameObject fire;
	private GameObject myFire;

	/// <summary>
	/// Set when the fall clip ends. While it is set, Update only lowers alpha, then returns the
	/// boss to its pool.
	/// </summary>
	private bool ifDisapper=false;
	/// <summary>
	/// Set once the boss is back in its pool. Update does nothing until SetLevel clears it.
	/// </summary>
	private bool ifDisapper2=false;
	private Color color;
	public GameObject mybody;
	public GameObject shadow;
	
	/// <summary>
	/// One-shot guard so the back-hit sound plays once per reaction; most other branches set it
	/// back to true.
	/// </summary>
	private bool ifStarFront = true;
	/// <summary>
	/// True until the fall drops coins, then true again once the death is reported, so each death
	/// drops coins once and reports once.
	/// </summary>
	private bool ifDropCoin = true;
	private int myLevel=100;
	
	private float beginBlood;
	private GamePool chinaBoss1GamePool;
	/// <summary>
	/// Time stamp set by AddTime. Before it, the boss walks and hit2 repeats; after it, the
	/// approach switches to readyHit. It starts at 0, so the first approach goes straight to
	/// readyHit.
	/// </summary>
	private float waitTime;
	private Vector3 zeroPosition=new Vector3(0,0,0);
	/// <summary>
	/// ifbox allows one hit box per swing and ifFire allows one fire instance per hit3; both are
	/// re-armed at a swing's start or end.
	/// </summary>
	private bool ifbox=true;
	private bool ifFire=true;
	/// <summary>
	/// Starts at 1 so Update does not treat the boss as dead before Start reads its health.
	/// </summary>
	private int nowHpOfEmpty=1;
	private int sceneID;
	private float myTime;
	
	public Material toumingMaterial;
	public Material feitoumingMaterial;
	private Animation myAnimation;
	
	void Awake()
	{
		myAnimation = animation;
		empty1 = new emptyManager();
		g_battle = battle.getBattle();
		// Working copy of the body colour. The fade edits its alpha and writes it back.
		color=mybody.renderer.material.color;
		sceneID=Application.loadedLevel;
		
		// End of a three-second idle hold, used only when the loaded level index is 16.
		myTime=Time.time+3;
	}
	
	// Use this for initialization
	void Start () {
		// The pool this boss came from; Update returns the boss to it when the fade finishes.
		chinaBoss1GamePool=ChinaEnemyControl.chinaEnemyControlScript.GetChinaBoss1GamePool();
		// nowHpOfEmpty/beginBlood picks the attack mix, so beginBlood must hold the full health
		// seen at start; SetLevel sets it again for each spawn.
		beginBlood=empty1.getEmptyBloodNow();
		nowHpOfEmpty=empty1.getEmptyBloodNow();
		
		myTransform = transform;
		controller = GetComponent<CharacterController> ();
		// Clips loop by default. The hurt clips and fall are set to ClampForever so they hold
		// their last frame and keep playing, letting the normalizedTime >= 1 checks see that they
		// ended.
		myAnimation.wrapMode = WrapMode.Loop;
		
		myAnimation["frontByHit"].wrapMode = WrapMode.ClampForever;
		myAnimation["backByHit"].wrapMode = WrapMode.ClampForever;
		myAnimation["fall"].wrapMode = WrapMode.ClampForever;
		
		myAnimation["fall"].speed=0.6f;
		myAnimation["walk"].speed=0.6f;
		myAnimation["hit"].speed=1f;
		myAnimation["hit2"].speed=1f;
		myAnimation["readyHit"].speed=0.7f;
		myAnimation["hit3"].speed=1f;
		// At speed 3 a hurt reaction lasts a third of its clip length.
		myAnimation["frontByHit"].speed=3f;
		myAnimation["backByHit"].speed=3;
		
		// All shared pools and the player come from static fields on AllControl, which must be
		// filled before this Start runs.
		player = AllControl.player;
		smallWhiteMagic=AllControl.star_baotu_1GamePool;
		Magic_ByHitGamePool=AllControl.magic_ByHitGamePool;
		NPCHitBoxGamePoolScript = AllControl.NPChitBoxGamePool;
		MagicNum_byHit = AllControl.MagicNum_byHitEnemy;
		npcBloodNum = AllControl.npcHurtBloodGamePool;
		
		myCameraObject=AllControl.myCamera;
		myCamera=myCameraObject.GetComponent<Transform>();
		
	}
	
	void Update(){
		// During the hold the boss ignores gravity, attacks and the fade.
		if(sceneID==16 &&Time.time<myTime){
			myAnimation.Play("idle");
			return;
		}
		if(ifDisapper){
			// Alpha drops 2 per second, so a fade from 1 takes about half a second; returning here
			// skips everything else while fading.
			if(mybody.renderer.material.color.a>0f){
				color.a=color.a-Time.deltaTime*2;
				mybody.renderer.material.color=color;
				return;
			}
		}
		if(ifDisapper){
			// Once alpha is below zero, the shadow is hidden and the boss is pooled; ifDisapper2
			// keeps it inert until the next SetLevel.
			if(mybody.renderer.material.color.a<0f){
				shadow.active=false;
				ifDisapper2=true;
				ifDisapper=false;
				chinaBoss1GamePool.KillTorpedo(gameObject);
				return;
			}
		}
		
		if(ifDisapper2){
			return;
		}
		
		// Keeps fall as the clip while health is at or below zero, so AnimationControl takes the
		// fall branches.
		if(nowHpOfEmpty<=0){
			myAnimation.Play("fall");
		}
		
		// Only the fall is moved here; the walk below moves the boss toward the player.
		if (!controller.isGrounded) {  
			// Gravity builds speed each frame off the ground: after half a second airborne the
			// downward speed has grown by 7.5.
			moveDirection.y -= gravity*Time.deltaTime;
			controller.Move(Vector3.up*moveDirection.y*Time.deltaTime);
		}
		
		AnimationControl();
	}
	
	/// <summary>
	/// Called before each new effect, at death and when a hurt reaction ends.
	/// </summary>
	void DeleteMagicHit(){
		// Only the pooled effect (MagicByHitID 1) is returned here, once. The small white effect
		// from HurtNum is never tracked.
		if(MagicByHitID==1 && Magic_ByHit.active){
			Magic_ByHitGamePool.KillTorpedo(Magic_ByHit);
			MagicByHitID=0;
		}
	}
	
	void HurtNum(){
		// Only hurt[0] == 1 is shown as a plain number, so {1,250} shows "250". Any other kind is
		// prefixed, so {2,250} shows "CRITICAL250".
		int[] hurt=g_battle.getHurtByPerson(empty1);
		// The damage number spawns 3.5 up and 1 along world z from the boss and faces along the
		// camera's forward.
		GameObject myNumGame=npcBloodNum.MagicByHitGameObject(myTransform.position+myBloodNumPosition,myCamera.forward);
		npcBloodNumScript=myNumGame.GetComponent<NpcBloodNum>();
		if(hurt[0]==1){
			npcBloodNumScript.SetMyNum(hurt[1].ToString());
		}else{
			npcBloodNumScript.SetMyNum("CRITICAL"+hurt[1]);
		}
		
		// Health is read again after battle has applied the damage; Update and the attack choice
		// use this value.
		nowHpOfEmpty=empty1.getEmptyBloodNow();
		// The effect of the hit before goes back to its pool first.
		DeleteMagicHit();
		// The first two branches need hurt[0] == 1; the later ones use ||. For example,
		// MagicNum_byHit 1 with hurt[0] 2 falls to the third branch and shows effect 1.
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
	
	/// <summary>
	/// Takes a pooled effect at offset (0,3,1), keeps it in Magic_ByHit so DeleteMagicHit can
	/// return it, and plays frame set num.
	/// </summary>
	void ShowMagicByHit(int num){
		Vector3 plus=new Vector3(0,3f,1);
		Vector3 thisPosition=myTransform.position+plus;
		Magic_ByHit=Magic_ByHitGamePool.MagicByHitGameObject(thisPosition,myCamera.forward);
		MagicScript=Magic_ByHit.GetComponent<SuperSprite>();
		MagicScript.DoAnim(num);
	}
	
	/// <summary>
	/// Each branch returns, so one runs per frame. The order sets priority: fall, front reaction,
	/// back reaction, hit, hit2, hit3 and readyHit, and only then the chase or attack choice.
	/// </summary>
	void AnimationControl(){
		if(myAnimation.IsPlaying("fall") && myAnimation["fall"].normalizedTime<1){
			
			if(ifDropCoin){
				DeleteMagicHit();
				AllControl.DropCoin(myLevel,myTransform.position);
				ShowMagicByHit(1);
				MagicByHitID=1;
				ifDropCoin=false;
			}
			
			return;
		}
		// The transparent material goes on before the fade starts.
		if(myAnimation.IsPlaying("fall") && myAnimation["fall"].normalizedTime>=1){
			ifDisapper=true;
			mybody.renderer.material=toumingMaterial;
			if(!ifDropCoin){
				DeleteMagicHit();
				ChinaEnemyControl.chinaEnemyControlScript.PlusChinaBoss1Death();
				ifDropCoin=true;
			}
			
			return;
		}
		
		// Re-arming ifbox and ifFire lets an attack cut short by this hit spawn its box and fire
		// again next time.
		if(myAnimation.IsPlaying("frontByHit") && myAnimation["frontByHit"].normalizedTime<1){
			ifbox=true;
			ifFire=true;
			if(myAnimation["frontByHit"].normalizedTime<0.2){
				// Knockback only in the first 20% of the clip, at 8 units per second away from the
				// boss's facing.
				controller.Move(-myTransform.forward*Time.deltaTime*8);
			}
			
			if(ifStarFront){
				ifStarFront=false;
			}
			
			return;
			
		}
		if(myAnimation.IsPlaying("frontByHit") && myAnimation["frontByHit"].normalizedTime>=1){
			ifStarFront=true;
			ifFire=true;
			if(MagicByHitID==1){
				DeleteMagicHit();
			}
			if(myAnimation.isPlaying){
				myAnimation.CrossFade("idle");
			}else{
				myAnimation.Play("idle");
			}
			
			return;
		}
		
		if(myAnimation.IsPlaying("backByHit") && myAnimation["backByHit"].normalizedTime<1){
			
			ifbox=true;
			ifFire=true;
			if(myAnimation["backByHit"].normalizedTime<0.2){
				// A hit from behind pushes the boss forward, the opposite way to the front
				// reaction.
				controller.Move(myTransform.forward*Time.deltaTime*8);
			}
			// OnTriggerEnter has already taken the damage of this hit.
			if(ifStarFront){
				audio_byHurt.Play();
				ifStarFront=false;
			}
			
			return;
			
		}
		if(myAnimation.IsPlaying("backByHit") && myAnimation["backByHit"].normalizedTime>=1){
			ifStarFront=true;
			ifFire=true;
			if(MagicByHitID==1){
				DeleteMagicHit();
			}
			myAnimation.Play("idle");
			
			return;
		}
		
		if(myAnimation.IsPlaying("hit") && myAnimation["hit"].normalizedTime<1){
			
			// The first 10% of the swing re-arms the flags, so each play of hit spawns a box.
			if(myAnimation["hit"].normalizedTime<0.1){
				ifbox=true;
				ifStarFront=true;
				ifFire=true;
			}
			
			if(myAnimation["hit"].normalizedTime>0.45 && ifbox){
				auido_hit.Play();
				
				Vector3 plus=new Vector3(0,2f,0f);
				Vector3 thisPosition=myTransform.position+plus;
				// The sum of -right and forward points halfway between the boss's forward and its
				// left.
				Vector3 thisDirection=-myTransform.right+myTransform.forward;
				Vector3 ColliderSize=new Vector3(0.1f,2f,5.0f);
				Vector3 Center=new Vector3(0.0f,0,0.4f);
				GameObject gameObject=NPCHitBoxGamePoolScript.SpawnGameObject(thisPosition,thisDirection,1,ColliderSize,Center,myLevel);
				playerHitBoxScript=gameObject.GetComponent<PlayerHitBox>();
				playerHitBoxScript.SetID(20);
				playerHitBoxScript.SetLevel(myLevel);
				ifbox=false;
			}
			
			return;
			
		}
		if(myAnimation.IsPlaying("hit") && myAnimation["hit"].normalizedTime>=1){
			ifbox=true;
			ifStarFront=true;
			ifFire=true;
			myAnimation.Play("idle");
			
			return;
		}
		
		// hit2 is a charge: the boss moves forward at 8 units per second for the whole clip and
		// spawns one long box per play.
		if(myAnimation.IsPlaying("hit2") && myAnimation["hit2"].normalizedTime<1){
			
			ifStarFront=true;
			
			controller.Move(myTransform.forward*Time.deltaTime*8);
			
			if(ifbox){
				auido_hit.Play();
				
				Vector3 plus=new Vector3(0.1f,1.5f,0);
				Vector3 thisPosition=myTransform.position+plus;
				Vector3 thisDirection=myTransform.forward;
				Vector3 ColliderSize=new Vector3(0.5f,3f,9.2f);
				GameObject gameObject=NPCHitBoxGamePoolScript.SpawnGameObject(thisPosition,thisDirection,1,ColliderSize,zeroPosition,myLevel);
				playerHitBoxScript=gameObject.GetComponent<PlayerHitBox>();
				playerHitBoxScript.SetID(16);
				playerHitBoxScript.SetLevel(myLevel);
				ifbox=false;
			}
			
			return;
			
		}
		if(myAnimation.IsPlaying("hit2") && myAnimation["hit2"].normalizedTime>=1){
			ifbox=true;
			ifStarFront=true;
			// hit2 replays until waitTime passes, so the charge runs for the 2 to 4 seconds set by
			// AddTime, rounded up to whole plays.
			if(Time.time<waitTime){
				myAnimation.Play("hit2");	
			}else{
				myAnimation.Play("idle");
			}
			
			return;
			
		}
		
		if(myAnimation.IsPlaying("hit3") && myAnimation["hit3"].normalizedTime<1){
			ifStarFront=true;
			
			if(myAnimation["hit3"].normalizedTime<0.1){
				ifbox=true;
				ifFire=true;
			}
			
			// The fire starts at half way, after the hit box, which spawns at 40%.
			if(myAnimation["hit3"].normalizedTime>0.5f){
				
				Vector3 plus=new Vector3(0,2,3);
				if(ifFire){
					
					// The fire effect is a new instance each time, not pooled. It is parented to
					// the boss and destroyed when hit3 ends or a hit stops it.
					myFire=Instantiate(fire, myTransform.position, Quaternion.identity) as GameObject;
					myFire.transform.forward=myTransform.forward;
					// Parenting makes the fire follow the boss; localPosition puts it 2 up and 3
					// ahead.
					myFire.transform.parent=myTransform;
					myFire.transform.localPosition=plus;
					myFire.transform.Translate(0,-1f*Time.deltaTime,1f*Time.deltaTime);
					ifFire=false;
				}
				
			}
			
			if(myAnimation["hit3"].normalizedTime>0.4 && ifbox){
				auido_hit.Play();

				Vector3 plus=new Vector3(0.1f,1.5f,0);
				Vector3 thisPosition=myTransform.position+plus;
				Vector3 thisDirection=myTransform.forward;
				Vector3 ColliderSize=new Vector3(3.6f,3f,2.3f);
				GameObject gameObject=NPCHitBoxGamePoolScript.SpawnGameObject(thisPosition,thisDirection,1,ColliderSize,zeroPosition,myLevel);
				playerHitBoxScript=gameObject.GetComponent<PlayerHitBox>();
				playerHitBoxScript.SetID(21);
				playerHitBoxScript.SetLevel(myLevel);
				// Only this attack's hit box is given the boss object.
				playerHitBoxScript.SetEnemy(this.gameObject);
				ifbox=false;
			}
			
			return;
			
		}else if(myAnimation.IsPlaying("hit3") && myAnimation["hit3"].normalizedTime>=1){
			ifbox=true;
			// The fire is destroyed when hit3 completes normally; a hit destroys it in
			// OnTriggerEnter.
			if(myFire){
				Destroy(myFire);
			}
			ifStarFront=true;
			ifFire=true;
			myAnimation.Play("idle");
			
			return;
			
		}
		
		if(myAnimation.IsPlaying("readyHit") && myAnimation["readyHit"].normalizedTime<1){
			
			// Uses the boss's own height so LookAt turns it only about the vertical axis.
			float myY=myTransform.position.y;
			float playerX=player.transform.position.x;
			float playerZ=player.transform.position.z;
			Vector3 playerPosition=new Vector3(playerX,myY,playerZ);
			myTransform.LookAt(playerPosition);
			
			return;
			
		}
		if(myAnimation.IsPlaying("readyHit") && myAnimation["readyHit"].normalizedTime>=1){
			// A fresh wait window starts, and the following hit2 repeats until it ends.
			AddTime();
			myAnimation.Play("hit2");
			
			return;
			
		}
		
		// Reached only when no attack, reaction or fall clip is running.
		float distance=Vector3.Distance(myTransform.position,player.transform.position);
		
		ifStarFront=true;
		// Beyond 4.5 units the boss approaches. Beyond 6 it snaps to face the player; between 4.5
		// and 6 it turns smoothly at rate 10.
		if(distance>4.5f){
			if(distance>6f){
				float myY=myTransform.position.y;
				float playerX=player.transform.position.x;
				float playerZ=player.transform.position.z;
				Vector3 playerPosition=new Vector3(playerX,myY,playerZ);
				myTransform.LookAt(playerPosition);
			}else{
				Vector3 targetPos = player.transform.position;
				Quaternion targetRot = Quaternion.LookRotation(targetPos - myTransform.position, Vector3.up);
				myTransform.rotation = Quaternion.Slerp(myTransform.rotation, targetRot, Time.deltaTime * 10.0f);
			}
			moveDirection=player.transform.position-myTransform.position;
			// Each frame moves a twentieth of the gap times deltaTime, so speed scales with
			// distance: 10 units away is about 0.5 units per second.
			controller.Move(moveDirection*Time.deltaTime/20);
			if(Time.time<waitTime){
				if(myAnimation.isPlaying){
					myAnimation.CrossFade("walk");
				}else{
					myAnimation.Play("walk");
				}
				
				if(!auido_walk.isPlaying){
					auido_walk.Play();
				}
			}else{
				
				if(myAnimation.isPlaying){
					myAnimation.CrossFade ("readyHit");
				}else{
					
					myAnimation.Play ("readyHit");
				}
			}
			
		}else{
			
			float myY=myTransform.position.y;
			float playerX=player.transform.position.x;
			float playerZ=player.transform.position.z;
			Vector3 playerPosition=new Vector3(playerX,myY,playerZ);
			myTransform.LookAt(playerPosition);
			
			// The integer overload returns 0 to 9.
			int i=Random.Range(0,10);
			
			// Division is float because beginBlood is float. Above 0.7, hit comes 8 times in 10
			// and hit3 2 in 10. From 0.3 to 0.7, hit and hit2 come 5 each. At 0.3 or less, hit
			// comes 3 in 10 and hit2 7. For example, 400 of 1000 health gives 0.4, the middle
			// band.
			float bloodPersent=nowHpOfEmpty/beginBlood;
			if(bloodPersent>0.7){
				if(i<=7){
					if(myAnimation.isPlaying){
						myAnimation.CrossFade("hit");
					}else{
						myAnimation.Play("hit");
					}
				}else{
					if(myAnimation.isPlaying){
						myAnimation.CrossFade("hit3");
					}else{
						myAnimation.Play("hit3");
					}
				}
			}else if(bloodPersent>0.3){
				if(i<=4){
					if(myAnimation.isPlaying){
						myAnimation.CrossFade("hit");
					}else{
						myAnimation.Play("hit");
					}
				}else{
					if(myAnimation.isPlaying){
						myAnimation.CrossFade("hit2");
					}else{
						myAnimation.Play("hit2");
					}
				}
			}else{
				
				if(i<=2){
					if(myAnimation.isPlaying){
						myAnimation.CrossFade("hit");
					}else{
						myAnimation.Play("hit");
					}
				}else{
					if(myAnimation.isPlaying){
						myAnimation.CrossFade("hit2");
					}else{
						myAnimation.Play("hit2");
					}
				}
				
			}
			
		}
		
	}
	
	void AddTime(){
		// The integer overload gives 2, 3 or 4 seconds.
		int seconds=Random.Range(2,5);
		waitTime=Time.time+seconds;
	}
	
	void OnTriggerEnter(Collider other){
		// Hits are ignored once health is at or below zero, so a dead boss cannot be hurt again.
		if(other.tag=="playerHitBox" && nowHpOfEmpty>0){
			
			Vector3 forward=myTransform.TransformDirection(Vector3.forward);
			Vector3 toOther = player.transform.position-myTransform.position;
			ifStarFront=true;
			// The side is found from the player's position, not the hit box. A negative dot
			// product means the player is behind the boss. The hit ends hit3, so its fire goes
			// with it.
			if(myFire){
				Destroy(myFire);
			}
			if(Vector3.Dot(forward, toOther) < 0) {
				
				// Stop rewinds clips, so a repeated hit restarts the reaction from its first
				// frame.
				myAnimation.Stop();
				myAnimation.Play("backByHit");
				
			}else{
				
				myAnimation.Stop();
				myAnimation.Play("frontByHit");
				
			}
			audio_byHurt.Play();
			// The reaction clip is set before the damage is taken.
			HurtNum();
			
		}
	}
	
	/// <summary>
	/// Prepares a pooled boss for reuse: full alpha and shadow, ifDisapper2 cleared so Update runs
	/// again, health refilled for the level, and the opaque material restored.
	/// </summary>
	public void SetLevel(int level){
		myLevel = level;
		color.a=1;
		shadow.active=true;
		mybody.renderer.material.color=color;
		ifDisapper2=false;
		empty1.setLevel (myLevel);
		empty1.fullBlood();
		// beginBlood is set here too, so the health ratio for reuse at a new level is measured
		// against this level's full health.
		nowHpOfEmpty=empty1.getEmptyBloodNow();
		beginBlood=empty1.getEmptyBloodNow();
		mybody.renderer.material=feitoumingMaterial;
	}
	
}
