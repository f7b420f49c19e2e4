/*
 * Drives a pooled enemy that walks A* Pathfinding paths toward points handed out by
 * WelrorixEnemyControl, reacts to the player's hit boxes, and fades back into its pool after
 * dying. Start caches shared pools and objects from AllControl and starts a repath loop: Repath
 * asks the Seeker for a path, and OnPathComplete stores it and schedules the next Repath through
 * WaitToRepath. Update first runs the fade-out and return-to-pool sequence, then a periodic stuck
 * check, then gravity, the fall, the hit recoil or walking. SetLevel must run on each reuse to
 * restore hit points, opacity and style.
 */
using UnityEngine;
using System.Collections;
using Pathfinding;

[RequireComponent (typeof(Seeker))]
[RequireComponent (typeof(CharacterController))]

public class AI_Man : MonoBehaviour {

	public AudioSource manByHitSound;
	
	/// <summary>
	/// Position sampled at the previous stuck check; Update compares it with the current position
	/// to decide whether the enemy needs a new target.
	/// </summary>
	private Vector3 lastPosition;
	/// <summary>
	/// Movement style: 0 always walks, 1 keeps whatever ifRun was last set to, and 2 runs only when
	/// the player is close, ahead and visible.
	/// </summary>
	private int styleNum;
	private int myLevel;
	private bool ifRun;
	protected Seeker seeker;
	protected Transform tr;
	/// <summary>
	/// Index into path of the waypoint being steered toward; -1 from Stop, or any value outside the
	/// array, makes Update skip all movement below its stuck check.
	/// </summary>
	protected int pathIndex;
	protected Vector3[] path;
	private emptyManager empty1;
	private battle g_battle;

	public int myBlood = 3;
	public float repathRate = 0.3f;
	
	protected float lastPathSearch = -9999f;
	
	protected CharacterController controller;
	public float pickNextWaypointDistance = 1;
	public float speed = 2;
	public float rotationSpeed = 1;
	private int attackRange = 15;
	
	public GameObject shadow;

	private float distance = 20;
	/// <summary>
	/// Time of the next stuck check; starting at 1 puts the first check one second into play, and
	/// each check schedules the next 3 seconds later.
	/// </summary>
	private float notMoveTime = 1;
	private int	gravity = 15;
	private Vector3 moveDirection = new Vector3(0,0,0);
	private bool ifStarFront = true;
	/// <summary>
	/// True until the coin is dropped at the start of the fall, then false until the death is
	/// counted, so each death drops once and counts once.
	/// </summary>
	private bool ifDropCoin = true;
	private int MagicNum_byHit = 1;

	private GameObject player;
	private Transform target;
	/// <summary>
	/// Dot product of this enemy's forward with the vector to the player; positive means the player
	/// is in front, and its sign picks the recoil direction.
	/// </summary>
	private float angle;

	private GameObject cameraObejct;
	private Transform myCamera;

	#region "hurt Magic"
	private GamePool smallWhiteMagic;
	private GamePool Magic_ByHitGamePool;
	
	private GameObject Magic_ByHit;
	private SuperSprite MagicScript;
	private MagicByHitDisapper magicByHitDisapperScript;
	/// <summary>
	/// 1 after a hit showed a ShowMagicByHit effect, 0 after the small white effect; on death the
	/// extra effect is shown only when it is not 1.
	/// </summary>
	private int MagicByHitID;
	#endregion

	#region "hurt_box Number and Script"
	private GamePool npcBloodNum;//血量的dataBank
	private NpcBloodNum npcBloodNumScript;//用于控制血量的脚本
	private GameObject npcBloodNumObject;//unity3d中的物体
	private Vector3 myBloodNumPosition = new Vector3(0,3.5f,-1);//the initial position of the blood mumber
	/// <summary>
	/// Cached from empty1 after each hit and in SetLevel; at zero or below Update plays the fall
	/// and OnTriggerEnter ignores hits.
	/// </summary>
	private int nowHpOfEmpty = 1;//empty的当前血量
	#endregion

	#region control disapper
	private GamePool man1GamePool;
	private GamePool man2GamePool;
	private GamePool man3GamePool;
	
	#endregion

	/// <summary>
	/// True while the body fades after the fall; ifDisapper2 becomes true once the enemy is back in
	/// its pool and halts Update until SetLevel clears it.
	/// </summary>
	private bool ifDisapper;
	private bool ifDisapper2;

