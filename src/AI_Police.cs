/*
 * Drives a pooled police enemy. It follows Seeker paths toward a spawn-area position or the
 * player, chases and swings at the player when near, and reacts to player hit boxes with knockback
 * and damage numbers. On death it drops coins, fades and returns to the pool. Pathing loops:
 * Repath starts a search, then OnPathComplete stores the path and schedules WaitToRepath, which
 * repaths again. Update picks behaviour from the animation that is playing, so hurt, attack, idle
 * and death are clip states. A reused instance must go through SetLevel, which resets health,
 * materials and style.
 */
using UnityEngine;
using System.Collections;
using Pathfinding;

[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(Seeker))]
public class AI_Police : MonoBehaviour {
   
   	public AudioSource audio_byHurt;
	private Vector3 lastPosition;
	private bool ifByHit;
	/// <summary>
	/// Only ever cleared in this code; when true, RunAfter turns toward a player behind instead of
	/// following the path.
	/// </summary>
	private bool beHurt;
	
	protected Seeker seeker;
	protected Transform tr;
	/// <summary>
	/// Index of the waypoint being walked to; -1 (set by Stop) or a value past the end makes Update
	/// skip the movement and animation states.
	/// </summary>
	protected int pathIndex;
	protected Vector3[] path;
	
	/// <summary>
	/// Game time of the next stuck check; starting at 1 means the first check comes one second in.
	/// </summary>
	private float notMoveTime= 1f;
	private emptyManager empty1;
	
	private battle g_battle;
	
	/// <summary>
	/// Set by SetTexture: 0 wanders the path until first hit, 1 and 2 chase via RunAfter, and 2
	/// also makes Start target the player.
	/// </summary>
	private int styleNum = 1;
	
	protected  CharacterController controller;

	private GameObject player;
	public float repathRate = 0.1f;
	public float pickNextWaypointDistance = 1.0f;
    public float speed =3;
	public float rotationSpeed = 1;
	private Transform target;
	protected float lastPathSearch = -9999;
	private float angle;
	/// <summary>
	/// Replaced by SetTexture with 15 or 50 before it is used.
	/// </summary>
	private int attackRange = 20;
	private float distance = 20f;
	private bool ifStarFront =true;
	
	private GameObject myCameraObject;
	private Transform myCamera;
	private GamePool smallWhiteMagic;
	private GamePool Magic_ByHitGamePool;
	private GameObject Magic_ByHit;
	private SuperSprite MagicScript;
	private MagicByHitDisapper magicByHitDisapperScript;
	
	private int MagicNum_byHit;
	private int MagicByHitID;
	//swirl_vertigo
	public GameObject Magic_hit1;
	public GameObject Magic_hit2;
	//npc伤害数字显示
	private Vector3 myBloodNumPosition= new Vector3(0f, 3.5f, 1f);
	private int myLevel = 1;
	private GamePool npcBloodNum;
	private NpcBloodNum npcBloodNumScript;
	
	private GamePool NPCHitBoxGamePoolScript;
	private PlayerHitBox playerHitBoxScript;

	/// <summary>
	/// Allows one hit box per swing: cleared when the box spawns, set again in the idle, hurt and
	/// swing-end states.
	/// </summary>
	private bool ifbox = true;
	
	/// <summary>
	/// True until the fall clip first plays; it guards the single coin drop and then the single
	/// death count per life.
	/// </summary>
	private bool ifDropCoin = true;
	
	private bool ifStartSeeker = false;
	
	private Vector3 zeroPosition= new Vector3(0f, 0f, 0f);
	
	private GamePool policeGamePool;
	/// <summary>
	/// While true, Update fades the body and does nothing else; ifDisapper2 then keeps the pooled
	/// instance inert until SetLevel clears it.
	/// </summary>
	private bool ifDisapper = false;
	private bool ifDisapper2 = false;
	
	private Color color;
	public GameObject mybody;
	public GameObject shadow;
	
	private Color color1;
	private Color color2;
	
	public Texture2D texture1, texture2, texture3;
	private SkinnedMeshRenderer skinRender;
	
	
	private Vector3 moveDirection = new Vector3(0f, 0f, 0f);
	private int gravity = 15;
	private Vector3 moveSmall = new Vector3(0.1f, 0f, 0f);
	
	public Material toumingMaterial;
	public Material feitoumingMaterial;
	/// <summary>
	/// Starts at 1 so the enemy counts as alive until SetLevel or HurtNum reads real health from
	/// empty1.
	/// </summary>
	private int nowHpOfEmpty = 1;
	
