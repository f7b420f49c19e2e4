/*
 * Drives a pooled melee enemy that walks A* paths from its Seeker toward points handed out by
 * WelrorixEnemyControl, chases and strikes the player when close, reacts to player hit boxes with
 * knockback, damage numbers and effects, and on death drops coins, fades out and returns to its
 * pool. Update acts as a per-frame state machine keyed on which animation clip is playing. Repath,
 * OnPathComplete and WaitToRepath form a loop in which each finished search schedules the next
 * one. A reused instance needs SetLevel to restore health and material and to re-enable the
 * seeker.
 */
using UnityEngine;
using System.Collections;


[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(Seeker))]
public class AI_Black : MonoBehaviour {

	/// <summary>
	/// 被砸音乐
	/// </summary>
	public AudioSource audio_byHurt;
	
	
	/// <summary>
	/// Position sampled at the last stuck check, compared one second later in Update.
	/// </summary>
	Vector3 lastPosition;//上一位置

	
	
	/// <summary>
	/// Game time of the next stuck check; starting at 1 delays the first check until one second of
	/// play.
	/// </summary>
	float notMoveTime = 1;
	
	/// <summary>
	/// Stays 3 until SetLevel; it selects styleNum in SetTexture, the coin drop, the hit box level
	/// and the health set on empty1.
	/// </summary>
	int myLevel = 3;//人物等级
	
	/// <summary>
	/// 0, 1 or 2 from SetTexture; style 0 walks its path until first knocked back, the others chase
	/// the player through RunAfter.
	/// </summary>
	int styleNum;
	
	/// <summary>
	/// Set while a knockback clip plays; it moves a style 0 enemy from path walking to RunAfter.
	/// </summary>
	bool ifByHit;
	
	/// <summary>
	/// 0 or 1 picks which pool takes the object back and which death counter rises; other values do
	/// neither.
	/// </summary>
	public int gansterNum;
	
	protected Seeker seeker;
	
	/** Waypoints the agent will walk along */
	protected Vector3[] path;
	/** The index of the waypoint the agent is currently traveling towards */
	protected int pathIndex;
	
	/** Determines how often it will search for new paths */
	public float repathRate = 0.1F;
	/** Waypoint visiting radius, makes it easier to visit waypoints with imprecise movement */
	public float pickNextWaypointDistance = 1;
	
	/** The last time a path request was made.
	 *  Used to prevent heavy path requests 
	 */
	protected float lastPathSearch = -9999;
	
	/// <summary>
	/// Per-enemy stats: level and current blood, read back after each hit.
	/// </summary>
	emptyManager empty1;
	
	battle g_battle;
	
	protected CharacterController controller;
	
	GameObject player;
	Transform target;
	protected Transform tr;
	public float speed = 3;
	public float rotationSpeed = 1;
	float angle;
	
	/// <summary>
	/// Replaced by SetTexture with 15 or 50 before it is first read.
	/// </summary>
	private int attackRange = 20;
	private float distance = 20;
	
	/// <summary>
	/// Only y changes: it piles up gravity while airborne and is zeroed on the ground.
	/// </summary>
	private Vector3 moveDirection = new Vector3(0, 0, 0);
	private int gravity = 15;
	
	
	bool ifStarFront = true;
	
	
	//自己
	GameObject myCameraObject;
	/// <summary>
	/// Damage numbers and hit effects spawn facing this camera's forward.
	/// </summary>
	Transform myCamera;
	
	
	
	
	
	//打到自己的 的魔法
	GamePool smallWhiteMagic ;     //碰到场景的魔法
	GamePool Magic_ByHitGamePool ; // npc 碰到场景的魔法
	/// <summary>
	/// True while alive; cleared after coins drop at the start of the fall and set true again once
	/// the fade starts, so each death step runs one time.
	/// </summary>
	bool ifDropCoin = true;
	
	SuperSprite MagicScript;
	/// <summary>
	/// Copied from AllControl in Start; HurtNum uses it to pick the hit effect.
	/// </summary>
	int MagicNum_byHit = 1;
	
 	MagicByHitDisapper magicByHitDisapperScript;
	/// <summary>
	/// 0 after the star effect, 1 after a sprite effect; on death the sprite effect shows only when
	/// the last hit left a value other than 1.
	/// </summary>
	int MagicByHitID;
	
