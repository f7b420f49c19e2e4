/*
 * Drives one touch-controlled fighter in a Unity battle scene: taps on the on-screen A and B
 * buttons are queued in buttonList, decideAction turns the queue into a combo skill, and
 * AnimationControl runs a state machine keyed on whichever animation clip is playing. Each Update
 * runs in a fixed order: it grows the magic bar, reads touches unless a hit reaction is playing,
 * decides the action, then advances the animation states. The attack branches spawn pooled hit
 * boxes, spend magic and fade effects in and out. OnTriggerEnter starts the hit reactions, which
 * take blood through the shared battle object and later clear all combo flags through reset.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerTwoScript : MonoBehaviour
{
	/// <summary>
	/// Played whenever an attack spawns its hit box.
	/// </summary>
	public AudioSource hitManSound;
	public AudioSource playerByHit;
	public AudioSource walkSound;
		
	/// <summary>
	/// Scene object for the A+B skill. Awake hides it, the A+B branch shows it once per use, and it
	/// is hidden again when the pooled projectile is fired.
	/// </summary>
	public GameObject ABMagic;
	/// <summary>
	/// Sprite-based effect player, used for attack effects only when magicNum is 2.
	/// </summary>
	public SuperSprite Magic;
		
	/// <summary>
	/// Pool that supplies every attack hit box, found by name in Start.
	/// </summary>
	private GamePool playerHitBoxGamePoolScript;
	private int playerHitBoxNum;
	
	private GameObject playerABButtonGamePool;
	private GamePool AllABMaicGamePool;
	private ABMagic AllABMaicScript;
		
	/// <summary>
	/// Base run speeds, raised in Awake by the battle move speed divided by 20. They are also the
	/// divisors that set the speed of the run animations.
	/// </summary>
	public float maxForwardSpeed = 6;
	public float maxBackwardSpeed = 3;
	public float maxSidestepSpeed = 4;
	
	public Transform shadow;
		
	//attack
	GUITexture hitButton_A ;
	GameObject hitButtonObject_A;
	GUITexture hitButton_B ;
	GameObject hitButtonObject_B;
		
	//move
	CharacterController character;
	Transform thisTransform;

	/// <summary>
	/// One-shot latches. ifbox1 allows a single hit box per attack clip and is set back to true
	/// when the clip ends. ifbox3 allows the A+B sword effect to be shown once per use.
	/// </summary>
	bool ifbox1 = true;
	bool ifbox3 = true;
		
	/// <summary>
	/// Number of touches read in the current frame by TouchNow.
	/// </summary>
	int touchCount;
	Vector3 nearNPCPosition;
	
	/// <summary>
	/// Set by GetNearNPC when an "enemy" collider is within range, and read by the attack branches
	/// to decide whether AimAtEnemy turns the fighter.
	/// </summary>
	bool aimEnery = true;
	// progressBar!!!
	private GameObject progressBar_blood;
	private UIProgressBar profressBarScript_blood;
		
	private GameObject progressBar_magic;
	private UIProgressBar profressBarScript_magic;
	
	private float myBlood2;
		
	//byHit
		
	private CameraAndJoystick joystickScript;
	
	
	private Vector3 characterVelocity;
	private Vector3 horizontalVelocity;
	private float speed;

	public GameObject magic_A3;
	public GameObject magic_A4;
	public GameObject magic_AA3;
	public GameObject magic_AA4;
	public GameObject magic_AAA1_A3;
	public GameObject magic_AAA1_A4;
	public GameObject magic_AAA1_AA3;
	public GameObject magic_AAA1_AA4;
	public GameObject magic_AAAB1;
	public GameObject magic_B3;
	public GameObject magic_B4;
	public GameObject magic_BB3;
	public GameObject magic_BB4;
	public GameObject magic_AB1;

	private GameObject magic_A;
	private GameObject magic_AA;
	private GameObject magic_AAA1_A;
	private GameObject magic_AAA1_AA;
	private GameObject magic_AAAB;
	private GameObject magic_B;
	private GameObject magic_BB;
	private GameObject magic_AB;
		
	/// <summary>
	/// Pool for the flame effect shown when this fighter is hit. ShowMagicByHit stores the spawned
	/// object in Magic_ByHit so that DeleteMagicHit can return it later.
	/// </summary>
	GamePool Magic_ByHitGamePool;
	private GameObject Magic_ByHit;
	private SuperSprite MagicScript;
	/// <summary>
	/// Chooses which hit-flame animation plays: 1, 2 and 3 map to DoAnim 0, 1 and 2, and 0 shows
	/// none and skips the delete.
	/// </summary>
	public int MagicNum_byHit=2;
		
	Vector3 zeroPosition= new Vector3(0,0,0);
	/// <summary>
	/// Latch that limits blood loss and the hit flame to one run per hit reaction. It is cleared
	/// when they first run and set again when the reaction ends or the fighter is idle.
	/// </summary>
	bool ifStarFront = true;	//受击动画 只判断一次是否播放特效
	
	//control action
	bool skill1 = true;bool skill2 = true;bool skill3 = true;bool skill4 = true;bool skill5 = true;bool skill6 = true;
	/// <summary>
	/// While false, decideAction does nothing and a new tap only clears buttonList. reset sets it
	/// back to true.
	/// </summary>
	bool actionOver = true;
	bool aAction = false;bool aaAction = false;bool bAction = false;bool bbAction=false;
	bool aEndAction = false;bool bEndAction = false;bool aaEndAction = false;bool bbEndAction = false;
	bool bbbAction = false;
	bool aaaAction=false;bool aaaEndAction = false;
	bool aaabAction = false;
	bool abAction = false;
	string overAction = "";
	int overFlag = -99;
	
	
	/// <summary>
	/// Time of the last accepted tap, used to measure the 0.25 second gap between combo taps. The
	/// value 0 means no tap yet.
	/// </summary>
	float time_pre = 0;
	/// <summary>
	/// Pending combo input: 1 for each A tap and 2 for each B tap, in the order they were pressed.
	/// </summary>
	ArrayList buttonList = new ArrayList();
	ArrayList skillSp = new ArrayList();
	
	/// <summary>
	/// Magic costs by tier: [0] single hits, [1] two-tap checks, [2] three-tap checks and B3, [3]
	/// A3+B, [4] A+B. Awake replaces these defaults with values scaled by muna.
	/// </summary>
	float[] skillSp2 ={ 0.1f,0.2f,0.3f,0.4f,0.5f};
	/// <summary>
	/// 0 and 1 select effect set 3 or 4 of alpha-faded objects. 2 uses the Magic sprite instead,
	/// and then the magic_A..magic_BB slots stay unassigned, so every alpha call is guarded by
	/// magicNum != 2.
	/// </summary>
	int magicNum = 2;//0  1
	
	GameObject myCameraObject;
	Transform myCamera; //Transform for camera
		
	public GameObject twoBodysuit;
	public Texture2D leeTexture;
	public Texture2D yundongTexture;
	public Texture2D sunwukongTexture;
	public Texture2D doushiTexture;
		
	/// <summary>
	/// Strike level of the last hit box that struck this fighter, read in OnTriggerEnter and
	/// unboxed as an int in HurtNum.
	/// </summary>
	private System.Object byHitLevel ;
	private PlayerHitBox playerHitBoxScript;
	
	bool nowWin = false;
		
	battle g_battle;
		
	GamePool bodyBloodNum;
	private Vector3 myBloodNumPosition=new Vector3(0,3.5f,0);
	MyBloodNumTransform myBloodNumTransformScript;
		
	private int battleSpeed;
	private int skillID;
	/// <summary>
	/// Divisor for magic costs and magic regeneration: agility plus level squared.
	/// </summary>
	private float muna;

	Item myItem;  //武器对象
	/// <summary>
	/// Reads stats, equipment and unlocked skills, and finds scene objects by name. The objects
	/// named here must exist, or the later casts and member accesses fail.
	/// </summary>
	public virtual void  Awake ()
	{
		AllABMaicGamePool = ((GamePool)GameObject.Find("PlayerOneAllABMagicGamePool").GetComponent("GamePool"));

		g_battle = battle.getBattle();
		PlayerDataManager g_player = PlayerDataManager.getPlayer ();
		// Example: agility 10 at level 3 gives muna = 10 + 9 = 19.
		muna = g_battle.getAgi () + g_player.getLevel () * g_player.getLevel (); // 绿气计算公式
		// With muna 19 the costs are about 0.079, 0.132, 0.184, 0.237 and 0.289 of a full bar.
		skillSp2 = new float[]{1.5f / muna,2.5f / muna,3.5f / muna,4.5f / muna,5.5f / muna}; // 武功消耗绿气计算公式

		MagicNum_byHit = 2; // 默认挨打火焰值
		battleSpeed = (int)g_battle.getMoveSpeed ();
			
		// The move speed is truncated to an int, then converted back to float. A move speed of 40
		// adds 2 to each maximum, so forward goes from 6 to 8.
		maxForwardSpeed+=System.Single.Parse(battleSpeed.ToString())/20;
		maxBackwardSpeed+=System.Single.Parse(battleSpeed.ToString())/20;
		maxSidestepSpeed+=System.Single.Parse(battleSpeed.ToString())/20;

		//扣血数值
		bodyBloodNum = ((GamePool)GameObject.Find("MyBloodNumGamePool").GetComponent("GamePool"));

		//daO XIANG SHENG YING装备texture
		InitPlayerTwoSuit ();
		// InitPlayerTwoSuit has already set magicNum by this point, so the branches below choose
		// the effect set for the equipped weapon.
		this.ABMagic.SetActiveRecursively(false);
		// A3+B uses the same effect object whatever the value of magicNum.
		magic_AAAB= magic_AAAB1;
		if(magicNum==0){
			magic_A = magic_A3;
			magic_AA = magic_AA3;
			magic_AAA1_A = magic_AAA1_A3;
			magic_AAA1_AA = magic_AAA1_AA3;
			magic_AAAB= magic_AAAB1;
			magic_B = magic_B3;
			magic_BB = magic_BB3;
		}
		else if(magicNum==1){
			magic_A = magic_A4;
			magic_AA = magic_AA4;
			magic_AAA1_A = magic_AAA1_A4;
			magic_AAA1_AA = magic_AAA1_AA4;
			magic_AAAB= magic_AAAB1;
			magic_B = magic_B4;
			magic_BB = magic_BB4;
		}
		// CharacterController that moves the fighter and supplies the velocity read in Update.
		character = GetComponent( typeof (CharacterController)) as CharacterController;	//characterControlScript	
		thisTransform = transform;//今此物之变体变换变量^o^

		// progressBar!!!
		progressBar_blood = GameObject.Find("ProgressBar_blood");
		profressBarScript_blood = (UIProgressBar)progressBar_blood.GetComponent("UIProgressBar");
			
		progressBar_magic = GameObject.Find("ProgressBar_magic");
		profressBarScript_magic = (UIProgressBar)progressBar_magic.GetComponent("UIProgressBar");
			
		// Both bars start full. Magic ranges from 0 to 1, and regeneration stops once it reaches
		// 1.
		profressBarScript_blood.Value = 1;
		profressBarScript_magic.Value = 1;
			
		hitButtonObject_A = GameObject.Find("Right_A");
		hitButton_A = (GUITexture) hitButtonObject_A.GetComponent("GUITexture");
			
		hitButtonObject_B = GameObject.Find("Right_B");
		hitButton_B = (GUITexture) hitButtonObject_B.GetComponent("GUITexture");
		joystickScript = (CameraAndJoystick)gameObject.GetComponent("CameraAndJoystick");
		//武功激活装备
		skillID = PlayerPrefs.GetInt("PlayerTwoSkill1");
		// PlayerPrefs.GetInt returns 0 for a missing key, so a skill stays disabled unless its key
		// holds a nonzero id. skill1..skill6 gate AA, AAA, AAAB, BB, BBB and AB.
		if(skillID == 0) skill1 = false;
		skillID = PlayerPrefs.GetInt("PlayerTwoSkill2");
		if(skillID == 0) skill2 = false;
		skillID = PlayerPrefs.GetInt("PlayerTwoSkill3");
		if(skillID == 0) skill3 = false;
		skillID = PlayerPrefs.GetInt("PlayerTwoSkill4");
		if(skillID == 0) skill4 = false;
		skillID = PlayerPrefs.GetInt("PlayerTwoSkill5");
		if(skillID == 0) skill5 = false;
		skillID = PlayerPrefs.GetInt("PlayerTwoSkill6");
		if(skillID == 0) skill6 = false;
	}
	/// <summary>
	/// Sets how each clip wraps and how fast it plays, then finds the hit-box pool, the hit-flame
	/// pool and the camera, and starts the "stand" clip.
	/// </summary>
	public virtual void  Start (){
		// ClampForever holds a clip on its last frame and keeps it reported as playing. That is
		// why AnimationControl can test IsPlaying together with normalizedTime >= 1 to catch the
		// end of a clip.
		GetComponent<Animation>().wrapMode = WrapMode.ClampForever;

		// Only the movement and idle clips loop, so their normalizedTime keeps growing past 1.
		GetComponent<Animation>()["run"].wrapMode = WrapMode.Loop;
		GetComponent<Animation>()["idle"].wrapMode = WrapMode.Loop;
			
		//移动速度系数
		GetComponent<Animation>()["run"].speed = 1;
		GetComponent<Animation>()["leftrun"].speed = 1;
		GetComponent<Animation>()["rightrun"].speed = 1;
		GetComponent<Animation>()["backrun"].speed = 1;
		//被劈速度系数
		GetComponent<Animation>()["frontbyhit"].speed = 3;
		GetComponent<Animation>()["backbyhit"].speed = 3;
			
		GetComponent<Animation>()["A1"].speed = 1.2f;
		GetComponent<Animation>()["A1end"].speed = 1;
		GetComponent<Animation>()["A2"].speed = 1.2f;
		GetComponent<Animation>()["A2end"].speed = 1;
		GetComponent<Animation>()["A3"].speed = 1.2f;
		GetComponent<Animation>()["A3end"].speed = 1;
		GetComponent<Animation>()["A3+B"].speed = 1;
		GetComponent<Animation>()["B1"].speed = 1.2f;
		GetComponent<Animation>()["B1end"].speed = 1;
		GetComponent<Animation>()["B2"].speed = 1.5f;
		GetComponent<Animation>()["B2end"].speed = 1;
		GetComponent<Animation>()["B3"].speed = 1.5f;
		GetComponent<Animation>()["A+B"].speed = 1;
			
			
		//hitBox挂接总Gamepool
		playerHitBoxGamePoolScript = ((GamePool)GameObject.Find("PlayerHitBoxGamePool").GetComponent("GamePool"));
		//被击飞总GP
		Magic_ByHitGamePool = ((GamePool)GameObject.FindWithTag("Magic_byhit").GetComponent("GamePool"));
			
		//挂接摄像机的transform组件
		myCameraObject = GameObject.Find ("Main Camera");
		myCamera = (Transform) myCameraObject.GetComponent ("Transform");
			
		//初始化按钮列表
		if (buttonList == null)
			buttonList = new ArrayList();
		// Makes the first tap set time_pre to the current time.
		time_pre = 0;
		this.GetComponent<Animation>().Play ("stand");	
	}
	/// <summary>
	/// Applies the equipped body texture and the weapon's effect tier and attack-speed bonus. It
	/// runs from Awake before the effect slots are chosen.
	/// </summary>
	public virtual void InitPlayerTwoSuit (){
		ItemManager myItemManager = ItemManager.getItemManager();
		
		// Example: equip id 20213 gives 13 and the matching texture. Any value below 13 gets the
		// default texture, and a value above 15 leaves the material unchanged.
		int twoBodysuitId = myItemManager.getEquip(5)-20200;
		if(twoBodysuitId<13){
			twoBodysuit.GetComponent<Renderer>().material.mainTexture = leeTexture;
		}
		else if(twoBodysuitId==13){
			twoBodysuit.GetComponent<Renderer>().material.mainTexture = sunwukongTexture;
		}
		else if(twoBodysuitId==14){
			twoBodysuit.GetComponent<Renderer>().material.mainTexture = doushiTexture;
		}
		else if(twoBodysuitId==15){
			twoBodysuit.GetComponent<Renderer>().material.mainTexture = yundongTexture;
		}
		// An id of 0 leaves the speed bonus at 0, and magicNumber then becomes -20100, which
		// selects magicNum 0.
		int weaponId2 = myItemManager.getEquip(4);		
		float weaponAtkSpeedAdd = 0;	
		int magicNumber = weaponId2 - 20100;
		if (weaponId2 > 0)
		{
			myItem = myItemManager.GetItem (weaponId2);
			weaponAtkSpeedAdd = myItem.getAtkSpeed();
		}
		// Example: weapon 20112 gives 12, which is tier 1 (set 4 effects). 20116 gives tier 2 (the
		// sprite effects).
		if(magicNumber >=15) magicNum =2;
		else if(magicNumber >=10) magicNum = 1;
		else magicNum=0;
		//动画速度
		GetComponent<Animation> () ["A1"].speed = 1.2f + weaponAtkSpeedAdd;
		GetComponent<Animation> () ["A1end"].speed = 1 + weaponAtkSpeedAdd;
		GetComponent<Animation> () ["A2"].speed = 1.2f + weaponAtkSpeedAdd;
		GetComponent<Animation> () ["A2end"].speed = 1 + weaponAtkSpeedAdd;
		GetComponent<Animation> () ["A3"].speed = 1.2f + weaponAtkSpeedAdd;
		GetComponent<Animation> () ["A3end"].speed = 1 + weaponAtkSpeedAdd;
		GetComponent<Animation> () ["A3+B"].speed = 1 + weaponAtkSpeedAdd;
		GetComponent<Animation> () ["B1"].speed = 1.2f + weaponAtkSpeedAdd ;
		GetComponent<Animation> () ["B1end"].speed = 1 + weaponAtkSpeedAdd;
		GetComponent<Animation> () ["B2"].speed = 1.5f + weaponAtkSpeedAdd;
		GetComponent<Animation> () ["B2end"].speed = 1 + weaponAtkSpeedAdd;
		GetComponent<Animation> () ["B3"].speed = 1.5f + weaponAtkSpeedAdd;
		GetComponent<Animation> () ["A+B"].speed = 1 + weaponAtkSpeedAdd;
	}
	/// <summary>
	/// Shows a floating damage number above the fighter and updates the blood bar. It needs
	/// byHitLevel, which OnTriggerEnter sets, before it is called.
	/// </summary>
	public virtual void HurtNum(){
		int[] myNum = g_battle.getHuetByEmpty((int)byHitLevel);
		// The number is spawned 3.5 units above the fighter, facing along the camera's forward
		// vector.
		GameObject BloodNum = bodyBloodNum.MagicByHitGameObject(thisTransform.position+myBloodNumPosition,myCamera.forward);
		myBloodNumTransformScript = (MyBloodNumTransform)BloodNum.GetComponent("MyBloodNumTransform");
		myBloodNumTransformScript.SetMyNum(myNum[1]);
		// The bar takes the battle's remaining HP fraction, so reaching 0 here triggers the fall
		// animation in Update.
		profressBarScript_blood.Value =  g_battle.getHpPer();
	}
	/// <summary>
	/// Ends any combo: clears every queued skill flag and the button list, allows new input, and
	/// sets the damage multiplier back to 1.
	/// </summary>
	public virtual void reset ()
	{
		aAction = false;
		aaAction = false;
		bAction = false;
		bbAction=false;
		aEndAction = false;
		bEndAction = false;
		aaEndAction = false;
		bbEndAction = false;
		bbbAction = false;
		aaaAction=false;
		aaaEndAction = false;
		aaabAction = false;
		abAction = false;
		buttonList.Clear();
		actionOver = true;
		g_battle.setHurtTimes(1);
	}
	public virtual int GetPlayerHitBoxNum(){
		return playerHitBoxNum;
	}
	/// <summary>
	/// Disabling the component stops Update, so no further input or animation control runs after
	/// the fall.
	/// </summary>
	public virtual void OnEndGame (){
		this.enabled = false;
	}
	/// <summary>
	/// The per-frame order matters: decideAction reads the taps TouchNow has just queued, and
	/// AnimationControl then acts on the flags decideAction has set.
	/// </summary>
	public virtual void  Update (){
		// Moves one unit along local x and straight back, leaving the position unchanged.
		thisTransform.Translate(1, 0, 0);
		thisTransform.Translate(-1, 0, 0);
		// "fall" and "win" are restarted every frame while their condition holds, and
		// AnimationControl then waits for each to finish.
		if(profressBarScript_blood.Value<=0){
			this.GetComponent<Animation>().Play ("fall");
		}
		if(nowWin){
			this.GetComponent<Animation>().Play ("win");
		}
		//magic_ 增长
		if(profressBarScript_magic.Value<1){
			// Regeneration per second is 0.4 / muna. With muna 19 that is about 0.021, so an empty
			// bar refills in about 47 seconds. It can go slightly past 1 on the last step.
			profressBarScript_magic.Value += Time.deltaTime*0.4f/muna;
		}
		//角色移动
		characterVelocity = character.velocity;
		// Only horizontal speed counts, so falling or stepping up does not start the run
		// animations.
		horizontalVelocity = characterVelocity;
		horizontalVelocity.y = 0;
		speed = horizontalVelocity.magnitude;
		// Input is ignored during both hit reactions, so taps made while staggered are lost.
		if (!this.GetComponent<Animation>().IsPlaying("frontbyhit")
				&&!this.GetComponent<Animation>().IsPlaying("backbyhit")) {
	
				TouchNow ();
		}
		decideAction ();
		AnimationControl ();
	}
		
	/// <summary>
	/// Spawns a pooled hit-flame effect 3 units up and 1 unit back from the fighter, facing the
	/// camera, and plays animation num on its sprite. The object is kept so DeleteMagicHit can
	/// return it.
	/// </summary>
	public virtual void  ShowMagicByHit ( int num  ){
		Vector3 magicOffset = new Vector3(0,3,-1);
		Vector3 magicPosition = thisTransform.position + magicOffset;
		this.Magic_ByHit = Magic_ByHitGamePool.MagicByHitGameObject(magicPosition,myCamera.forward);
		this.MagicScript = (SuperSprite) Magic_ByHit.GetComponent("SuperSprite");
		MagicScript.DoAnim (num);
	}
	/// <summary>
	/// Returns the last spawned hit flame to its pool. It must follow a ShowMagicByHit call, or
	/// Magic_ByHit has not been set.
	/// </summary>
	public virtual void  DeleteMagicHit ( ){
		Magic_ByHitGamePool.KillTorpedo(this.Magic_ByHit);
	}
	/// <summary>
	/// Turns new touches on the A and B buttons into entries in buttonList. Taps less than 0.25 s
	/// apart extend the combo, and a tap after a longer pause commits the queued combo by setting
	/// actionOver to false.
	/// </summary>
	public virtual void  TouchNow ()	{
		touchCount = Input.touchCount;
		
		// Example: A at t=0, A at t=0.2 and B at t=0.35 queue [1,1,2]. A tap at t=0.8 then commits
		// them.
		if(touchCount != 0)
		{
			for(int i=0; i<touchCount; i ++)
			{
				Touch touch = Input.GetTouch(i);
				
				var touchPhase = touch.phase;
					
				// Only the Began phase counts, so holding a finger on a button adds one entry at
				// most.
				if(touchPhase == TouchPhase.Began)
				{
					// Refreshes the aim target on every new touch, including touches away from the
					// buttons.
					GetNearNPC(thisTransform.position,5.0f);
			
						//kan shi fou chu fa A
						if(hitButton_A.HitTest(touch.position) || hitButton_B.HitTest(touch.position))
						{			
							// A tap during a committed action discards the queue and ends the
							// touch loop.
							if(actionOver == false)
							{
								buttonList.Clear();
								break;
							}
							//double Click
							float timeNow = Time.time;
					
							// The first tap in a session gives a gap of 0, so it is taken by the
							// "< 0.25" branches below and also turns off the joystick.
							if(time_pre == 0){
								time_pre = timeNow;
							}
							// After a long pause, an empty list takes the tap as a new first
							// entry, and a non-empty list is committed instead. The tap that
							// commits is not itself added.
							if(timeNow - time_pre >=0.25f){
								
								if(buttonList.Count == 0){
									if(hitButton_A.HitTest(touch.position)){
										time_pre = timeNow; 
										buttonList.Add(1);
									}
									else {
										time_pre = timeNow; 
										buttonList.Add(2);
									}
								}
								else{
									// When this flag is false, decideAction returns without
									// acting.
									actionOver = false;
									time_pre = timeNow; 
								}
								break;
							}
							else if(timeNow-time_pre <0.25f && hitButton_A.HitTest(touch.position)){
								((CameraAndJoystick)gameObject.GetComponent("CameraAndJoystick")).enabled = false;
								
									
								// A fast follow-up tap disables joystick movement, so the
								// character stays in place while the combo is built.
								time_pre = timeNow; 
								buttonList.Add(1);
								break;
							}
							else if(timeNow-time_pre <0.25f && hitButton_B.HitTest(touch.position)){
								((CameraAndJoystick)gameObject.GetComponent("CameraAndJoystick")).enabled = false;
								
								time_pre = timeNow; 
								buttonList.Add(2);
								break;
							}
						}					
				}
			}
		}
	}
	/// <summary>
	/// Starts a hit reaction when an enemy hit box touches this fighter while it is not falling and
	/// still has HP. It discards any queued combo and picks the front or back stagger.
	/// </summary>
	public virtual void  OnTriggerEnter ( Collider other  )	{
		if (!this.GetComponent<Animation>().IsPlaying("fall") && other.CompareTag("NPChitbox") &&g_battle.getHpPer()>0) {//能被挨打的条件
			((CameraAndJoystick)gameObject.GetComponent("CameraAndJoystick")).enabled = false;
			// reset runs before the stagger starts so that no queued combo step can play when the
			// current clip ends.
			reset ();
						
			// A unit vector, since it is the local forward direction converted to world space.
			Vector3 myPosition = thisTransform.TransformDirection(Vector3.forward);
			Vector3 otherPosition = other.transform.position - thisTransform.position;
			playerHitBoxScript = (PlayerHitBox)other.GetComponent("PlayerHitBox");
			byHitLevel = playerHitBoxScript.GetMyLevel();	//得到挨揍的地点的打击等级


			// The dot product is the attacker's distance ahead along the facing direction. Only an
			// attacker more than 1 unit in front gives "frontbyhit", while one that is closer,
			// beside or behind gives "backbyhit".
			if (Vector3.Dot(myPosition,otherPosition) > 1)
			{
				this.GetComponent<Animation>().Play("frontbyhit");
				playerByHit.Play();		
						
			}
			else {
				this.GetComponent<Animation>().Play("backbyhit");
				playerByHit.Play();
			}
						
			//攻击特效 终止
			if(magicNum!=2){
				// Hides every faded attack effect at once, because the attack clip that would fade
				// it out is being cut short.
				SetMagicAlpha(magic_A, 0);
				SetMagicAlpha(magic_AA, 0);
				SetMagicAlpha(magic_AAA1_A, 0);
				SetMagicAlpha(magic_AAA1_AA, 0);
				SetMagicAlpha(magic_AAAB, 0);
				SetMagicAlpha(magic_B, 0);
				SetMagicAlpha(magic_BB, 0);
			}
						
		}//end if
				
		//if方向是前面的 播放FrontbyHit
		//else  播放BackByHit
	}
	/// <summary>
	/// Finds the nearest collider tagged "enemy" within radius of location. It stores that
	/// collider's position as the aim target and sets aimEnery, or clears aimEnery when none is
	/// found.
	/// </summary>
	public virtual void  GetNearNPC(Vector3 location, float radius){
		Collider[] colliders = null;
				
		// The collider array contains every collider in the sphere, which can include the
		// fighter's own collider.
		colliders = Physics.OverlapSphere(location, radius);

		if(colliders.Length != 0)
		{
			// A bubble sort by distance from this object's position, putting the nearest collider
			// first. n colliders take about n² comparisons.
			for(int i=1; i<colliders.Length; i++)
			{
				for(int j=0; j<colliders.Length-1; j++)
				{	
					Collider collider1 = colliders[j];
					float distance1 = Vector3.Distance(transform.position, collider1.transform.position);

					Collider collider2 = colliders[j+1];
					float distance2 = Vector3.Distance(transform.position, collider2.transform.position);

					if(distance1 > distance2)
					{
						Collider tempCollider = collider1;
				
						colliders[j] = colliders[j+1];
						colliders[j+1] = tempCollider;
					}
				}
			}
					
			int aimNum=0;	//判断振幅内有没有NPC
			//按距离从近至远排序后colliders[0]即为此半径内与你最近的物体
			for(int counter=0; counter<colliders.Length; counter ++)
			{
				Collider collider = colliders[counter];
				// The first "enemy" after sorting is the closest one. Colliders with other tags
				// are skipped.
				if(collider.tag == "enemy")
				{
					nearNPCPosition = colliders[counter].transform.position;
					aimEnery=true;
					aimNum =1;
					break;

				}
			}
			if(aimNum ==0)aimEnery = false;//*****   如果附近无NPC 自动瞄准失效
		}
		else aimEnery = false;	
	}
	/// <summary>
	/// Maps the queued taps to a skill while actionOver is true. Sequences that do not match, and
	/// skills that are locked, are trimmed back to a shorter combo or a single hit.
	/// </summary>
	public virtual void  decideAction (){
		int buttonCount = buttonList.Count;
		
		// Nothing is decided while an action is committed.
		if(actionOver == false)return;
		
		// A single entry plays A1 or B1 straight away, without waiting for a second tap.
		if ( buttonCount == 1 ){
			if((int)buttonList[0] == 1)skillA();		
			else skillB();		
		}

		else if (buttonCount == 2){
			// [A,B] is the A+B special. It is matched before [A,A], and when skill6 is locked it
			// falls back to A alone.
			if ((int)buttonList[0]==1 && (int)buttonList[1]==2 ){
				if(skill6)skillAB();
				else{
					// Dropping the last tap and committing with actionOver = false stops later
					// taps from extending this combo.
					buttonList.RemoveAt(buttonCount-1);
					skillA();
					actionOver = false;
				}
			}
			else if((int)buttonList[0]==1 && (int)buttonList[1]==1 ){
				if(skill1)skillAA();
				else{
					buttonList.RemoveAt(buttonCount-1);
					skillA();
					actionOver = false;
				}
			}
			else if((int)buttonList[0]==2 && (int)buttonList[1]==2 ){
				if(skill4)skillBB();
				else{
					buttonList.RemoveAt(buttonCount-1);
					skillB();
					actionOver = false;
				}
			}
			else{
				// Any other pair, in effect [B,A], is trimmed to [B] and played as B1.
				buttonList.RemoveAt(buttonCount-1);
				skillB();
				actionOver = false;
			}		
		}
		else if (buttonCount == 3){
			// Only [A,A,A] and [B,B,B] are three-tap skills. When the skill is locked, the two-tap
			// version plays instead.
			if((int)buttonList[0]==1 && (int)buttonList[1]==1 && (int)buttonList[2]==1){
				if(skill2)skillAAA();
				else{
					buttonList.RemoveAt(buttonCount-1);
					skillAA();
					actionOver = false;
				}
			}
			else if((int)buttonList[0]==2 && (int)buttonList[1]==2 && (int)buttonList[2]==2){
				if(skill5)skillBBB();
				else{
					buttonList.RemoveAt(buttonCount-1);
					skillBB();
					actionOver = false;
				}
			}
			else{
				// Example: [1,2,1] is trimmed to [1,2]. The recursive call returns at once because
				// actionOver is now false, so a later pass handles the shorter list.
				buttonList.RemoveAt(buttonCount-1);
				actionOver = false;
				decideAction();
			}
			
		}
		else if(buttonCount == 4){
			// With four taps only the first and last are compared. [1,x,x,2] counts as AAAB, so
			// [1,2,2,2] also matches.
			if((int)buttonList[0]==1 && (int)buttonList[3]==2 ){
				if(skill3)skillAAAB();
				else{
					buttonList.RemoveAt(buttonCount-1);
					skillAAA();
					actionOver = false;
				}
			}
			else
			{
				buttonList.RemoveAt(buttonCount-1);
				actionOver = false;
				decideAction();
			}
		}
	}
	/// <summary>
	/// Starts A1 if the bar covers the lowest cost. The magic is taken later, when the hit box
	/// spawns. A failed check clears the whole queue.
	/// </summary>
	public virtual void  skillA (){
		// Example: with cost 0.079 and the bar at 0.05, nothing plays and the taps are thrown
		// away.
		if (profressBarScript_magic.Value >= skillSp2[0]){
			GetComponent<Animation>().Play("A1");
			aEndAction = true;
		}
		else{
			buttonList.Clear();
		}
	}
	public virtual void  skillB (){
		if (profressBarScript_magic.Value >= skillSp2[0]){	
			GetComponent<Animation>().Play("B1");
			bEndAction  = true;
		}
		else{
			buttonList.Clear();
		}
	}
	/// <summary>
	/// Does not play anything itself. It queues A2 behind A1 and moves the ending flag from A1end
	/// to A2end, and the end-of-A1 branch in AnimationControl then plays A2.
	/// </summary>
	public virtual void skillAA(){
		if(profressBarScript_magic.Value >= skillSp2[1]){
			Debug.Log("A2");
			aaAction = true;
			aEndAction = false;
			aaEndAction = true;
		}
		else{
			// When the magic is too low, the second tap is dropped and input is committed, so only
			// the A1 already chosen remains.
			buttonList.RemoveAt(1);
			actionOver = false;
		}
	}
	public virtual void skillBB(){
		if(profressBarScript_magic.Value >= skillSp2[1]){
			bbAction = true;
			bEndAction = false;
			bbEndAction =true;
		}
		else{
			buttonList.RemoveAt(1);
			actionOver = false;
		}
	}
	/// <summary>
	/// Queues A3 to follow A2 and moves the ending flag to A3end.
	/// </summary>
	public virtual void skillAAA(){
		if(profressBarScript_magic.Value >= skillSp2[2]){
			aaaAction = true;//如果播放动画 会将aaAction 重置
			aaEndAction = false;
			aaaEndAction = true;
		}
		else{
			buttonList.RemoveAt(2);
			actionOver = false;
		}
	}
	/// <summary>
	/// Queues B3 after B2. B3 has no end clip, so no end flag is set here.
	/// </summary>
	public virtual void skillBBB(){
		if(profressBarScript_magic.Value >= skillSp2[2]){
			bbbAction = true;
			bbEndAction = false;
		}
		else{
			buttonList.RemoveAt(2);
			actionOver = false;
		}
	}
	/// <summary>
	/// Queues A3+B after A3 and clears the A3end flag so the finisher replaces the ending.
	/// </summary>
	public virtual void skillAAAB(){
		if (profressBarScript_magic.Value >= skillSp2[3]){
			aaaEndAction = false;
			aaabAction= true;
		}
		else{
			buttonList.RemoveAt(3);
			actionOver = false;
		}
	}
	/// <summary>
	/// The only combo that starts its clip here. It also commits input at once because it uses the
	/// highest cost tier.
	/// </summary>
	public virtual void skillAB(){
		if(profressBarScript_magic.Value >= skillSp2[4]){
			GetComponent<Animation>().Play("A+B");
			abAction = true;
			actionOver = false;
		}
		else{
			buttonList.RemoveAt(1);
			actionOver = false;
		}
	}
	/// <summary>
	/// Sets the material alpha of an effect object. The component only ever passes 0 here, to hide
	/// an effect completely.
	/// </summary>
	private void SetMagicAlpha(GameObject magic, float alpha){
		Color color = magic.GetComponent<Renderer>().material.color;
		color.a = alpha;
		magic.GetComponent<Renderer>().material.color = color;
	}
	/// <summary>
	/// Adds delta to the current alpha without clamping, so repeated fade-ins can push it above 1
	/// and fade-outs below 0.
	/// </summary>
	private void AddMagicAlpha(GameObject magic, float delta){
		SetMagicAlpha(magic, magic.GetComponent<Renderer>().material.color.a + delta);
	}
	/// <summary>
	/// Runs once per frame and acts on the first branch whose clip is playing, so branch order sets
	/// priority: stand, fall, win, the hit reactions, each attack clip while running and then at
	/// its end, movement, and idle last.
	/// </summary>
	public virtual void AnimationControl(){
		// "stand" plays once at start and hands over to the looping "idle".
		if(this.GetComponent<Animation>().IsPlaying("stand")){
			if(GetComponent<Animation>()["stand"].normalizedTime>=1){
				this.GetComponent<Animation>().Play ("idle");
			}
		}
		else if(this.GetComponent<Animation>().IsPlaying("fall")){
			// When the fall finishes, control stops and both attack buttons are hidden.
			if(this.GetComponent<Animation>()["fall"].normalizedTime>=1){
				OnEndGame();
				hitButtonObject_A.active = false;
				hitButtonObject_B.active = false;
			}
		}
		else if(this.GetComponent<Animation>().IsPlaying("win")){
			((CameraAndJoystick)gameObject.GetComponent("CameraAndJoystick")).enabled = false;
			// nowWin is cleared here so that Update stops restarting the win clip.
			if(this.GetComponent<Animation>()["win"].normalizedTime>=1){
				nowWin = false;
				this.GetComponent<Animation>().Play ("idle");
			}
		}
		//受击动画
		else if(this.GetComponent<Animation>().IsPlaying("frontbyhit") && (this.GetComponent<Animation>()["frontbyhit"].normalizedTime<1)){		
			// During the first 20% of the stagger, the fighter is pushed backward at 8 units per
			// second.
			if(this.GetComponent<Animation>()["frontbyhit"].normalizedTime<0.2f){
				character.Move(-thisTransform.forward*Time.deltaTime*8);
				//受击掉血
				if(ifStarFront){
					// Runs once per hit: it takes the blood, then shows the flame animation chosen
					// by MagicNum_byHit.
					HurtNum();
					if(MagicNum_byHit==1)ShowMagicByHit(0);
					else if(MagicNum_byHit==2)ShowMagicByHit(1);
					else if(MagicNum_byHit==3)ShowMagicByHit(2);
					ifStarFront=false;
				}				
			}
		}
		else if(this.GetComponent<Animation>().IsPlaying("frontbyhit") && this.GetComponent<Animation>()["frontbyhit"].normalizedTime>=1){
			// End of the front stagger: clears the combo, gives joystick control back, re-arms the
			// latches and returns the hit flame before going to idle.
			reset();
			((CameraAndJoystick)gameObject.GetComponent("CameraAndJoystick")).enabled = true;
			ifbox1 = true;//碰撞盒又可以用了！
			ifbox3 = true;
			ifStarFront = true;
			if(MagicNum_byHit!=0)DeleteMagicHit();
			// Crossfades to idle when another clip is still playing and plays it directly
			// otherwise.
			if(!this.GetComponent<Animation>().isPlaying)GetComponent<Animation>().Play("idle");
			else GetComponent<Animation>().CrossFade("idle");
			
		}
		else if(this.GetComponent<Animation>().IsPlaying("backbyhit") && (this.GetComponent<Animation>()["backbyhit"].normalizedTime<1)){
			// The back stagger re-arms the hit-box latches as soon as it starts, unlike the front
			// stagger.
			ifbox1 = true;//碰撞盒又可以用了！
			ifbox3 = true;
			// The back stagger pushes the fighter forward along its facing direction, at the same
			// 8 units per second.
			if(this.GetComponent<Animation>()["backbyhit"].normalizedTime<0.2f){
				character.Move(thisTransform.forward*Time.deltaTime*8);	
				//受击掉血
				if(ifStarFront){
					HurtNum();
					if(MagicNum_byHit==1)ShowMagicByHit(0);
					else if(MagicNum_byHit==2)ShowMagicByHit(1);
					else if(MagicNum_byHit==3)ShowMagicByHit(2);
					ifStarFront=false;
				}
			}			
		}
		else if(this.GetComponent<Animation>().IsPlaying("backbyhit") && this.GetComponent<Animation>()["backbyhit"].normalizedTime>=1){
			// Same clean-up as the end of the front stagger, in a different order. reset runs
			// before the flame is deleted.
			ifbox1 = true;//碰撞盒又可以用了！
			ifbox3 = true;
			((CameraAndJoystick)gameObject.GetComponent("CameraAndJoystick")).enabled = true;
			ifStarFront = true;
			reset();
			if(MagicNum_byHit!=0)DeleteMagicHit();
			if(!this.GetComponent<Animation>().isPlaying)GetComponent<Animation>().Play("idle");
			else GetComponent<Animation>().CrossFade("idle");
		}else
		//攻击动作
		if(this.GetComponent<Animation>().IsPlaying("A1") && (this.GetComponent<Animation>()["A1"].normalizedTime<1))
		{
			((CameraAndJoystick)gameObject.GetComponent("CameraAndJoystick")).enabled = false;
			// Lerp(0, 0.8, 0.7) is 0.56, so the shadow moves 0.56 forward in local space during
			// A1.
			float shadowZ = Mathf.Lerp(0,0.8f,0.7f);
			Vector3 shadowPosition = shadow.localPosition;
			shadowPosition.z = shadowZ;
			shadow.localPosition = shadowPosition;
			//一段瞬移
			if(this.GetComponent<Animation>()["A1"].normalizedTime > 0.3f && this.GetComponent<Animation>()["A1"].normalizedTime < 0.6f){
				// From 30% to 60% of A1 the fighter lunges forward at 3 units per second. For the
				// sprite tier, the slash effect is also played during that window.
				character.Move(thisTransform.forward*Time.deltaTime*3);
				if(magicNum==2)Magic.DoAnim(0);
			}
			//到速度就发动攻击特效 flyout out
			if(magicNum!=2){
				// The effect fades in between 30% and 60% and fades out after 70%, both at a rate
				// of 1 alpha per second.
				if(this.GetComponent<Animation>()["A1"].normalizedTime < 0.6f &&  this.GetComponent<Animation>()["A1"].normalizedTime > 0.3f){
					AddMagicAlpha(magic_A, Time.deltaTime);
				}
				else if(this.GetComponent<Animation>()["A1"].normalizedTime > 0.7f){
					AddMagicAlpha(magic_A, -Time.deltaTime);
				}
			}
			//到0.5开启碰撞盒？？数据层碰撞跳值
			if(this.GetComponent<Animation>()["A1"].normalizedTime > 0.5f && ifbox1){
				// At 50% of the clip a single hit box spawns, 1.5 units up and 0.1 to the side in
				// world x. Magic is spent here and not in skillA.
				g_battle.setHurtTimes(1);
				profressBarScript_magic.Value -= skillSp2[0];
				
				//在数据层的基础上乘以效果倍数，eg: A1*1.2
				//取 比位置z
				Vector3 boxPosition = new Vector3(thisTransform.position.x+0.1f,thisTransform.position.y+1.5f,thisTransform.position.z);
				//取 方向z
				Vector3 boxDirection = thisTransform.forward;
     			// Pool arguments: hit box kind 1, size 1×3×1.5, no offset. The returned box is
     			// then tagged with ID 1 and level 0.
     			GameObject aTorpedo = playerHitBoxGamePoolScript.SpawnGameObject(boxPosition,boxDirection,1,new Vector3(1,3,1.5f),zeroPosition,0);
     	
				playerHitBoxScript = (PlayerHitBox)aTorpedo.GetComponent("PlayerHitBox");
				playerHitBoxScript.SetID(1);
				playerHitBoxScript.SetLevel(0);
				hitManSound.Play();	
				ifbox1 = false;				
			}
			//AimSystem
			if(aimEnery)AimAtEnemy();
		}
		else if(this.GetComponent<Animation>().IsPlaying("A1") && (this.GetComponent<Animation>()["A1"].normalizedTime>=1))
		{
			// End of A1: hides the effect and gives the joystick back. It then either plays A1end
			// or, when AA was queued, goes on into A2.
			if(magicNum!=2)SetMagicAlpha(magic_A, 0);
			((CameraAndJoystick)gameObject.GetComponent("CameraAndJoystick")).enabled = true;
			//shadow
			float shadowZ = Mathf.Lerp(0.6f,0,0.5f);
			Vector3 shadowPosition = shadow.localPosition;
			shadowPosition.z = shadowZ;
			shadow.localPosition = shadowPosition;
			ifbox1 = true;//碰撞盒又可以用了！
			ifbox3 = false;
			// Both flags are checked. skillAA clears aEndAction, so only A2 follows when a combo
			// is queued.
			if(aEndAction){
				this.GetComponent<Animation>().Play ("A1end");
				actionOver = false;
				aEndAction = false;
			}
			if(aaAction){
				this.GetComponent<Animation>().Play ("A2");
				aaAction = false;
			}
		}
		else if(this.GetComponent<Animation>().IsPlaying("A1end") && (this.GetComponent<Animation>()["A1end"].normalizedTime>=1))
		{
			//shadow
			float shadowZ = Mathf.Lerp(0f,0,0f);
			// Lerp(0, 0, 0) is 0, so the shadow goes back under the fighter before idle.
			Vector3 shadowPosition = shadow.localPosition;
			shadowPosition.z = shadowZ;
			shadow.localPosition = shadowPosition;
			ifbox1 = true;//碰撞盒又可以用了！
			((CameraAndJoystick)gameObject.GetComponent("CameraAndJoystick")).enabled = true;
			reset();
			this.GetComponent<Animation>().Play ("idle");
		}
		else if(this.GetComponent<Animation>().IsPlaying("A2") && (this.GetComponent<Animation>()["A2"].normalizedTime<1))
		{
			((CameraAndJoystick)gameObject.GetComponent("CameraAndJoystick")).enabled = false;

			//一段瞬移
			if(this.GetComponent<Animation>()["A2"].normalizedTime < 0.4f && this.GetComponent<Animation>()["A2"].normalizedTime > 0.1f)
				character.Move(thisTransform.forward*Time.deltaTime*3);

			//到速度就发动攻击特效
			if(magicNum!=2){
				// For tiers 0 and 1 the AA effect fades in from 30% to 60% and fades out after
				// 70%. The sprite tier instead plays animation 1 in that window.
				if(this.GetComponent<Animation>()["A2"].normalizedTime < 0.6f &&  this.GetComponent<Animation>()["A2"].normalizedTime > 0.3f){
					AddMagicAlpha(magic_AA, Time.deltaTime);
				}
				else if(this.GetComponent<Animation>()["A2"].normalizedTime > 0.7f){
					AddMagicAlpha(magic_AA, -Time.deltaTime);
				}
			}
			else if(this.GetComponent<Animation>()["A2"].normalizedTime < 0.6f &&  this.GetComponent<Animation>()["A2"].normalizedTime > 0.3f){
				Magic.DoAnim(1);
			}
			//到0.5开启碰撞盒？？数据层碰撞跳值
			if(this.GetComponent<Animation>()["A2"].normalizedTime > 0.5f && ifbox1){
				// The second hit deals 1.2 times damage but still costs only the lowest tier. Its
				// box is offset -0.1 in x, mirroring A1.
				g_battle.setHurtTimes(1.2f);
				profressBarScript_magic.Value -= skillSp2[0];
				//在数据层的基础上乘以效果倍数，eg: A1*1.2
				//取 比位置z
				Vector3 boxPosition = new Vector3(thisTransform.position.x-0.1f,thisTransform.position.y+1.5f,thisTransform.position.z);
				//取 方向z
				Vector3 boxDirection = thisTransform.forward;
     			GameObject aTorpedo = playerHitBoxGamePoolScript.SpawnGameObject(boxPosition,boxDirection,1,new Vector3(1,3,1.5f),zeroPosition,0);
     	
				playerHitBoxScript = (PlayerHitBox)aTorpedo.GetComponent("PlayerHitBox");
				playerHitBoxScript.SetID(1);
				playerHitBoxScript.SetLevel(0);
				hitManSound.Play();	
				ifbox1 = false;				
			}
			//AimSystem
			if(aimEnery)AimAtEnemy();
		}
		else if(this.GetComponent<Animation>().IsPlaying("A2") && (this.GetComponent<Animation>()["A2"].normalizedTime>=1))
		{
			//攻击特效 终止
			float shadowZ = Mathf.Lerp(0.6f,0,0.5f);
			Vector3 shadowPosition = shadow.localPosition;
			shadowPosition.z = shadowZ;
			shadow.localPosition = shadowPosition;
			if(magicNum!=2)SetMagicAlpha(magic_AA, 0);
			((CameraAndJoystick)gameObject.GetComponent("CameraAndJoystick")).enabled = true;
			ifbox1 = true;//碰撞盒又可以用了！
			// End of A2: plays A2end, or A3 when AAA was queued.
			if(aaEndAction){
				this.GetComponent<Animation>().Play ("A2end");
				aaEndAction = false;
				actionOver = false;
			}
			if(aaaAction){
				this.GetComponent<Animation>().Play ("A3");
				aaaAction = false;
			}
		}
		else if(this.GetComponent<Animation>().IsPlaying("A2end")){
			// A2end finishes the combo and clears all state for the next input.
			if(this.GetComponent<Animation>()["A2end"].normalizedTime>=1)
			{
				//shadow
				float shadowZ = Mathf.Lerp(0,0,0);
				Vector3 shadowPosition = shadow.localPosition;
				shadowPosition.z = shadowZ;
				shadow.localPosition = shadowPosition;
				ifbox1 = true;//碰撞盒又可以用了！
				((CameraAndJoystick)gameObject.GetComponent("CameraAndJoystick")).enabled = true;
				this.GetComponent<Animation>().Play ("idle");
				reset();
			}
		}
		else if(this.GetComponent<Animation>().IsPlaying("A3") && (this.GetComponent<Animation>()["A3"].normalizedTime<1))
		{
			((CameraAndJoystick)gameObject.GetComponent("CameraAndJoystick")).enabled = false;
			//一段瞬移
			if(this.GetComponent<Animation>()["A3"].normalizedTime > 0.2f && this.GetComponent<Animation>()["A3"].normalizedTime < 0.6f)
				character.Move(thisTransform.forward*Time.deltaTime*(1.8f));
			//到速度就发动攻击特效
			if(magicNum!=2){
				// The two-part A3 effect fades in from 40% to 70% and fades out after 70%.
				if(this.GetComponent<Animation>()["A3"].normalizedTime < 0.7f &&  this.GetComponent<Animation>()["A3"].normalizedTime > 0.4f ){
					AddMagicAlpha(magic_AAA1_A, Time.deltaTime);
					AddMagicAlpha(magic_AAA1_AA, Time.deltaTime);
				}
				else if(this.GetComponent<Animation>()["A3"].normalizedTime > 0.7f){
					AddMagicAlpha(magic_AAA1_A, -Time.deltaTime);
					AddMagicAlpha(magic_AAA1_AA, -Time.deltaTime);
				}
			}else if(this.GetComponent<Animation>()["A3"].normalizedTime < 0.2f &&  this.GetComponent<Animation>()["A3"].normalizedTime >0.1){
				// For the sprite tier, A3's effect plays in the early 10% to 20% window.
				Magic.DoAnim(2);
			}
			//到0.5开启碰撞盒？？数据层碰撞跳值
			if(this.GetComponent<Animation>()["A3"].normalizedTime > 0.4f && ifbox1){
				// The third hit opens earlier, at 40%, with a 1.5 times multiplier. It is charged
				// at the lowest cost tier.
				g_battle.setHurtTimes(1.5f);
				profressBarScript_magic.Value -= skillSp2[0];
				// The box starts half a unit ahead of the fighter's chest height.
				Vector3 boxPosition = new Vector3(thisTransform.position.x,thisTransform.position.y+1.5f,thisTransform.position.z)+thisTransform.forward*0.5f;
				// Forward minus up aims the box diagonally downward, for a slam.
				Vector3 boxDirection = thisTransform.forward - thisTransform.up;
     			// Kind 2 box, flat and long (1.5×0.2×3) and offset 0.6 along its direction.
     			GameObject aTorpedo = playerHitBoxGamePoolScript.SpawnGameObject(boxPosition,boxDirection,2,new Vector3(1.5f,0.2f,3),new Vector3(0,0,0.6f),0);
				playerHitBoxScript = (PlayerHitBox)aTorpedo.GetComponent("PlayerHitBox");
				playerHitBoxScript.SetID(2);
				playerHitBoxScript.SetLevel(0);
				hitManSound.Play();
				ifbox1 = false;				
			}
			//AimSystem
			if(aimEnery)AimAtEnemy();
		}
		else if(this.GetComponent<Animation>().IsPlaying("A3") && this.GetComponent<Animation>()["A3"].normalizedTime>=1){
			float shadowZ = 0;
			Vector3 shadowPosition = shadow.localPosition;
			shadowPosition.z = shadowZ;
			shadow.localPosition = shadowPosition;
			if(magicNum!=2){
				SetMagicAlpha(magic_AAA1_A, 0);
				SetMagicAlpha(magic_AAA1_AA, 0);
			}
			ifbox1 = true;//碰撞盒又可以用了！
			// End of A3: plays A3end, or the A3+B finisher when AAAB was queued.
			if(aaaEndAction){
				this.GetComponent<Animation>().Play ("A3end");
				aaaEndAction = false;
				actionOver = false;
			}
			if(aaabAction){
				this.GetComponent<Animation>().Play ("A3+B");
				actionOver = false;
				aaabAction = false;
			}
		}
		else if(this.GetComponent<Animation>().IsPlaying("A3end")){
			if(this.GetComponent<Animation>()["A3end"].normalizedTime>=1)
			{
				if(magicNum!=2){
					SetMagicAlpha(magic_AAA1_A, 0);
					SetMagicAlpha(magic_AAA1_AA, 0);
				}
				ifbox1 = true;//碰撞盒又可以用了！
				((CameraAndJoystick)gameObject.GetComponent("CameraAndJoystick")).enabled = true;
				// The list is cleared before reset, which clears it again.
				buttonList.Clear();
				this.GetComponent<Animation>().Play ("idle");
				reset();
			}
		}
		else if(this.GetComponent<Animation>().IsPlaying("A3+B") && (this.GetComponent<Animation>()["A3+B"].normalizedTime<1))
		{	
			//特效
			if(magicNum!=2){
				// The A3 effects are held at zero for the whole finisher, in case A3 ended while
				// they were still visible.
				SetMagicAlpha(magic_AAA1_A, 0);
				SetMagicAlpha(magic_AAA1_AA, 0);
				// The finisher's effect spins at 400 degrees per second around z while it fades in
				// (10% to 40%) and out (after 40%).
				if(this.GetComponent<Animation>()["A3+B"].normalizedTime < 0.4f &&  this.GetComponent<Animation>()["A3+B"].normalizedTime > 0.1f){
					AddMagicAlpha(magic_AAAB, Time.deltaTime);
					magic_AAAB.transform.Rotate(0,0,-Time.deltaTime*400);
				}
				else if(this.GetComponent<Animation>()["A3+B"].normalizedTime > 0.4f){
					AddMagicAlpha(magic_AAAB, -Time.deltaTime);
					magic_AAAB.transform.Rotate(0,0,-Time.deltaTime*400);
				}
			}
			//到0.1开启碰撞盒？？数据层碰撞跳值
			if(this.GetComponent<Animation>()["A3+B"].normalizedTime > 0.1f && ifbox1){
				// The finisher hits at 10% for double damage and spends the tier-3 cost.
				g_battle.setHurtTimes(2);
				profressBarScript_magic.Value -= skillSp2[3];
				Vector3 boxPosition = new Vector3(thisTransform.position.x,thisTransform.position.y+1.5f,thisTransform.position.z);
				Vector3 boxDirection = thisTransform.forward;
     			// Kind 3 box: thin (0.1×2×2) and offset 0.8 ahead.
     			GameObject aTorpedo = playerHitBoxGamePoolScript.SpawnGameObject(boxPosition,boxDirection,3,new Vector3(0.1f,2,2),new Vector3(0,0,0.8f),0);
				playerHitBoxScript = (PlayerHitBox)aTorpedo.GetComponent("PlayerHitBox");
				playerHitBoxScript.SetID(3);
				playerHitBoxScript.SetLevel(0);
				hitManSound.Play();
				ifbox1 = false;				
			}
			//AimSystem
			if(aimEnery)AimAtEnemy();
		}
		else if(this.GetComponent<Animation>().IsPlaying("A3+B") && (this.GetComponent<Animation>()["A3+B"].normalizedTime>=1))
		{	
			//shadow 初始化
			float shadowZ = Mathf.Lerp(0,0,0);
			Vector3 shadowPosition = shadow.localPosition;
			shadowPosition.z = shadowZ;
			shadow.localPosition = shadowPosition;
			if(magicNum!=2){
				SetMagicAlpha(magic_AAAB, 0);
			}
			// End of the finisher: hides its effect and goes straight to idle with a full reset.
			ifbox1 = true;//碰撞盒又可以用了！
			buttonList.Clear();
			reset();
			this.GetComponent<Animation>().Play ("idle");
		}
		else if(this.GetComponent<Animation>().IsPlaying("B1") && (this.GetComponent<Animation>()["B1"].normalizedTime<1))
		{	
			((CameraAndJoystick)gameObject.GetComponent("CameraAndJoystick")).enabled = false;
			//背面特效
			if(this.GetComponent<Animation>()["B1"].normalizedTime < 0.5f &&  this.GetComponent<Animation>()["B1"].normalizedTime > 0.4f){
				// The B1 effect fades in only inside the narrow 40% to 50% window. The sprite tier
				// plays animation 4 during that window instead.
				if(magicNum!=2)AddMagicAlpha(magic_B, Time.deltaTime);
				else Magic.DoAnim(4);
			}else if(magicNum!=2 && this.GetComponent<Animation>()["B1"].normalizedTime > 0.7){
				AddMagicAlpha(magic_B, -Time.deltaTime);
			}
			// The B1 hit at 50% spawns its box along the fighter's right vector, at normal damage.
			if(this.GetComponent<Animation>()["B1"].normalizedTime > 0.5f && ifbox1){
				g_battle.setHurtTimes(1);
				profressBarScript_magic.Value -= skillSp2[0];
				Vector3 boxPosition = new Vector3(thisTransform.position.x,thisTransform.position.y+1.5f,thisTransform.position.z);
				// The box faces the fighter's right side and not its front, so B1 strikes
				// sideways.
				Vector3 boxDirection = thisTransform.right;
     			GameObject aTorpedo = playerHitBoxGamePoolScript.SpawnGameObject(boxPosition,boxDirection,4,new Vector3(0.1f,2,2),new Vector3(0,0,0.5f),0);
				playerHitBoxScript = (PlayerHitBox)aTorpedo.GetComponent("PlayerHitBox");
				playerHitBoxScript.SetID(4);
				playerHitBoxScript.SetLevel(0);
				hitManSound.Play();
				ifbox1 = false;		
			}
			//AimSystem
			if(aimEnery)AimAtEnemy();	
		}
		else if(this.GetComponent<Animation>().IsPlaying("B1") && (this.GetComponent<Animation>()["B1"].normalizedTime>=1))
		{	
			//背面特效
			if(magicNum!=2)SetMagicAlpha(magic_B, 0);
			ifbox1 = true;//碰撞盒又可以用了！
			// End of B1: plays B1end, or B2 when BB was queued.
			if(bEndAction){
				this.GetComponent<Animation>().Play ("B1end");
				actionOver = false;
				bEndAction = false;
			}
			if(bbAction){
				this.GetComponent<Animation>().Play ("B2");
				bbAction = false;
			}
		}
		else if(this.GetComponent<Animation>().IsPlaying("B1end") && (this.GetComponent<Animation>()["B1end"].normalizedTime<1))
		{	
		}
		else if(this.GetComponent<Animation>().IsPlaying("B1end") && (this.GetComponent<Animation>()["B1end"].normalizedTime>=1))
		{	
			//背面特效 终止
			ifbox1 = true;//碰撞盒又可以用了！
			((CameraAndJoystick)gameObject.GetComponent("CameraAndJoystick")).enabled = true;
			// End of B1end: returns control and clears the combo.
			buttonList.Clear();
			reset();
			this.GetComponent<Animation>().Play ("idle");
		}
		else if(this.GetComponent<Animation>().IsPlaying("B2") && (this.GetComponent<Animation>()["B2"].normalizedTime<1))
		{	
			((CameraAndJoystick)gameObject.GetComponent("CameraAndJoystick")).enabled = false;
			//一段背后瞬移
			if(this.GetComponent<Animation>()["B2"].normalizedTime < 0.4f && this.GetComponent<Animation>()["B2"].normalizedTime > 0.1f){
				// From 10% to 40% of B2 the fighter slides forward at 1.8 units per second.
				character.Move(thisTransform.forward*Time.deltaTime*(1.8f));
			}
			//背面特效
			if(magicNum!=2){
				if(this.GetComponent<Animation>()["B2"].normalizedTime < 0.6f &&  this.GetComponent<Animation>()["B2"].normalizedTime > 0.4f){
					AddMagicAlpha(magic_BB, Time.deltaTime);
				}
				else if(this.GetComponent<Animation>()["B2"].normalizedTime > 0.6f){
					// The B2 effect fades out five times faster than it fades in, in about 0.2
					// seconds from full alpha.
					AddMagicAlpha(magic_BB, -Time.deltaTime  * 5);
				}
			}
			//到0.5开启碰撞盒？？数据层碰撞跳值
			if(this.GetComponent<Animation>()["B2"].normalizedTime > 0.5f && ifbox1){
				g_battle.setHurtTimes(1.3f);
				profressBarScript_magic.Value -= skillSp2[0];
				// For the sprite tier, the B2 effect plays at the moment of impact and not across
				// a window.
				if(magicNum==2)Magic.DoAnim(5);
				Vector3 boxPosition = new Vector3(thisTransform.position.x,thisTransform.position.y+1.5f,thisTransform.position.z);
				// The box points behind the fighter, so B2 strikes backward.
				Vector3 boxDirection = -thisTransform.forward;
     			GameObject aTorpedo = playerHitBoxGamePoolScript.SpawnGameObject(boxPosition,boxDirection,5,new Vector3(0.1f,2,2),new Vector3(0,0,0.7f),0);
				playerHitBoxScript = (PlayerHitBox)aTorpedo.GetComponent("PlayerHitBox");
				playerHitBoxScript.SetID(5);
				playerHitBoxScript.SetLevel(0);
				hitManSound.Play();
				ifbox1 = false;		
			}	
			//AimSystem
			if(aimEnery)AimAtEnemy();
		}
		else if(this.GetComponent<Animation>().IsPlaying("B2") && (this.GetComponent<Animation>()["B2"].normalizedTime>=1))
		{	
			//背面特效 终止
			if(magicNum!=2)SetMagicAlpha(magic_BB, 0);
			ifbox1 = true;//碰撞盒又可以用了！
			// End of B2: plays B2end, or B3 when BBB was queued. B3 also commits input.
			if(bbEndAction){
				this.GetComponent<Animation>().Play ("B2end");
				actionOver = false;
				bbEndAction = false;
			}
			if(bbbAction){
				this.GetComponent<Animation>().Play ("B3");
				actionOver = false;
				bbbAction = false;
			}
		}
		else if(this.GetComponent<Animation>().IsPlaying("B2end") && (this.GetComponent<Animation>()["B2end"].normalizedTime<1))
		{	
		}
		else if(this.GetComponent<Animation>()["B2end"].normalizedTime>=1)
		{	
			// Ends the combo after B2end has finished: re-arms the hit box, returns joystick
			// control and goes to idle.
			ifbox1 = true;//碰撞盒又可以用了！
			((CameraAndJoystick)gameObject.GetComponent("CameraAndJoystick")).enabled = true;
			buttonList.Clear();
			reset();
			this.GetComponent<Animation>().Play ("idle");
		}
		else if(this.GetComponent<Animation>().IsPlaying("B3") && (this.GetComponent<Animation>()["B3"].normalizedTime<1))
		{	
			((CameraAndJoystick)gameObject.GetComponent("CameraAndJoystick")).enabled = false;

			//正面移动
			if(this.GetComponent<Animation>()["B3"].normalizedTime > 0.2f && this.GetComponent<Animation>()["B3"].normalizedTime < 0.7f){
				// B3 charges forward at 4 units per second from 20% to 70% of the clip.
				character.Move(thisTransform.forward*Time.deltaTime*4);
			}
			//到0.5开启碰撞盒？？数据层碰撞跳值
			if(this.GetComponent<Animation>()["B3"].normalizedTime > 0.3f && ifbox1){
				// B3 hits at 30% for 1.6 times damage and spends the tier-2 cost.
				g_battle.setHurtTimes(1.6f);
				profressBarScript_magic.Value -= skillSp2[2];
				// B3 plays sprite animation 6 on every tier, without checking magicNum.
				Magic.DoAnim(6);
				// Kind 6 box, wide and shallow (5×2×0.5), placed 1.5 units ahead.
				Vector3 boxPosition = new Vector3(thisTransform.position.x,thisTransform.position.y+1.5f,thisTransform.position.z)+thisTransform.forward*1.5f;
				Vector3 boxDirection = thisTransform.forward;
     			GameObject aTorpedo = playerHitBoxGamePoolScript.SpawnGameObject(boxPosition,boxDirection,6,new Vector3(5,2,0.5f),new Vector3(0,0,0),0);
				playerHitBoxScript = (PlayerHitBox)aTorpedo.GetComponent("PlayerHitBox");
				playerHitBoxScript.SetID(6);
				playerHitBoxScript.SetLevel(0);
				hitManSound.Play();
				ifbox1 = false;		
			}	
			//AimSystem
			if(aimEnery)AimAtEnemy();
		}
		else if(this.GetComponent<Animation>()["B3"].normalizedTime >= 1){
			{
				// B3 has no end clip, so the combo ends here.
				ifbox1 = true;//碰撞盒又可以用了！
				buttonList.Clear();
				reset();
				this.GetComponent<Animation>().Play ("idle");
			}
		}
		//AB
		else if(this.GetComponent<Animation>().IsPlaying("A+B") && (this.GetComponent<Animation>()["A+B"].normalizedTime<1))
		{	
			((CameraAndJoystick)gameObject.GetComponent("CameraAndJoystick")).enabled = false;
			//特效 ：立体剑
			ABMagic.transform.Rotate(0,Time.deltaTime*200,0);
			// The sword effect is shown once, at 10%, while it spins at 200 degrees per second
			// around y.
			if(this.GetComponent<Animation>()["A+B"].normalizedTime > 0.1f && ifbox3){
				ABMagic.SetActiveRecursively(true);
				ifbox3 = false;
			}
			// At 70% the projectile fires from the A+B pool, the tier-4 magic is spent, and the
			// spinning sword is hidden as a wide kind 7 box (5×2×2.5) spawns 1.5 units ahead.
			if(this.GetComponent<Animation>()["A+B"].normalizedTime > 0.7f && ifbox1){
				// The pooled projectile is spawned at the fighter's feet, facing forward, and
				// started with SetBegin.
				GameObject abMagicObject =AllABMaicGamePool.SpawnGameObject(thisTransform.position,thisTransform.forward);
				AllABMaicScript = (ABMagic) abMagicObject.GetComponent("ABMagic");
				AllABMaicScript.SetBegin();
				g_battle.setHurtTimes(2);
				profressBarScript_magic.Value -= skillSp2[4];

				ABMagic.SetActiveRecursively(false);
				//破坏性攻击
				Vector3 boxPosition = new Vector3(thisTransform.position.x,thisTransform.position.y+1.5f,thisTransform.position.z)+thisTransform.forward*1.5f;
				Vector3 boxDirection = thisTransform.forward;
     			GameObject aTorpedo = playerHitBoxGamePoolScript.SpawnGameObject(boxPosition,boxDirection,7,new Vector3(5,2,2.5f),new Vector3(0,0,0),0);
				playerHitBoxScript = (PlayerHitBox)aTorpedo.GetComponent("PlayerHitBox");
				playerHitBoxScript.SetID(7);
				playerHitBoxScript.SetLevel(0);
				hitManSound.Play();
				ifbox1 = false;		
			}	
			//AimSystem
			if(aimEnery)AimAtEnemy();
		}
		else if(this.GetComponent<Animation>().IsPlaying("A+B") && (this.GetComponent<Animation>()["A+B"].normalizedTime>=1))
		{	
			//特效 ：立体剑终止
			ifbox1 = true;//碰撞盒又可以用了！
			// ifbox3 is re-armed so the next A+B can show the sword again.
			ifbox3 = true;
			buttonList.Clear();
			this.GetComponent<Animation>().Play ("idle");
			reset();
		}
		
		else if(speed>0)
		{
			((CameraAndJoystick)gameObject.GetComponent("CameraAndJoystick")).enabled = true;
			//shadow
			float shadowZ = 0;
			// Movement branch: runs only when no attack or reaction clip matched. It keeps the
			// shadow centred and gives joystick control back.
			Vector3 shadowPosition = shadow.localPosition;
			shadowPosition.z = shadowZ;
			shadow.localPosition = shadowPosition;
			// Splits the horizontal velocity into forward and sideways parts, and the larger
			// magnitude chooses the run, backrun, rightrun or leftrun clip.
			float forwardSpeed = Vector3.Dot(thisTransform.forward, horizontalVelocity);
			float sideSpeed = Vector3.Dot(thisTransform.right, horizontalVelocity);

			float speedPercent = 0; 
			// The walk sound is started only when it is not already playing, so it is not
			// restarted every frame.
			if(!walkSound.isPlaying)walkSound.Play();
			// Example: velocity (3,0,1) in local terms is mostly sideways, so rightrun is chosen.
			if(Mathf.Abs(forwardSpeed) > Mathf.Abs(sideSpeed))
			{
				if(forwardSpeed > 0)
				{
					// Speed divided by the maximum gives the fraction of full speed. Lerp clamps
					// it to 0..1 anyway, so the upper clamp bound has no further effect.
					speedPercent = Mathf.Clamp(Mathf.Abs(speed / maxForwardSpeed), 0, maxForwardSpeed);

					// Example: speed 4 with a maximum of 8 gives 0.5, so the run clip plays at
					// Lerp(0.25, 1, 0.5) = 0.625.
					GetComponent<Animation>()["run"].speed = Mathf.Lerp(0.25f, 1, speedPercent);
					if(!this.GetComponent<Animation>().isPlaying)GetComponent<Animation>().Play("run");
					else GetComponent<Animation>().CrossFade("run");
				}
				else
				{
					speedPercent = Mathf.Clamp(Mathf.Abs(speed / maxBackwardSpeed), 0, maxBackwardSpeed);

					GetComponent<Animation>()["backrun"].speed = Mathf.Lerp(0.25f, 1, speedPercent);
					GetComponent<Animation>().CrossFade("backrun");
				}
			}
			else
			{
				speedPercent = Mathf.Clamp(Mathf.Abs(speed / maxSidestepSpeed), 0, maxSidestepSpeed);
						
				if(sideSpeed > 0)
				{
					GetComponent<Animation>()["rightrun"].speed = Mathf.Lerp(0.25f, 1, speedPercent);
					GetComponent<Animation>().CrossFade("rightrun");
				}
				else
				{
							
					GetComponent<Animation>()["leftrun"].speed = Mathf.Lerp(0.25f, 1, speedPercent);
					GetComponent<Animation>().CrossFade("leftrun");
				}
			}
		}
		else
		{
			((CameraAndJoystick)gameObject.GetComponent("CameraAndJoystick")).enabled = true;
			// Idle branch: every frame without movement or an action clip resets the combo state
			// and re-arms all latches.
			reset();
			ifStarFront = true;
			GetComponent<Animation>().CrossFade("idle");
			ifbox1 = true;
			ifbox3 = true;

		}
	}//end  AnimationControl()
	
	/// <summary>
	/// Turns the fighter toward the stored enemy position around the vertical axis only, easing in
	/// over several frames.
	/// </summary>
	public virtual void  AimAtEnemy(){
		// Flattening both points to y = 0 keeps the look direction horizontal. When the two points
		// coincide, LookRotation gets a zero vector.
		nearNPCPosition.y = 0; //限制绕y轴旋转（只能水平方向）
		Vector3 position = thisTransform.position;
		position.y = 0;
		Quaternion toRotation = Quaternion.LookRotation(nearNPCPosition - position, Vector3.up);
		// The Slerp factor deltaTime × 10 is about 0.17 at 60 frames per second, so each frame
		// closes about a sixth of the remaining angle.
		thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, toRotation, Time.deltaTime*10f);
	}
	/// <summary>
	/// Update then replays the "win" clip each frame until AnimationControl sees it finish and
	/// clears the flag.
	/// </summary>
	public virtual void  SetWin (){
		nowWin = true;
	}
}