	//动画
	private Animation myAnimation;
	
	void Awake(){
		myAnimation = animation;
		empty1 = new emptyManager();
		g_battle = battle.getBattle();
		// Its alpha is what the death fade lowers and what SetLevel and the stuck check restore to
		// 1.
		color = mybody.renderer.material.color;
			
	}
	public void Start () {
		
		color1 = Magic_hit1.renderer.material.color;
		color2 = Magic_hit2.renderer.material.color;
		smallWhiteMagic = AllControl.star_baotu_1GamePool;
		Magic_ByHitGamePool = AllControl.magic_ByHitGamePool;
		NPCHitBoxGamePoolScript = AllControl.NPChitBoxGamePool;
		policeGamePool = WelrorixEnemyControl.welrorixEnemyControl.GetPoliceGamePool();
		myCameraObject = AllControl.myCamera;
		myCamera = myCameraObject.GetComponent<Transform>();
		MagicNum_byHit = AllControl.MagicNum_byHitEnemy;
		npcBloodNum = AllControl.npcHurtBloodGamePool;
		
		myAnimation.wrapMode = WrapMode.Loop;
		// These three clips clamp on their last frame, so IsPlaying stays true with normalizedTime
		// at 1 or more, which is how Update tells they have finished; the other clips loop.
		myAnimation["frontByHit"].wrapMode = WrapMode.ClampForever;
		myAnimation["backByHit"].wrapMode = WrapMode.ClampForever;
		myAnimation["fall"].wrapMode = WrapMode.ClampForever;
		
		myAnimation["walk"].speed = 1.3f;
		myAnimation["run"].speed = 1f;
		myAnimation["frontByHit"].speed = 4f;
		myAnimation["backByHit"].speed = 4f;
		player = AllControl.player;
		
		seeker = GetComponent<Seeker>();
		controller = GetComponent<CharacterController>();
		
		tr = transform;
		
		// Runs before target is set below, so on the first Start the null-target branch of Repath
		// schedules a retry one repathRate later, by which time target exists.
		Repath ();
		
		//模型换图
		SetTexture();
		
		if (styleNum == 2){
			target = player.transform;
		}
		else{
			target =WelrorixEnemyControl.welrorixEnemyControl.GetPosition();
		}
		skinRender = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
		
		if (skinRender != null) {
 			skinRender.updateWhenOffscreen = false;
			if (skinRender.sharedMaterial.mainTexture != null) {}  		
		}

		return ;
	}
	
	public void OnPathComplete (Path p) {
		// The next repath is scheduled even when the search failed, so the loop keeps going while
		// the object is active.
		if (gameObject.active) {
			StartCoroutine (WaitToRepath ());
		}
		
		if (p.error) {
			return;
		}
		
		path = p.vectorPath;
		
		float minDist = float.PositiveInfinity;
		int minStep = 0;
		
		// Picks the waypoint after the segment closest to the enemy: if the nearest segment is
		// path[2] to path[3], pathIndex becomes 3, so the enemy does not walk back to the start.
		for (int i=0;i<path.Length-1;i++) {
			float dist = Mathfx.DistancePointSegmentStrict(path[i],path[i+1],tr.position);
			if (dist < minDist) {
				minStep = 0;
				minDist = dist;
				pathIndex = i+1;
			}
			else{
				if (minStep > 6) {
					break;
				}
			}
		}
	}
	
	public IEnumerator WaitToRepath () {
		// Waits out the rest of repathRate since the last search began; with repathRate 0.1 and a
		// search begun 0.03 s ago, it waits 0.07 s.
		float timeLeft = repathRate - (Time.time - lastPathSearch);
		
		yield return new WaitForSeconds (timeLeft);

		Repath ();
	}
	
	public void Stop () {
		pathIndex = -1;
	}
	
	public virtual void Repath () {
		lastPathSearch = Time.time;
		
		

		// Without a seeker or target it retries later instead of searching.
		if (seeker == null || target == null) {
			StartCoroutine (WaitToRepath());
			return;
		}
		
		
 		 seeker.StartPath (transform.position, target.position, OnPathComplete, -1);
	}
	
	/// <summary>
	/// Used for stuck recovery; unlike Repath it does not retry when the seeker is missing, but its
	/// result still resumes the repath loop through OnPathComplete.
	/// </summary>
	public void PathToTarget(Vector3 targetPoint) {
		lastPathSearch = Time.time;
			
		if (seeker == null) {
			return;
		}
		seeker.StartPath (transform.position, targetPoint, OnPathComplete, -1);
	}
	