	//掉血数字
	GamePool npcBloodNum ; // npc 掉血
	NpcBloodNum npcBloodNumScript;//掉血图片
	Vector3 myBloodNumPosition = new Vector3(0F , 3.5F, 1);
	
	
	
	
	//武器
	public GameObject weaponOne;
	public GameObject weaponTwo;
	
	
	
	//档板
	
	public GameObject Magic_hit1;
	public GameObject Magic_hit2;
	
		
	GamePool black1GamePool;
	GamePool black2GamePool;
	
	
	
	/// <summary>
	/// 碰撞盒子 npc用的
	/// </summary>
	GamePool NPCHitBoxGamePoolScript; //npc 碰撞盒子pool 的脚本
	/// <summary>
	/// RunAfter reads it when the player is behind: true turns toward the player, false keeps
	/// following the path.
	/// </summary>
	bool beHurt = false;
	
	
	
	PlayerHitBox playerHitBoxScript; // npc碰撞盒子脚本
	
	
	Vector3 zeroPosition = new Vector3( 0 , 0, 0);
	
	/// <summary>
	/// Lets each attack swing spawn one hit box; cleared on spawn and set again by idle, knockback
	/// and the end of the hit clip.
	/// </summary>
	bool ifbox = true;
	
	
	
	/// <summary>
	/// Death fade in progress; Update handles it before anything else.
	/// </summary>
	bool ifDisapper = false;
	/// <summary>
	/// When true Update stops after the fade handling; SetLevel clears it.
	/// </summary>
	bool ifDisapper2 = false;
	
	/// <summary>
	/// Body colour whose alpha fades out on death and is put back to 1 by the stuck check and
	/// SetLevel.
	/// </summary>
	Color color;
	Color color1;//hit1
	Color color2;//hit2
	
	public GameObject mybody;
	
	public GameObject shadow;
	
	Animation myAniamtion;
	
	/// <summary>
	/// Set by SetLevel and used up by the next stuck check, which re-enables the seeker and
	/// repaths.
	/// </summary>
	bool ifStartSeeker = false;

	void Awake()
	{
		// Reading renderer.material hands back a per-renderer material instance, so the colour
		// changes below affect this enemy alone.
		myAniamtion = animation;
		empty1 = new emptyManager();
		
		g_battle = battle.getBattle();
		
		color1 = Magic_hit1.renderer.material.color;
		color2 = Magic_hit2.renderer.material.color;
		
		color = mybody.renderer.material.color;
	
	}
   
	/// <summary>
	/// Pools, camera and player come from shared static holders, so those must be set up before any
	/// enemy starts.
	/// </summary>
	public void Start () {
		
		black1GamePool = WelrorixEnemyControl.welrorixEnemyControl.GetBlackOneGamePool();
		black2GamePool = WelrorixEnemyControl.welrorixEnemyControl.GetBlackTwoGamePool();
		
		smallWhiteMagic = AllControl.star_baotu_1GamePool;
		Magic_ByHitGamePool = AllControl.magic_ByHitGamePool;
		
		NPCHitBoxGamePoolScript = AllControl.NPChitBoxGamePool;
		

		myCameraObject =  AllControl.myCamera;
	
		myCamera = myCameraObject.GetComponent<Transform>();
		
		
		MagicNum_byHit = AllControl.MagicNum_byHitEnemy;
		
		

		npcBloodNum = AllControl.npcHurtBloodGamePool;
	
	
		
		
		
		
		myAniamtion.wrapMode = WrapMode.Loop;
		// ClampForever keeps knockback and fall on their last frame while normalizedTime climbs
		// past 1, which Update tests to leave those states.
		myAniamtion["frontByHit"].wrapMode = WrapMode.ClampForever;
		myAniamtion["backByHit"].wrapMode = WrapMode.ClampForever;
		myAniamtion["fall"].wrapMode = WrapMode.ClampForever;
		

		myAniamtion["walk"].speed = 1.0f;
		myAniamtion["run"].speed = 1.0f;
		// Knockback clips play at four times speed.
		myAniamtion["frontByHit"].speed = 4.0f;
		myAniamtion["backByHit"].speed = 4.0f;
		
		player = AllControl.player;
		
		// styleNum is still 0 on the first Start because SetTexture runs afterwards, so the first
		// target comes from WelrorixEnemyControl.
		if(styleNum == 2)
		{
			target = player.transform;
		}
			else
			{
				target = WelrorixEnemyControl.welrorixEnemyControl.GetPosition();
			}
		
		// Seeker and controller are fetched before Repath, which otherwise just schedules a retry.
		seeker = GetComponent<Seeker> ();

		controller = GetComponent<CharacterController>();

		
		tr = transform;
		
		
		Repath ();
		
		
		SetTexture();
		
		
	}
	/** Tries to traverse the remaining path.
	 */
	public void OnPathComplete (Path p) {
		// The next search is scheduled before the error check, so a failed path still leads to
		// another attempt; coroutines start only on active objects.
		if (gameObject.active)
		{
			StartCoroutine (WaitToRepath ());}
		if (p.error) {
			return;
		}
		
		path = p.vectorPath;
		
		// Finds the path segment nearest the agent and aims at its end point; if path[2] to
		// path[3] is closest, pathIndex becomes 3. A one-point path leaves pathIndex as it was.
		float MinDist = float.PositiveInfinity;
		int skips = 0;
		
		for (int i=0;i<path.Length-1;i++) {
			float dist = Pathfinding.Mathfx.DistancePointSegmentStrict (path[i],path[i+1],tr.position);
			if (dist < MinDist) {
				skips = 0;
				MinDist = dist;
				pathIndex = i+1;
			} else if (skips > 6) {
				break;
			}
		}
	}
	
 	
	public System.Collections.IEnumerator WaitToRepath () {
		// Waits out the rest of repathRate since the last search: with 0.1 and a search 0.04 s ago
		// it waits 0.06 s.
		float timeLeft = repathRate - (Time.time - lastPathSearch);
		
		
		
		yield return new WaitForSeconds (timeLeft);
		
		
		Repath ();
	}
	