	#region Disapper
	/// <summary>
	/// 0, 1 or 2 selects which of the three pools and death counters this enemy belongs to.
	/// </summary>
	public int whichKindManNum;
	#endregion

	#region Disapper
	private Color color;
	public GameObject mybody;

	#endregion

	#region "find path"
	/// <summary>
	/// Set when the enemy is pooled so the next stuck check re-enables the Seeker and picks a fresh
	/// target.
	/// </summary>
	private bool ifStartSeeker;
	#endregion
	
	#region "change the bottle"
	public Material toumingMaterial;
	public Material feitoumingMaterial;
	private Transform myMaterialchild;

	private Animation myAnimation;
	#endregion
	
	void Awake() {
		myAnimation = animation;
		empty1 = new emptyManager ();
		g_battle = battle.getBattle ();
		// The material color is copied so Update can change its alpha and write it back each
		// frame.
		color = mybody.renderer.material.color;
		myMaterialchild = transform.Find ("Sphere02");
	}

	public void Start () {
		//初始化动画
		myAnimation.wrapMode = WrapMode.Loop;
		// byHit and fall play once, so their normalizedTime reaching 1 marks their end in Update.
		myAnimation["byHit"].wrapMode = WrapMode.Once;
		myAnimation["fall"].wrapMode = WrapMode.Once;
		myAnimation ["walk"].speed = 1;
		myAnimation ["run"].speed = 1;
		myAnimation ["byHit"].speed = 0.5f;

		player = AllControl.player;
		MagicNum_byHit = AllControl.MagicNum_byHitEnemy;

		target = WelrorixEnemyControl.welrorixEnemyControl.GetPosition ();

		seeker = GetComponent<Seeker>();
		controller = GetComponent<CharacterController>();

		cameraObejct = AllControl.myCamera;
		myCamera = cameraObejct.GetComponent<Transform>();
		smallWhiteMagic = AllControl.star_baotu_1GamePool;
		Magic_ByHitGamePool = AllControl.magic_ByHitGamePool;
		npcBloodNum = AllControl.npcHurtBloodGamePool;
		man1GamePool = WelrorixEnemyControl.welrorixEnemyControl.GetMan1GamePool();
		man2GamePool = WelrorixEnemyControl.welrorixEnemyControl.GetMan2GamePool();
		man3GamePool = WelrorixEnemyControl.welrorixEnemyControl.GetMan3GamePool();
		
		tr = transform;
		
		//Make sure we recalculate the path at least this often
		Repath();

		// Level 1 gives style 0, levels 2 and 3 style 1, levels 4 and 5 style 2; any other level
		// leaves styleNum as it was.
		if (myLevel == 1) {
			styleNum = 0;
		}
		else if(myLevel==2 || myLevel ==3){
			styleNum = 1;
		}		
		else if(myLevel == 4 || myLevel == 5){
			styleNum = 2;
		}
	}
	
	public void OnPathComplete (Path p) {
		if (gameObject.active)
		{
			// The next repath is scheduled before the error check, so the loop keeps going even
			// when a search fails.
			StartCoroutine (WaitToRepath ());
		}
		if (p.error)
		{
			return;
		}
		path = p.vectorPath;
		float best =  float.PositiveInfinity;
		int count = 0;
		// Picks the segment nearest the enemy and steers to its end point; if segment 2 to 3 is
		// nearest, pathIndex becomes 3.
		for (int i=0;i<path.Length-1;i++) {
			float d = Mathfx.DistancePointSegmentStrict (path[i],path[i+1],tr.position);
			if (d < best) {
				count = 0;
				best = d;
				pathIndex = i+1;
			}
			else if(count > 6){
				break;
			}
		}
	}
	
	public IEnumerator WaitToRepath() {
		// Waits out what remains of repathRate since the last search: with 0.3 and a search 0.1 s
		// ago, it waits 0.2 s.
		float timeLeft = repathRate - (Time.time - lastPathSearch);
		yield return new WaitForSeconds (timeLeft);
		Repath ();
	}

	public void Stop () {
		pathIndex = -1;
	}

	public void OnDisable () {
		if (seeker != null) {
			seeker.OnDisable();
		}
	}