	/// <summary>
	/// Move calls this when the last waypoint is within a fifth of pickNextWaypointDistance; it is
	/// empty here so subclasses can override it.
	/// </summary>
	public virtual void ReachedEndOfPath () {}
	
	/// <summary>
	/// Called by Unity on disable and also directly from Update while fading or chasing, and from
	/// OnTriggerEnter when hit.
	/// </summary>
	public void OnDisable () {
		seeker.OnDisable ();
	}	
	private void HurtNum(){
		
		// Element 0 is the hit kind, where 1 shows a plain number and anything else a
		// CRITICAL-prefixed one; element 1 is the amount shown.
		int[] hurtNum = g_battle.getHurtByPerson(empty1);
		//显示数字伤害
		GameObject npcBloodNumObject = npcBloodNum.MagicByHitGameObject(tr.position +myBloodNumPosition, myCamera.forward);
		npcBloodNumScript = npcBloodNumObject.GetComponent<NpcBloodNum>();
		if (hurtNum[0] == 1){
			npcBloodNumScript.SetMyNum(hurtNum[1] +"");
		}
		else{
			npcBloodNumScript.SetMyNum("CRITICAL"+hurtNum[1]);
		}			
		// Re-read after the hit so that, once health reaches zero, the next Update starts the fall
		// clip.
		nowHpOfEmpty =empty1.getEmptyBloodNow();
		//-->被击中效果
			if (MagicNum_byHit == 0 && hurtNum[0] == 1){				
			
				Vector3 positionPOint = new Vector3(0f,3f,1f);
				Vector3 positionPOint1 = tr.position+positionPOint;
				smallWhiteMagic.MagicByHitGameObject(positionPOint1, myCamera.forward);
				MagicByHitID = 0;
			}
			else if (MagicNum_byHit == 1 && hurtNum[0] == 1){
				ShowMagicByHit(0);
				MagicByHitID = 1;
					
				
			}
			else if (MagicNum_byHit == 2 || hurtNum[0] == 2){
				ShowMagicByHit(1);
				MagicByHitID = 1;
				
				}
		else if (MagicNum_byHit == 3 || hurtNum[0] == 3){
			ShowMagicByHit(2);
			MagicByHitID = 1;
			}
	}