	/** Stops the current movement */
	public void Stop () {
		// A negative index makes Update return before any movement.
		pathIndex = -1;
	}
	
	/// <summary>
	/// Also called directly whenever the enemy is hit, dies or chases, to stop path requests while
	/// it moves on its own.
	/// </summary>
	public void OnDisable () {
		//Unregister from the path requester
		seeker.OnDisable ();
	}
	
	
	/** Tries to search for a path every #repathRate seconds
	 */

	public virtual void Repath () {
	
		// Stamped even on a retry, so the next WaitToRepath waits the full repathRate.
		lastPathSearch = Time.time;
		
		if (seeker == null || target == null) {
			StartCoroutine (WaitToRepath ());
			return;
		}
		
		//Start a new path
		seeker.StartPath (transform.position, target.position, OnPathComplete);
	}
	/** Tell the AI to start walking towards a specific point.
	 */
	public void PathToTarget (Vector3 targetPoint) {
	
		// Routes the result through OnPathComplete, so the repath loop carries on afterwards
		// toward target.
		lastPathSearch = Time.time;
		
		if (seeker == null) {
			return;
		}
		
		//Start a new path
		seeker.StartPath (transform.position, targetPoint, OnPathComplete);
	}
	
	
	/** Точка достигнута. */
	public virtual void ReachedEndOfPath () {
	}
	