	//called when the agent needs to recalculate his path
	public virtual void Repath () {
		lastPathSearch = Time.time;
		
		// Without a seeker or target it retries after the delay, so the repath loop is not lost.
		if (seeker == null || target == null) {
			StartCoroutine(WaitToRepath());
			return;
		}

		seeker.StartPath (tr.position, target.position, OnPathComplete);
	}

	public void PathToTarget(Vector3 targetPoint) {
		lastPathSearch = Time.time;
		if (seeker == null )
		{
			return;
		}
		
		seeker.StartPath (tr.position, targetPoint, OnPathComplete);
	}

	public virtual void ReachedEndOfPath () {
	}
	
	private void ShowMagicByHit(int num){
		// Effects appear 3 units up and 1 unit along world z from the enemy, facing along the
		// camera's forward; num picks the SuperSprite animation.
		Vector3 MagicByHitPosition1 = new Vector3(0, 3f, 1);
		Vector3 MagicByHitPosition = MagicByHitPosition1 + tr.position;
		Magic_ByHit = Magic_ByHitGamePool.MagicByHitGameObject(MagicByHitPosition, myCamera.forward);
		magicByHitDisapperScript = Magic_ByHit.GetComponent<MagicByHitDisapper>();
		magicByHitDisapperScript.setMagicByHit();
		MagicScript = Magic_ByHit.GetComponent<SuperSprite>();
		MagicScript.DoAnim(num);
	}
	