	public void Update () {
		// Fades at 2 alpha per second, so a full fade from 1 takes half a second, and skips all
		// other logic meanwhile.
		if(ifDisapper ==true && color.a > 0){
				color.a -= Time.deltaTime * 2;
				mybody.renderer.material.color = color;
				
				OnDisable();
				return;
			}
		else if (ifDisapper ==true && color.a <= 0){
				shadow.active = false;
				ifDisapper2 = true;
				// Hands the object back to the pool; ifDisapper2 then keeps Update idle until
				// SetLevel reuses it.
				policeGamePool.KillTorpedo(gameObject);
				ifDisapper=false;
				return;
			}
		else if (ifDisapper2 ==true){
			return;
		}
		//小怪死亡
		if (nowHpOfEmpty <= 0){
			// Started once; the fall clip then clamps and the death branches below finish the
			// life.
			if (myAnimation.IsPlaying("fall") ==false){
				myAnimation.Play("fall");
			}		
		}else{

		tr.position += moveSmall;
		tr.position -= moveSmall;
			// This check runs about once a second, as each check sets notMoveTime a second on;
			// moving less than 1.5 units since the last check counts as stuck and picks a new
			// position to path to.
			if (Time.time > notMoveTime){

			
				// Each check also restores full opacity and the shadow.
				color.a = 1f;
				shadow.active = true;
				mybody.renderer.material.color = color;
			
				float lastPositionDistance =Vector3.Distance (lastPosition,tr.position );
					if (lastPositionDistance <1.5f || ifStartSeeker == true){					
						// SetLevel sets ifStartSeeker on reuse, so the seeker is re-enabled only
						// once, at the first check after respawn, which also counts as stuck: the
						// new path restarts the repathing that stopped when the pool put it away.
						if (ifStartSeeker == true){	
							
						seeker.OnEnable();
						
						ifStartSeeker =false;
						
						}
						ChangePosition();
					}
					else{
						lastPosition = tr.position;
					}
					notMoveTime = Time.time + 1;
				}		
		}

		
		// Without a usable path none of the animation states below run, death handling included.
		if (path == null || pathIndex >= path.Length || pathIndex < 0) {
			return;
		}
		// Vertical speed grows by gravity times frame time while airborne and is applied as a
		// displacement; it resets on the ground.
		if (controller.isGrounded !=true){
			moveDirection.y -= gravity * Time.deltaTime;
			controller.Move(moveDirection);
		}
		else{
			moveDirection.y = 0;
		}
		// First pass of the fall clip: shows the hit effect if the killing blow did not, and drops
		// coins once.
		if (myAnimation.IsPlaying("fall") && myAnimation["fall"].normalizedTime < 1){
			if (ifDropCoin){
				//如果没有播放这个效果，则直接显示
				if (MagicByHitID != 1){
				ShowMagicByHit(1);
				}
			AllControl.DropCoin(myLevel, tr.position);
			ifDropCoin = false;
			}
			
		}
		//播放刀光后 “fall”
		else if (myAnimation.IsPlaying("fall") && myAnimation["fall"].normalizedTime >=1){
			
			ifbox =true;
			// Once the fall clip has clamped, the body turns transparent and, once per life, the
			// fade starts and the death is counted; resetting ifDropCoin lets the next life drop
			// coins again.
			mybody.renderer.material = toumingMaterial;
			if (ifDropCoin == false){
				ifDisapper = true;
				WelrorixEnemyControl.welrorixEnemyControl.PlusPoliceDeath();
				ifDropCoin = true;
			}
			
		}
		/////受击开始
		else if (myAnimation.IsPlaying("frontByHit") && myAnimation["frontByHit"].normalizedTime < 1){
			// Hurt from the front: during the first fifth of the clip the enemy slides backwards
			// at 8 units per second.
			ifByHit =true;
			MagicRenderDisapper();
			ifbox =true;
			if (myAnimation["frontByHit"].normalizedTime <0.2f){
				controller.Move (-tr.forward *Time.deltaTime*8);
			}
		}
		else if (myAnimation.IsPlaying("frontByHit") && myAnimation["frontByHit"].normalizedTime >=1){			
			// The hurt clips clamp, so playing idle is what ends the hurt state.
			myAnimation.Play("idle");
		}
		else if (myAnimation.IsPlaying("backByHit") && myAnimation["backByHit"].normalizedTime < 1){
			ifByHit =true;
		
			MagicRenderDisapper();
			if (myAnimation["backByHit"].normalizedTime < 0.2){
					// A hit from behind pushes it forward, away from the player, at 3 units per
					// second.
					controller.Move (tr.forward *Time.deltaTime*3);
			}
		}
		else if (myAnimation.IsPlaying("backByHit") && myAnimation["backByHit"].normalizedTime >=1){
			myAnimation.Play("idle");
			ifbox =true;
		}		
		///受击结束
		//攻击
		else if (myAnimation.IsPlaying("hit") && myAnimation["hit"].normalizedTime < 1){

			ifStarFront =true;
			// Past 35% of the swing one hit box with ID 10 and this level spawns in front of the
			// body; ifbox stops a second one in the same swing.
			if (myAnimation["hit"].normalizedTime >0.35 && ifbox ==true){
				Vector3 np = new Vector3(0.1f,1.5f,0.0f);
				//hit box position
				Vector3 hitBoxPosition = tr.position+np;
			GameObject playerHitBox = NPCHitBoxGamePoolScript.SpawnGameObject(hitBoxPosition,tr.forward,1,new Vector3(1f,3f,1.5f),zeroPosition,myLevel);
			playerHitBoxScript= playerHitBox.GetComponent<PlayerHitBox>();
			playerHitBoxScript.SetID(10);
			playerHitBoxScript.SetLevel(myLevel);
				ifbox = false;
			}
			if (myAnimation["hit"].normalizedTime < 0.4 && myAnimation["hit"].normalizedTime >0.25){
				// The two weapon glow objects fade in between 25% and 40% of the swing and fade
				// out after that.
				color1.a += Time.deltaTime * 2;
				Magic_hit1.renderer.material.color = color1;
				color2.a += Time.deltaTime * 2;
				Magic_hit2.renderer.material.color = color2;
				}
			else if (myAnimation["hit"].normalizedTime >0.4){
				color1.a -= Time.deltaTime * 2;
				Magic_hit1.renderer.material.color = color1;
				color2.a -= Time.deltaTime * 2;
				Magic_hit2.renderer.material.color = color2;
				}
		}
		else if (myAnimation.IsPlaying("hit") && myAnimation["hit"].normalizedTime >= 1){
			ifbox = true;
			//swirl_vertigo
		MagicRenderDisapper();
			  myAnimation.Play("idle");
		}
		
		
		//idle
		else if (myAnimation.IsPlaying("idle") && myAnimation["idle"].normalizedTime <1){
				// Idle loops, so normalizedTime passes 1 after one clip length; until then the
				// enemy only turns toward the player, and afterwards control falls to the movement
				// branches. Higher levels speed idle up and shorten this pause.
				MagicRenderDisapper();
			ifbox =true;
			Vector3 p = player.transform.position;
			Quaternion q = Quaternion.LookRotation(p - tr.position, Vector3.up);
			tr.rotation = Quaternion.Slerp(tr.rotation, q, Time.deltaTime * 5f);
		}
		else if (styleNum == 0){
			if (ifByHit == false){
				Move();
			}else{
			OnDisable();
			RunAfter();}
			
		}
		else{
			OnDisable();
			RunAfter();
				}
	

	}
	