	/// <summary>
	/// Spawns a pooled hit effect at a world offset of (0, 3, 1) from the enemy; num is handed to
	/// DoAnim to choose the animation.
	/// </summary>
	private void ShowMagicByHit(int num)
	{
		Vector3 magicHightPosition = new Vector3(0 , 3.0F, 1);
		Vector3 magicByHitPosition =tr.position+ magicHightPosition;
		GameObject magicByHitObject = Magic_ByHitGamePool.MagicByHitGameObject(magicByHitPosition , myCamera.forward);
		magicByHitDisapperScript = magicByHitObject.GetComponent<MagicByHitDisapper>();
		magicByHitDisapperScript.setMagicByHit();
		MagicScript = magicByHitObject.GetComponent<SuperSprite>();
  
		MagicScript.DoAnim(num);
	}
	
	
	// 显示掉血
	private void HurtNum()
  	{
		
		//计算 血量 和 魔法攻击效果
		int[] HP =  g_battle.getHurtByPerson(empty1);
		
		//计算掉血
		Debug.Log("9FUCK" +Time.time);
		GameObject npcBloodNumObject = npcBloodNum.MagicByHitGameObject( tr.position + myBloodNumPosition, myCamera.forward);
		npcBloodNumScript = npcBloodNumObject.GetComponent<NpcBloodNum>();
		
		
		// HP[0] gives the hit kind, 1 for normal and any other value labelled critical, and HP[1]
		// the amount shown.
		if(HP[0] == 1) // 正常的掉血
		{
			npcBloodNumScript.SetMyNum("" + HP[1]);
		} 
			else	// 暴击掉血
			{
				npcBloodNumScript.SetMyNum("CRITICAL"+ HP[1]);
			}
		
		// Update reads this to start the fall clip once it is zero or less.
		nowHpOfEmpty = empty1.getEmptyBloodNow();

		//魔法掉血 数字
		if(MagicNum_byHit == 0 && HP[0] == 1)
		{
			Vector3 magicHightPosition = new Vector3(0 , 3.0F, 1);
			Vector3 magicByHitPosition =tr.position+ magicHightPosition;
			smallWhiteMagic.MagicByHitGameObject(magicByHitPosition , myCamera.forward);
			MagicByHitID = 0;
		}
		else if(MagicNum_byHit == 1 && HP[0] == 1)
		{
			ShowMagicByHit(0);
			MagicByHitID = 1;
		}
			else if(MagicNum_byHit == 2 || HP[0] == 2) // 兴奋
			{
				ShowMagicByHit(1);
				MagicByHitID = 1;
			}

				else if(MagicNum_byHit == 3 || HP[0] == 3)// 无敌
				{
					ShowMagicByHit(2);
					MagicByHitID = 1;
				}
			
  	}
	