	private void HurtNum(){
		// Element 0 selects the display and element 1 is the amount: {1, 12} shows "12", while {2,
		// 30} shows "CRITICAL30".
		int[] hurtBy1 = g_battle.getHurtByPerson (empty1);
		npcBloodNumObject = npcBloodNum.MagicByHitGameObject(tr.position + myBloodNumPosition, myCamera.forward);
		npcBloodNumScript = npcBloodNumObject.GetComponent<NpcBloodNum>();
		if (hurtBy1 [0] == 1) {
			npcBloodNumScript.SetMyNum(hurtBy1 [1] + "");
		} else {
			npcBloodNumScript.SetMyNum("CRITICAL" + hurtBy1 [1]);
		}
		nowHpOfEmpty = empty1.getEmptyBloodNow ();
		// Effect choice: setting 0 with a plain hit shows the small white effect, setting 1 with a
		// plain hit shows animation 0; otherwise setting 2 or a result kind of 2 shows animation
		// 1, and setting 3 or kind 3 shows animation 2.
		if (MagicNum_byHit == 0 && hurtBy1[0] == 1) {
			Vector3 MagicByHitPosition1 = new Vector3(0, 3f, 1);
			Vector3 MagicByHitPosition = MagicByHitPosition1 + tr.position;
			GameObject smallWhiteMagicObject = 
				smallWhiteMagic.MagicByHitGameObject(MagicByHitPosition, myCamera.forward);
			MagicByHitID = 0;
		} else if (MagicNum_byHit == 1 && hurtBy1[0] == 1) {
			ShowMagicByHit(0);
			MagicByHitID = 1;
		}else if(MagicNum_byHit == 2 || hurtBy1[0] == 2){
			ShowMagicByHit(1);
			MagicByHitID = 1;
		}else if(MagicNum_byHit == 3 || hurtBy1[0] == 3){
			ShowMagicByHit(2);
			MagicByHitID = 1;
		}
	}

	
	//Update is called once per frame
	public void Update () {
		#region
		if (ifDisapper) {
			// Alpha drops by 2 per second, so a fully opaque body fades in about half a second
			// while everything below is skipped.
			if (mybody.renderer.material.color.a > 0) {
				color.a -= Time.deltaTime * 2;
				mybody.renderer.material.color = color;
				OnDisable();
				return;
			}
		}
		
		if (ifDisapper) {
			// Once alpha is below zero the enemy returns to its kind's pool and stays idle until
			// SetLevel.
			if (mybody.renderer.material.color.a < 0) {
				ifDisapper = false;
				shadow.active = false;
				ifDisapper2 = true;
				if(whichKindManNum == 0){
					man1GamePool.KillTorpedo(gameObject);
				}else if(whichKindManNum == 1){
					man2GamePool.KillTorpedo(gameObject);
				}else if(whichKindManNum == 2){
					man3GamePool.KillTorpedo(gameObject);
				}
				ifStartSeeker = true;
				return;
			}
		}
		
		if (ifDisapper2)
			return;
		#endregion
		
		// Every 3 seconds a living enemy that has moved less than 1.5 units since the last check
		// is sent a new spawn target, as is one back from the pool, whose repathing stopped when
		// it was put away; this check also restores full alpha and the shadow.
		if (nowHpOfEmpty <= 0) {
			myAnimation.Play ("fall");
		} else if (Time.time > notMoveTime) {
			//检查怪是否卡住不动
			color.a = 1;
			shadow.active = true;
			mybody.renderer.material.color = color;
			float targetDistance = Vector3.Distance (lastPosition, tr.position);
			if (targetDistance < 1.5f || ifStartSeeker) {
				if (ifStartSeeker) {
					seeker.OnEnable();
					ifStartSeeker = false;
				}
				ChangePosition ();
			} else {
				lastPosition = tr.position;
			}
			notMoveTime = Time.time + 3;
		}

		#region "移动控制"
		// Everything below, including the death sequence, runs only while a path and a waypoint
		// index inside it exist.
		if ((path == null || pathIndex >= path.Length || pathIndex < 0)) {
			return;
		}
		
		if (!controller.isGrounded) {
			// Downward speed grows by 15 units per second each second while airborne and resets on
			// the ground.
			moveDirection.y -= gravity * Time.deltaTime;
			controller.Move(moveDirection);
		} else {
			moveDirection.y = 0;
		}
		
		
		
		if (myAnimation.IsPlaying ("fall") && myAnimation ["fall"].normalizedTime < 1) {
			// On the first frame of the fall the coin drops for this level, with effect 1 unless
			// the last hit already showed a ShowMagicByHit effect.
			if (ifDropCoin) {
				if(MagicByHitID !=1){
					ShowMagicByHit(1);
				}
				AllControl.DropCoin(myLevel, tr.position);
				ifDropCoin = false;
			}
		}else if (myAnimation.IsPlaying ("fall") && myAnimation ["fall"].normalizedTime >= 1) {
			#region "消失"
			// When the fall ends the body switches to the transparent material, the fade starts
			// and the death is counted for this kind.
			ifDisapper = true;
			myMaterialchild.renderer.material = toumingMaterial;
			
			if(!ifDropCoin){
				if(whichKindManNum == 0){
					WelrorixEnemyControl.welrorixEnemyControl.PlusMan1Death();
				}else if(whichKindManNum == 1){
					WelrorixEnemyControl.welrorixEnemyControl.PlusMan2Death();
				}else if(whichKindManNum == 2){
					WelrorixEnemyControl.welrorixEnemyControl.PlusMan3Death();
				}
				ifDropCoin = true;
			}
			#endregion
		}else if (myAnimation.IsPlaying ("byHit") && myAnimation ["byHit"].normalizedTime < 1) {
			//受击后恢复行走动画
			ifRun = true;
			
			// During the first fifth of byHit the enemy is pushed 7 units per second backward if
			// the player is in front, forward otherwise.
			if (myAnimation ["byHit"].normalizedTime < 0.2f) {
				if (angle >= 0) {
					controller.Move (-tr.forward * Time.deltaTime * 7);
				} else if (angle < 0) {
					controller.Move (tr.forward * Time.deltaTime * 7);
				}
			}
			
		}else if(myAnimation.IsPlaying ("byHit") && myAnimation ["byHit"].normalizedTime >= 1){
			ifStarFront = true;
			if(styleNum == 0){
				myAnimation.Play("walk");
			}else{
				myAnimation.Play("run");
			}
		}else{
			ifStarFront = true;
			if (styleNum == 0) {//当怪处于跑状态时
				ifRun = false;
				Move ();
			} else if (styleNum == 1) {//当怪处于巡逻状态时
				Move ();
			} else if (styleNum == 2) {//仇恨值控制
				// Style 2 runs only when the player is within attackRange (15), in front, and the
				// linecast between them hits nothing.
				distance = Vector3.Distance (tr.position, player.transform.position);
				
				Vector3 forward = tr.TransformDirection (Vector3.forward);
				
				Vector3 toOther = player.transform.position - tr.position;
				
				angle = Vector3.Dot (forward, toOther);
				
				if (distance >= attackRange) { ;
					Move ();
					ifRun = false;
				} else if (distance < attackRange && angle > 0) {
					if (Physics.Linecast (tr.position, player.transform.position) == false) {
						ifRun = true;
					} else {
						ifRun = false;
					}
					Move ();
				} else if (distance < attackRange && angle <= 0) {
					Move ();
				}
			}
		}
		#endregion
	}