	private void ShowMagicByHit(int num){
				Vector3 positionPOint = new Vector3(0f,3f,1f);
				Vector3 positionPOint1 = tr.position+positionPOint;
				Magic_ByHit = Magic_ByHitGamePool.MagicByHitGameObject(positionPOint1, myCamera.forward);
				 magicByHitDisapperScript = Magic_ByHit.GetComponent<MagicByHitDisapper>();
				magicByHitDisapperScript.setMagicByHit();
				MagicScript = Magic_ByHit.GetComponent<SuperSprite>();
				MagicScript.DoAnim(num);
		}
	
	private void MagicRenderDisapper(){
		color1.a = 0;
		Magic_hit1.renderer.material.color = color1;
		color2.a = 0;
		Magic_hit2.renderer.material.color = color2;
		}
	
	private void RunAfter(){
		
		distance = Vector3.Distance(tr.position, player.transform.position);
		
		Vector3 directionOfEnemy = tr.TransformDirection(Vector3.forward);
		Vector3 disOfPlayerAndEnemy = player.transform.position - tr.position ;
		
		// A dot product, not an angle: positive when the player is in front, with its size also
		// scaled by distance.
		angle = Vector3.Dot(directionOfEnemy, disOfPlayerAndEnemy);
		
		ifStarFront =true;
		// With attackRange 15: a player 10 units ahead with a clear line is charged at 8 units per
		// second, one 2 units ahead starts the hit clip, and one 20 units away leaves the enemy on
		// its path.
		if (distance >= attackRange){
			
			Move();
			
			
			beHurt =false;
		}
		else if (distance <attackRange && distance >3f && angle > 0){
		
			// The charge needs a line unblocked under layer mask 13; otherwise the enemy keeps to
			// its path.
			if (!Physics.Linecast (tr.position, player.transform.position, 13)){

				tr.LookAt(player.transform.position);
				controller.Move(tr.forward * Time.deltaTime*8);
				
				if(myAnimation.isPlaying != true){
					myAnimation.Play("run");
				}else{
					myAnimation.CrossFade("run");
				}
				
				}
			else{
				Move();
				}
		} 
		else if (distance <attackRange && distance >3f && angle <= 0){
			
			if (beHurt){
				Vector3 p = player.transform.position;
			Quaternion q = Quaternion.LookRotation(p - tr.position, Vector3.up);
			tr.rotation = Quaternion.Slerp(tr.rotation, q, Time.deltaTime * 2.5f);
			}
			else{
				Move();
			}
		
		}
		else if (distance <=3f && angle >0){
			if (!myAnimation.IsPlaying("byHit")){
			myAnimation.Play("hit");
			
			}
		}
		else if (distance <=3f && angle <= 0){
			if (beHurt){
				Vector3 p = player.transform.position;
			Quaternion q = Quaternion.LookRotation(p - tr.position, Vector3.up);
			tr.rotation = Quaternion.Slerp(tr.rotation, q, Time.deltaTime * 2.5f);
			}
			else{
				Move();
			}
		}
	}
	