	public void Update () {
	
		tr.position += moveSmall;
		tr.position -= moveSmall;
		
		if(ifDisapper)
		{
			// Alpha drops 2 per second, so the fade lasts about half a second.
			if(mybody.renderer.material.color.a>0)
			{
				color.a -=  Time.deltaTime*2.0f;
				mybody.renderer.material.color = color;
				return;
			}
		}
		
		if(ifDisapper)
		{
			// Once alpha is below zero the shadow is hidden and the object goes back to the pool
			// chosen by gansterNum.
			if(mybody.renderer.material.color.a<0)
			{
				
				shadow.active = false;
				if(gansterNum == 0)
				{
				black1GamePool.KillTorpedo (gameObject);
				}
				else if(gansterNum == 1)
				{
					black2GamePool.KillTorpedo (gameObject);
				}
				ifDisapper = false;
				
				return;
			
			}
		}
		
		
		if(ifDisapper2)
		{
			return;
		}
		
		
		
		
		
		
		// Death takes precedence over the stuck check.
		if(nowHpOfEmpty <= 0)
		{
			myAniamtion.Play("fall");
		}
			else if(Time.time > notMoveTime)
			{
				// Each stuck check also restores full opacity and the shadow.
				color.a =  1.0f;
				shadow.active = true;
				
				mybody.renderer.material.color = color;
				
				float  nowRange = Vector3.Distance(lastPosition , tr.position);
				// If the enemy moved less than 1.5 units in the last second it counts as stuck and
				// repaths. The seeker is turned back on once after a SetLevel reuse, when it repaths
				// too: the repathing stopped when the pool put the enemy away.
				if(nowRange < 1.5f || ifStartSeeker)
				{
					if(ifStartSeeker)
				{
					seeker.OnEnable();
					ifStartSeeker = false;
				}
					
				 	ChangePosition();
				}
					else
					{
						lastPosition = tr.position;
					}
					
					// A second on from each check keeps the stuck test to once per second of game time.
					notMoveTime = Time.time+1;
			}
		
		
		
		//调用移动函数
		if(path == null)
			//We have no path to move after yet
			return;
		
		if (pathIndex >= path.Length) {
			return;
		}
		
		if (pathIndex < 0) {
			return;
		}
		
		
		// The accumulated y is passed to Move each airborne frame: at 60 fps it is -0.75 after
		// three frames.
		if (!controller.isGrounded) {
			moveDirection.y -= gravity * Time.deltaTime; 
			controller.Move(moveDirection);
		}
		else
		{
			moveDirection.y = 0;
		}
		
		// First part of the death: on the first fall frame coins drop for this level, the death
		// effect may show and path requests stop.
		if (myAniamtion.IsPlaying("fall") && myAniamtion["fall"].normalizedTime < 1)
		{
			if(ifDropCoin)
			{
			AllControl.DropCoin(myLevel ,tr.position);
				
				if(MagicByHitID != 1)
				{
					ShowMagicByHit (1);
					
				}
				
			OnDisable();
			ifDropCoin = false;
			}
			
			
		}
		else if (myAniamtion.IsPlaying("fall") && myAniamtion["fall"].normalizedTime >= 1)
		{
				if(!ifDropCoin)
			{
				mybody.renderer.material = toumingMaterial;
			
				ifDisapper = true;
				

				if(gansterNum == 0)
				{
					WelrorixEnemyControl.welrorixEnemyControl.PlusBlack1Death();
				}
					else if(gansterNum == 1)
				{
						WelrorixEnemyControl.welrorixEnemyControl.PlusBlack2Death();
				}
				ifDropCoin = true;
			
			}
		}
		else if (myAniamtion.IsPlaying("frontByHit") && myAniamtion["frontByHit"].normalizedTime < 1)
		{
			MagicRenderDisapper();
			
				ifByHit = true;
				ifbox = true;
			// During the first 20% of the clip the enemy is pushed at 8 units per second, backward
			// for a front hit and forward for a back hit.
			if(myAniamtion["frontByHit"].normalizedTime < 0.2f)
			{
				controller.Move(-tr.forward * Time.deltaTime *8);
			}
			
		}
		else if (myAniamtion.IsPlaying("frontByHit") && myAniamtion["frontByHit"].normalizedTime >= 1)
		{
			myAniamtion.Play("idle");
		}
	
		else if (myAniamtion.IsPlaying("backByHit") && myAniamtion["backByHit"].normalizedTime < 1)
		{
			MagicRenderDisapper();
			
				ifByHit = true;
				ifbox = true;
			if(myAniamtion["backByHit"].normalizedTime < 0.2f)
			{
				controller.Move(tr.forward * Time.deltaTime *8);
			}
		}
		else if (myAniamtion.IsPlaying("backByHit") && myAniamtion["backByHit"].normalizedTime >= 1)
		{
			myAniamtion.Play("idle");
		}
		else if (myAniamtion.IsPlaying("hit") && myAniamtion["hit"].normalizedTime < 1)
		{
			ifStarFront = true;
			
			
			//判断时间 然后产生碰撞盒子
			if( myAniamtion["hit"].normalizedTime > 0.4 && ifbox == true)
			{
				Vector3 boxPositionHeight = new Vector3(0.1F , 1.5F , 0);
				Vector3 myPosition = tr.position + boxPositionHeight;
				Vector3 myDirection = tr.forward;
				
				 
				Vector3 cubeScale = new Vector3(1.0f ,3.0f, 1.5f);
				

				GameObject playerHitBox = NPCHitBoxGamePoolScript.SpawnGameObject(myPosition , myDirection , 10,cubeScale , zeroPosition ,myLevel);
			
			 	playerHitBoxScript = playerHitBox.GetComponent<PlayerHitBox>();
				playerHitBoxScript.SetID(10);
				playerHitBoxScript.SetLevel(myLevel);
				
				ifbox = false;
				
			}
			
			
			// Between 50% and 70% of the swing the two Magic_hit objects fade in at 5 alpha per
			// second, then fade out after 70%.
			if(myAniamtion["hit"].normalizedTime < 0.7 && myAniamtion["hit"].normalizedTime > 0.5)
			{
				
				if(Magic_hit1.renderer.material.color.a < 1.0f)
				{
					color1.a += Time.deltaTime*5.0f;
					Magic_hit1.renderer.material.color = color1;
					color2.a += Time.deltaTime*5.0f;
					Magic_hit2.renderer.material.color = color2;
				}
			}
				else if(myAniamtion["hit"].normalizedTime > 0.7)
				{
				
			    	if(Magic_hit1.renderer.material.color.a>0.0f)
					{
						color1.a -= Time.deltaTime*5.0f;
						Magic_hit1.renderer.material.color = color1;
						color2.a -= Time.deltaTime*5.0f;
						Magic_hit2.renderer.material.color = color2;
					}
				}
			
			
		
		}
		else if (myAniamtion.IsPlaying("hit") && myAniamtion["hit"].normalizedTime >= 1)
		{
			MagicRenderDisapper();
				ifbox = true;
			myAniamtion.Play("idle");
		}
		else if (myAniamtion.IsPlaying("idle") && myAniamtion["idle"].normalizedTime < 1)
		{
			ifStarFront = true;
			ifbox = true;
			MagicRenderDisapper();
			
			// While idle the enemy turns toward the player instead of moving.
			Vector3 lookTemp = player.transform.position;
			Quaternion  rotation  = Quaternion.LookRotation(lookTemp - tr.position, Vector3.up);
			tr.rotation = Quaternion.Slerp (tr.rotation,rotation, Time.    deltaTime*5.0f);
		
			
		}
		else if(styleNum == 0)
		{	
			if(!ifByHit)
			{
				Move ();	
			}
				else
				{
				OnDisable ();
				RunAfter ();	
				}
		}
			else 
			{
				
				OnDisable ();
				RunAfter ();
			}

	}
	