	#region　NPC随机移动
	private void ChangePosition(){
		// The target field is set first, so later Repath calls from the loop keep heading to this
		// same point.
		target = WelrorixEnemyControl.welrorixEnemyControl.GetPosition ();
		PathToTarget (target.position);
	}
	#endregion

	#region 怪物的移动
	//移动正常方式
	private void Move () {
		Vector3 dir = path[pathIndex];
		// Waypoints are flattened to the enemy's height so only horizontal distance counts.
		dir.y = tr.position.y;
		
		// Waypoints within pickNextWaypointDistance are skipped; past the last one,
		// ReachedEndOfPath runs only within 20% of that distance (0.2 for a distance of 1),
		// otherwise it keeps steering to the last waypoint.
		while ((dir-tr.position).sqrMagnitude < pickNextWaypointDistance*pickNextWaypointDistance) {
			pathIndex++;
			if (pathIndex >= path.Length) {
				if ((dir - tr.position).sqrMagnitude < (pickNextWaypointDistance * 0.2)*(pickNextWaypointDistance * 0.2)) {
					ReachedEndOfPath ();
					return;
				}
				pathIndex--;
				break;
			}
			dir = path[pathIndex];
			dir.y = tr.position.y;
		}
		
		Vector3 forward2 = dir - tr.position;
		
		tr.rotation = Quaternion.Slerp (tr.rotation, Quaternion.LookRotation (forward2), rotationSpeed * Time.deltaTime); // 不控制移动时候怪的方向 
		
		// Only yaw is kept so the body stays upright.
		tr.eulerAngles = new Vector3 (0, tr.eulerAngles.y, 0);
		
		Vector3 speedVector = tr.forward;
		
		speedVector *= speed;
		
		// Speed scales with alignment; forward2 is not normalized, so a waypoint 0.5 units
		// straight ahead gives half speed, and one behind gives zero while the enemy turns.
		speedVector *= Mathf.Clamp01(Vector3.Dot(forward2,tr.forward));
		
		if (!controller.isGrounded) {
			speedVector.y -= 20*Time.deltaTime;
		}
		
		controller.SimpleMove(speedVector);
		
		
		
		// The new speed, 4 running or 2.5 walking, takes effect on the next call.
		if (ifRun) {
			speed = 4;
			myAnimation.Play("run"); //不控制转向的时候怪的移动方式
		} else {
			speed = 2.5f;
			myAnimation.Play("walk");
		}
	}
	#endregion

	private void OnTriggerEnter(Collider other){
		// Only a player hit box on a living enemy counts; the angle recorded here sets the recoil
		// direction in Update.
		if (other.tag == "playerHitBox" && nowHpOfEmpty > 0) {
		myAnimation.Stop();
		myAnimation.Play("byHit");		
		Vector3 forward = tr.TransformDirection (Vector3.forward);
		Vector3 toOther = player.transform.position - tr.position;
		angle = Vector3.Dot (forward, toOther);
		manByHitSound.Play();
		HurtNum();
		}
	}

	#region 设置等级
	/// <summary>
	/// Prepares a pooled enemy for reuse: full opacity, shadow, full hit points for the level, the
	/// opaque material again and the level's style.
	/// </summary>
	public void SetLevel(int level){
		myLevel = level;
		color.a = 1;
		shadow.active = true;
		mybody.renderer.material.color = color;
		ifDisapper2 = false;
		empty1.setLevel(myLevel);
		empty1.fullBlood();
		// Refreshed here so Update and OnTriggerEnter treat the reused enemy as alive again.
		nowHpOfEmpty = empty1.getEmptyBloodNow ();
		myMaterialchild.renderer.material = feitoumingMaterial;
		// The style as Start picks it, so that a reused enemy takes its new level's; any other
		// level walks.
		if (myLevel == 2 || myLevel == 3) {
			styleNum = 1;
		}
		else if(myLevel == 4 || myLevel == 5){
			styleNum = 2;
		}
		else {
			styleNum = 0;
		}
	}
	#endregion
}