	/// <summary>
	/// Reached only after Update has confirmed that pathIndex is a valid index into path.
	/// </summary>
	private void Move(){
		
		Vector3 dir = path[pathIndex];
		dir.y = tr.position.y;
		
		// Skips waypoints within pickNextWaypointDistance on the flattened plane. Past the last
		// one, it stops if within a fifth of that distance (0.2 units at the default 1), or else
		// steps back to aim at the last waypoint.
		while ((dir-tr.position).sqrMagnitude < pickNextWaypointDistance*pickNextWaypointDistance) {
			pathIndex++;
			if (pathIndex >= path.Length) {
				if ((dir-tr.position).sqrMagnitude < pickNextWaypointDistance*0.2f*(pickNextWaypointDistance*0.2f))
				{
					ReachedEndOfPath();
					return;
				}
				else
				{
					pathIndex--;
				}
				break;
			}
			dir = path[pathIndex];
			dir.y = tr.position.y;
		}
  
		Vector3 dirSpeed = dir-tr.position;
		tr.rotation = Quaternion.Slerp (tr.rotation,Quaternion.LookRotation(dirSpeed),rotationSpeed*Time.deltaTime);
		// Keeps the enemy upright by discarding pitch and roll from the turn.
		tr.eulerAngles = new Vector3 (0,tr.eulerAngles.y,0);

		var forward = transform.forward;

		forward *= speed;
		// The factor is the unnormalized waypoint offset along forward, clamped to 0–1. Facing
		// away, the enemy turns in place; a last waypoint 0.5 units straight ahead gives 0.5, or
		// 1.5 units per second at speed 3.
		forward *= Mathf.Clamp01 (Vector3.Dot (dirSpeed, tr.forward));
		
		// SimpleMove takes a speed and applies gravity itself, unlike the displacement passed to
		// Move elsewhere.
		controller.SimpleMove (forward);
		if(myAnimation.isPlaying != true){
			myAnimation.Play("walk");
		}else{
			myAnimation.CrossFade("walk");
		}
	}
	
	void OnTriggerEnter(Collider other){
		
		// Hits are ignored once health is zero, so the fall cannot be interrupted.
		if(other.tag =="playerHitBox" && nowHpOfEmpty >0){
			OnDisable();
			Vector3 directionOfEnemy = tr.TransformDirection(Vector3.forward);
		Vector3 disOfPlayerAndEnemy = player.transform.position - tr.position ;
						
			// A negative dot means the player is behind, which picks the back-hurt clip.
			if (Vector3.Dot(directionOfEnemy, disOfPlayerAndEnemy) < 0){

				myAnimation.Stop();
				//backByHit
				myAnimation.Play("backByHit");
			}
			else{
				
				myAnimation.Stop();
				//frontByHit
				myAnimation.Play("frontByHit");
			}
			audio_byHurt.Play();
			// Damage is applied after the hurt clip starts; a killing blow lets the next Update
			// replace it with the fall clip.
			HurtNum();
			
		}
		
	}
	/// <summary>
	/// Prepares a pooled instance for a new life and must run before it is reused.
	/// </summary>
	public void SetLevel(int level){
		myLevel = level;
		color.a = 1f;
		mybody.renderer.material = feitoumingMaterial;
		// The fall clip holds its last frame until stopped, and would end the new life at once.
		myAnimation.Stop();
		
		//idle homing动画速度
		myAnimation["idle"].speed = 1f+(level-5)*0.05f;
		// Speeds change by 0.05 per level from level 5: level 5 gives idle 1.0 and hit 1.1, and
		// level 15 gives 1.5 and 1.6.
		myAnimation["hit"].speed = 1.1f+(level -5)*0.05f;

		shadow.active = true;
		mybody.renderer.material.color = color;
		ifDisapper2 = false;
		
		empty1.setLevel(myLevel);
		empty1.fullBlood();	
		nowHpOfEmpty = empty1.getEmptyBloodNow();	
		ifStartSeeker = true;	
		//换模型
		SetTexture();
	
	}
	
	public void SetTexture () {
	
			// Level picks texture and style: up to 10 is style 0, 11 to 15 is style 1, and above
			// that is style 2.
			if (myLevel <=10){
				styleNum = 0;
				mybody.renderer.material.mainTexture = texture1;
			}
			else if (myLevel <= 15){
				styleNum = 1;
				mybody.renderer.material.mainTexture = texture2;
			}
			else{
				styleNum = 2;
				mybody.renderer.material.mainTexture = texture3;
			}		
		// 无限赦免怪物
		if (AllControl.GetIfWuXianID() == 1){
			styleNum = 2;
			attackRange = 50;
		}
		else{
			attackRange = 15;
		}
	
				
		return;
	}
	
	//位置change
	private void ChangePosition(){
		// Also replaces target, so later Repath calls keep heading to the new position.
		target = WelrorixEnemyControl.welrorixEnemyControl.GetPosition();
		
		PathToTarget(target.position);
	}

}