	/// <summary>
	/// Hides both Magic_hit objects by zeroing their alpha.
	/// </summary>
	private void MagicRenderDisapper()
	{
		
		color1.a = 0.0f;
		Magic_hit1.renderer.material.color = color1;
		
		color2.a = 0.0f;
		Magic_hit2.renderer.material.color = color2;
	}
	
	private void RunAfter()
	{
		
		distance = Vector3.Distance(tr.position , player.transform.position);
		Vector3 fwd = tr.TransformDirection(Vector3.forward);
 		Vector3 dir = player.transform.position - tr.position ;
		// The dot product uses the unnormalized direction, so only its sign is used: positive
		// means the player is in front.
		angle = Vector3.Dot(fwd , dir);
		
		
			ifStarFront = true;
			// Out of range the enemy follows its path; the 3-unit ring separates chasing from
			// striking, and facing away it turns only when beHurt is set.
			if(distance >= attackRange)
			{
				Move();
				beHurt = false;
			}
			else if(distance < attackRange && distance > 3f && angle > 0)
			{
				// 13 is passed as Linecast's layer mask; a blocked line makes the enemy follow its
				// path, a clear one makes it run straight at the player at 8 units per second.
				if(Physics.Linecast (tr.position , player.transform.position , 13))  
				{
					Move();
				}
					else
					{
				    tr.LookAt (player.transform.position);
					controller.Move(tr.forward * Time.deltaTime *8.0f);
					myAniamtion.Play ("run");
					}
			}
			else if(distance < attackRange && distance > 3f && angle <= 0)
			{
				if(beHurt)
				{
					Vector3 lookTemp = player.transform.position;
			 		Quaternion  rotation    = Quaternion.LookRotation(lookTemp - tr.position, Vector3.up);
					tr.rotation = Quaternion.Slerp (tr.rotation,rotation, Time.deltaTime*1);
				}
					else
					{
						Move ();
					}
			}
			else if(distance <= 3f && angle > 0)
			{
				if(!myAniamtion.IsPlaying("byHit"))
				{
				myAniamtion.Play("hit");
				}
			}
			else if(distance <= 3f && angle <= 0)
			{
				if(beHurt)
				{
				Vector3 lookTemp = player.transform.position;
			 	Quaternion  rotation    = Quaternion.LookRotation(lookTemp - tr.position, Vector3.up);
				tr.rotation = Quaternion.Slerp (tr.rotation,rotation, Time.deltaTime*2.5f);
				}
					else
					{
						Move();
					}
			}
	}
	


	private void Move () {
		
		// Height is ignored by copying the agent's y onto each waypoint.
		Vector3 dir = path[pathIndex];
		dir.y = tr.position.y;
		
		// Skips waypoints inside pickNextWaypointDistance; at the last one it stops only within a
		// fifth of that radius (0.2 units for 1), otherwise it stays aimed there.
		while ((dir - tr.position).sqrMagnitude < pickNextWaypointDistance*pickNextWaypointDistance)
		{
				pathIndex++;
				if (pathIndex >= path.Length) {
					//End of path has been reached
					
					if ((dir - tr.position).sqrMagnitude < pickNextWaypointDistance*0.2f*pickNextWaypointDistance* 0.2f) {
						//End Of Path
						ReachedEndOfPath ();
						return;
					}
					
					pathIndex--;
					break;
				}
				
			dir = path[pathIndex];
			dir.y = tr.position.y;
		}
		
		
	//	Aim at dir
		Vector3 tempAim = dir - tr.position;
		tr.rotation = Quaternion.Slerp (tr.rotation,Quaternion.LookRotation(tempAim), rotationSpeed * Time.deltaTime);
		// Only yaw is kept so the body stays upright.
		tr.eulerAngles = new Vector3 (0, tr.eulerAngles.y, 0);
		
		Vector3 tempMove = transform.forward;
		tempMove *= speed;
		// Speed scales with how far ahead the waypoint lies along forward: 0.5 units ahead gives
		// half speed, 1 or more gives full, and behind gives zero so it turns in place.
		tempMove *= Mathf.Clamp01 ( Vector3.Dot (tempAim,(transform.forward)) );
		controller.SimpleMove (tempMove);
		
		
		if(myAniamtion.isPlaying)
		{
			myAniamtion.CrossFade("walk");
		}
		else
		{			
			myAniamtion.Play ("walk");	
		}
		
	}
	
	private void OnTriggerEnter(Collider other) {
		// Only player hit boxes count, and only while health is above zero.
		if(other.tag == "playerHitBox"&& nowHpOfEmpty > 0)
		{
			OnDisable();
			Vector3 fwd = tr.TransformDirection(Vector3.forward);
			Vector3 dir = player.transform.position - tr.position;
			
			// A negative dot means the player is behind, so the back knockback plays; Stop rewinds
			// the clamped clip so it starts over.
			if(Vector3.Dot(fwd , dir) < 0)
			{
				myAniamtion.Stop();
			
				myAniamtion.Play("backByHit");
			}
			else
			{
				myAniamtion.Stop();
			
				myAniamtion.Play("frontByHit");
			}
			
			
				 audio_byHurt.Play ();
			
			HurtNum();
		}
	}
	
	
	private Vector3 moveSmall = new Vector3 (0.1f , 0 , 0);

	
	/// <summary>
	/// Starts at 1 so a new enemy counts as alive before SetLevel fills its health.
	/// </summary>
	int nowHpOfEmpty = 1;
	
 	

	
	/// <summary>
	/// Prepares a pooled enemy for a new life: level, opacity, material, animation speeds, health,
	/// style and seeker restart.
	/// </summary>
	public void SetLevel(int level)
	{
		myLevel = level;
		
		color.a = 1.0f;
		shadow.active = true;
		
		mybody.renderer.material = feitoumingMaterial;
		mybody.renderer.material.color = color;
		ifDisapper2 = false;
		// The fall clip holds its last frame until stopped, and would end the new life at once.
		myAniamtion.Stop();

		// Speeds rise 5% per level past 5: level 5 gives idle 1.0 and hit 1.3, level 25 gives 2.0
		// and 2.3.
		myAniamtion["idle"].speed = 1.0F + (level - 5) * 0.05f ;
		
		myAniamtion["hit"].speed = 1.3F + (level - 5) * 0.05f ; // 1.5
		

		empty1.setLevel (myLevel);
		empty1.fullBlood ();
		nowHpOfEmpty = empty1.getEmptyBloodNow();
		
		 SetTexture();
		 ifStartSeeker = true;

	}
	
	public Texture2D texture1;
	public Texture2D texture2;
	public Texture2D texture3;
	
	//反向渲染
	
	public Material toumingMaterial;
	public Material feitoumingMaterial;
	
	
	public void SetTexture()
	{
		
			// Levels up to 20 give style 0, 21 to 25 style 1, higher ones style 2 with the second
			// weapon.
			if(myLevel <= 20)
		{
			styleNum = 0;
			weaponOne.active = true;
			weaponTwo.active = false;
			mybody.renderer.material.mainTexture = texture1;
		}
			else if(myLevel <= 25)
			{
				styleNum = 1;
				weaponOne.active = true;
				weaponTwo.active = false;
				mybody.renderer.material.mainTexture = texture2;
			}
			else
			{
					styleNum = 2;
				weaponOne.active = false;
				weaponTwo.active = true;
				mybody.renderer.material.mainTexture = texture3;
			}
			
		// When GetIfWuXianID returns 1 every enemy chases with range 50; otherwise range is 15.
		if(AllControl.GetIfWuXianID() == 1)
		{
			styleNum = 2;
			attackRange = 50;
		}
		else
		{
			attackRange = 15;
		}
	
	
	}

	private void ChangePosition()
	{
		// The new destination also becomes target, so later Repath calls keep heading there.
		target = WelrorixEnemyControl.welrorixEnemyControl.GetPosition();
 		PathToTarget(target.position);
	}
	


}
