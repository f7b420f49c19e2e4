/*
 * Drives one pooled enemy that follows seeker paths to target transforms given out by the level
 * controller, and picks a new target whenever it has barely moved in a second. Path searches
 * chain: each finished path schedules WaitToRepath, which calls Repath, whose result comes back to
 * OnPathComplete. This keeps paths refreshing about every repathRate seconds while the object is
 * active. Each frame Update runs the death fade first, then the stuck check, gravity, the fall
 * with its coin drop and death count, and the flinch slides. Last, it calls Move, which steers
 * toward path[pathIndex] at walk or run speed depending on styleNum and ifRun. Hero hit boxes
 * start flinches, damage numbers and hit effects through OnTriggerEnter and HurtNum.
 */
using UnityEngine;
using System.Collections;
using Pathfinding;

[RequireComponent (typeof(Seeker))]
[RequireComponent (typeof(CharacterController))]

public class WomanScript : MonoBehaviour {	
	/// <summary>
	/// The shortest gap, in seconds, between path searches that WaitToRepath allows.
	/// </summary>
	public float repathRate=0.3f;//重新寻路的时间
	protected Seeker seeker;
	protected Transform tr;
	/// <summary>
	/// Set far in the past so the first wait is already over.
	/// </summary>
	protected float lastPathSearch=-9999f;
	/// <summary>
	/// Used squared in Move. A waypoint counts as reached within sqrt(0.4) times this value, about
	/// 0.63 units at 1; the path end counts as reached within 0.2 times it.
	/// </summary>
	public float pickNextWaypointDistance=1;
	/// <summary>
	/// Move overwrites this on each call: 3.5 when running, 2.5 when walking.
	/// </summary>
	public float speed=2;//speed=1就是walk设置速度，speed=1.5就是run的速度
	public float rotationSpeed=1;
	/// <summary>
	/// Index of the waypoint being steered toward. Update skips all movement when it is -1 (set by
	/// Stop) or past the end of the path.
	/// </summary>
	protected int pathIndex;
	protected Vector3[] path;
	
	private emptyManager empty1;
	private battle g_battle;
	protected CharacterController controller;
	private GameObject player;
	private Transform target;
	
	//攻击角色使用
	private int attackRange=15;//攻击范围为15
	private int gravity = 15; 
	private Vector3 moveDirection = new Vector3(0, 0, 0);
	private float distance=20;//目标距离
	private float angle;
	
	private GameObject cameraObejct;
	private Transform myCamera;
	
	private GamePool smallWhiteMagic;//主机关发出的小白的施法
	private GamePool Magic_ByHitGamePool;//被打中时的动画gamepool
	private GameObject Magic_ByHit;
	private SuperSprite MagicScript;
	private MagicByHitDisapper magicByHitDisapperScript;
	private int MagicByHitID;//判断被打中的动画是否存在
	
	private GamePool npcBloodNum;//npc掉血效果的对象池
	private NpcBloodNum npcBloodNumScript;
	
	private GamePool womanGamePool;//女人的大对象池
	private bool ifDisapper=false;//当死亡后渐隐消失
	private bool ifDisapper2=false;//当死亡后渐隐消失
	private Color color;//自身的颜色
	public GameObject mybody;
	
	private bool ifStartSeeker=false;//在一定时间后才会开始顺着路圈终点！防止加载瞬间的错位！（之前的猪只没有加这个东西没法防止错位）
	
	private bool ifStarFront=true;//防止因为被击动画的关系导致眩晕时还有人面对英雄朝向的问题
	private bool ifDropCoin=true;//判断已经掉了钱币，一次值需要判断一次

	public GameObject shadow;
	private bool ifRun=false;//此处用于判断动画
	public Material toumingMaterial;//透明材料
	public Material feitoumingMaterial;//非透明材料
	private Transform myMaterialchild;//graphics当隐藏到第三步，还有红圈，因此需要把该物体去掉还原
	private Animation myAnimation;//动画系统
	/// <summary>
	/// Game time of the next stuck check. Update moves it one second ahead after each check.
	/// </summary>
	private float notMoveTime=1.0f;
	
	public int myBlood=3;//表明有多少血
	
	private int myLevel;//设置自身的level值
	/// <summary>
	/// 0 walks the path, 1 keeps whatever ifRun was last set to, and 2 runs when the hero is near,
	/// in front and in line of sight.
	/// </summary>
	private int styleNum=0;
	
	private int MagicNum_byHit=1;//1表示挂白字,2表示白雷,3表示橙光雷
	
	private Vector3 myBloodNumPosition=new Vector3(0,3.5f,-1);//掉血补充位置信息
	
	public AudioSource womanByHitSound;//女人的受击音效
	
	private int nowHpOfEmpty=1;
	private Vector3 lastPosition;//上一次的位置
	
	void Awake(){
		myAnimation=animation;//自身的动画系统
		// This child gets the transparent material on death and the opaque one back in SetLevel.
		myMaterialchild=transform.Find("Sphere02");
		
		empty1=new emptyManager();
		
		g_battle=battle.getBattle();
		
		color=mybody.renderer.material.color;//自身的颜色
		
		//各种动画设置
		myAnimation.wrapMode=WrapMode.Loop;
		myAnimation["backByHit"].wrapMode=WrapMode.Once;
		myAnimation["frontByHit"].wrapMode=WrapMode.Once;
		myAnimation["fall"].wrapMode=WrapMode.Once;
		
		myAnimation["walk"].speed=1.0f;
		myAnimation["run"].speed=1.0f;
		
		myAnimation["backByHit"].speed=1.4f;//被击动画速度
		myAnimation["frontByHit"].speed=1.4f;//被击动画速度
	}

	public void Start () {
		player=AllControl.player;//获取玩家信息
		
		MagicNum_byHit=AllControl.MagicNum_byHitEnemy;//设置被击中的效果
		
		// This is a transform, not a position, so each Repath reads target.position again.
		target = WelrorixEnemyControl.welrorixEnemyControl.GetPosition();
		seeker = GetComponent<Seeker>();
		controller = GetComponent<CharacterController>();
		
		cameraObejct=AllControl.myCamera;//主机关
		//把主机关得transform赋给myCamera
		myCamera=cameraObejct.GetComponent<Transform>();
		
		
		
		//小白魔法的对象池
		smallWhiteMagic=AllControl.star_baotu_1GamePool;
		//被击中的对象池
		Magic_ByHitGamePool=AllControl.magic_ByHitGamePool;
		
		//通过女人对象池大的给出的级别大小是25.假如大控制给的是27则取的不是women的控制对象池
		womanGamePool=WelrorixEnemyControl.welrorixEnemyControl.GetWomamGamePool();
		
		//掉血的对象池
		npcBloodNum=AllControl.npcHurtBloodGamePool;
		
		
		tr=transform;//获取自身的transform
		lastPosition=tr.position;//自动把最后一次检测的位置改成和自身在一样
		Repath();
		// Levels 1 to 5 map to styles 0, 1, 1, 2, 2. Any other level leaves styleNum as it was.
		if(myLevel==1){
			styleNum=0;
		}else if(myLevel==2||myLevel==3){
			styleNum=1;
		}else if(myLevel==4||myLevel==5){
			styleNum=2;
		}
		
	}
	//get set 方法
	public void SetLevel(int level){
		myLevel=level;
		color.a=1;
		shadow.active=true;
		mybody.renderer.material.color=color;
		ifDisapper2=false;
		empty1.setLevel(myLevel);//设置自身的等级
		
		// HP is read back after fullBlood, so the cached value is the refilled one.
		empty1.fullBlood();
		nowHpOfEmpty=empty1.getEmptyBloodNow();
		
		myMaterialchild.renderer.material=feitoumingMaterial;//设置材料球
		// The style as Start picks it, so that a reused foe takes its new level's; any other
		// level walks.
		if(myLevel==2||myLevel==3){
			styleNum=1;
		}else if(myLevel==4||myLevel==5){
			styleNum=2;
		}else{
			styleNum=0;
		}
	}
	
	public void OnPathComplete (Path p) {
		// The next search is scheduled before the error check, so a failed search still leads to
		// another try after the wait.
		if (gameObject.active) {
			StartCoroutine (WaitToRepath());
		}
		
		if (p.error) {
			return;
		}		
		
		path = p.vectorPath;//整整路径
		
		float mn = float.PositiveInfinity;//无穷大
		
		int mnI = 0;
		
		// Finds the path segment nearest the body and aims at that segment's end point, so
		// steering picks up where the body stands rather than at the first point. With fewer than
		// two points the loop never runs and pathIndex keeps its old value.
		for (int i = 0;i<path.Length-1;i++) {
			float dist = Pathfinding.Mathfx.DistancePointSegmentStrict (path[i],path[i+1],tr.position);//获取自身到线段path[i]path[i+1]的距离
						
			if (dist < mn) {
				mnI = 0;
				mn = dist;
				pathIndex = i+1;
			} else if (mnI > 6) {
				break;
			}
		}
	}
	
	public System.Collections.IEnumerator WaitToRepath () {
		// Waits only what is left of repathRate since the last search: with 0.3 and a search 0.1
		// seconds ago, it waits 0.2.
		float timeLeft = repathRate - (Time.time-lastPathSearch);
		yield return new WaitForSeconds (timeLeft);
		
		Repath();
	}
	
	public void Stop () {		
		// Update returns before moving while pathIndex is negative. OnPathComplete sets a new
		// index once a path of two or more points arrives.
		pathIndex = -1;
	}
	
	public void OnDisable () {
		// Update also calls this directly when the fall starts, to halt navigation. After reuse,
		// Update calls seeker.OnEnable again.
		seeker.OnDisable ();
	}
	
	public virtual void Repath () {
		lastPathSearch = Time.time;
		// With no seeker or no target it does not search; it retries after the wait.
		if (seeker == null || target == null) {
			StartCoroutine(WaitToRepath());
			return;
		}
		
		seeker.StartPath (transform.position, target.position, OnPathComplete);
	}
	
	public void PathToTarget(Vector3 targetPoint){
		lastPathSearch = Time.time;
		// Unlike Repath, a missing seeker here ends the call with no retry. The next finished path
		// restarts the loop.
		if (seeker == null) {
			return;
		}

		seeker.StartPath (transform.position, targetPoint, OnPathComplete);
	}
	
	
	/// <summary>
	/// Move calls this when the last waypoint is within 0.2 of pickNextWaypointDistance. It does
	/// nothing here.
	/// </summary>
	public virtual void ReachedEndOfPath () {}
	
	
	//显示被击中的状态
	void ShowMagicByHit(int num){
		Vector3 magicPosition=new Vector3(0,3,1);
		Vector3 manPosition=tr.position+magicPosition;
		//给魔法赋值
		Magic_ByHit=Magic_ByHitGamePool.MagicByHitGameObject(manPosition,myCamera.forward);
		// The effect's MagicByHitDisapper is set up before its frame animation is chosen.
		magicByHitDisapperScript=Magic_ByHit.GetComponent<MagicByHitDisapper>();
		magicByHitDisapperScript.setMagicByHit();//设置magicbyhit动画动场
		
		MagicScript=Magic_ByHit.GetComponent<SuperSprite>();
		MagicScript.DoAnim(num);//进行相应的动画
	}
	
	void HurtNum (){
		//使用比较笨的方式
		int[] numAndType=g_battle.getHurtByPerson(empty1);
	
		GameObject numBlood=npcBloodNum.MagicByHitGameObject(tr.position+myBloodNumPosition,myCamera.forward);
		npcBloodNumScript=numBlood.GetComponent<NpcBloodNum>();
		
		if(numAndType[0]==1){
			npcBloodNumScript.SetMyNum(numAndType[1].ToString());
		}
		else{
			npcBloodNumScript.SetMyNum("CRITICAL"+numAndType[1]);
		}
		
		nowHpOfEmpty=empty1.getEmptyBloodNow();
		
		
		
		// Branches are tried in order, so the setting and the hit type combine: setting 0 with a
		// type 2 hit falls to the third branch and shows effect 1. If nothing matches,
		// MagicByHitID keeps its old value, which the fall branch checks.
		if(MagicNum_byHit==0&&numAndType[0]==1){
			Vector3 bloodPosition=new Vector3(0,3,-1);
			Vector3 magicPosition=tr.position+bloodPosition;
			smallWhiteMagic.MagicByHitGameObject(magicPosition,myCamera.forward);
			MagicByHitID=0;
		}
		else if(MagicNum_byHit==1&&numAndType[0]==1){
			ShowMagicByHit(0);
			MagicByHitID=1;
		}
		else if(MagicNum_byHit==2||numAndType[0]==2){
			ShowMagicByHit(1);
			MagicByHitID=1;
		}
		else if(MagicNum_byHit==3||numAndType[0]==3){
			ShowMagicByHit(2);
			MagicByHitID=1;
		}
	}
	
	public void Update () {
		//处理渐隐消失的方式
		if(ifDisapper==true){
			if(mybody.renderer.material.color.a>0f){
				// Alpha drops by deltaTime/0.5, so a fade from 1 takes half a second. The early
				// return suspends everything else meanwhile.
				color.a-=Time.deltaTime/0.5f;
			    mybody.renderer.material.color=color;
				return;
			}
		}
		//怪物死亡后删除自己
		if(ifDisapper==true){
			if(mybody.renderer.material.color.a<=0f){
				// Marks the object so that, after reuse, the first stuck check turns the seeker
				// back on and forces a new target.
				ifStartSeeker=true;
				shadow.active=false;//关闭影子
				ifDisapper2=true;
				//妖魔死亡后删除该对象
				womanGamePool.KillTorpedo(gameObject);
				ifDisapper=false;
				return;
			}
		}
		//如果怪物死亡出现的效果已经出现，就不进入update
		if(ifDisapper2==true){
			return;
		}
		
		//判断死亡
		if(nowHpOfEmpty<=0){
			myAnimation.Play("fall");
		}else
		{
			// Runs once per second of game time. If the foe moved less than 1.5 units since the
			// last check, or is back from the pool, whose repathing stopped when it was put away,
			// it counts as stuck and gets a new target.
			if(Time.time>notMoveTime){
				// While alive, this restores alpha, colour and shadow once a second, which also
				// clears any leftover fade on a reused object.
				color.a=1;
				shadow.active=true;
				mybody.renderer.material.color=color;
				//获取目前和上一次位置的距离
				float distance=Vector3.Distance(lastPosition,tr.position);
				// When the move was under 1.5 units, lastPosition is not updated, so the next
				// check measures from the same spot.
				if(distance<1.5||ifStartSeeker==true){
						
					if(ifStartSeeker==true){
						seeker.OnEnable();
						ifStartSeeker=false;
					}
					
					ChangePosition();	
				}else{
					//当发生移动后，赋给最后的位置，那么下一秒的循环可以判断距离判断怪物是否在移动
					lastPosition=tr.position;
				}
				notMoveTime=Time.time+1;
			}
		}
		
		
		// The fall, coin drop and death count below come after these returns. They run only while
		// a path exists and pathIndex lies within it.
		if (path == null) {
			//在地面等待
			return;
		}		

		if (pathIndex >= path.Length) {
			//寻路结束
			return;
		}
		
		if (pathIndex < 0) {
			return;
		}
		
		// Each airborne frame adds -15*deltaTime to the stored vertical speed and moves by it, so
		// the drop speeds up. Landing sets it back to zero.
		if(!controller.isGrounded){
					moveDirection.y -= gravity * Time.deltaTime;
					controller.Move(moveDirection);
		}else{
			moveDirection.y=0;
		}
		
		
		
		if(myAnimation.IsPlaying("fall")==true&&myAnimation["fall"].normalizedTime<1){
			if(ifDropCoin==true){//调用掉钱的函数
				AllControl.DropCoin(myLevel,tr.position);//掉钱函数
				// The death effect is shown only if the last hit left no tracked effect.
				if(MagicByHitID!=1){//如果没有挂人物掉血字
					ShowMagicByHit(1);
				}
				
				OnDisable();//女人死了关掉怪物的导航
				ifDropCoin=false;
			}
		}else if(myAnimation.IsPlaying("fall")&&myAnimation["fall"].normalizedTime>=1){//处理死亡后的事件
			ifDisapper=true;
			myMaterialchild.renderer.material=toumingMaterial;//设置材料球
			//进行死亡后处理
			if(ifDropCoin==false){//关闭被击动画
				WelrorixEnemyControl.welrorixEnemyControl.PlusWomanDeath();//统计女人的死亡数目
				// A saved counter of these deaths goes up by one per death and never past 300.
				int womanDeath=PlayerPrefs.GetInt("PocketFighter16");
				if(womanDeath<300){
					PlayerPrefs.SetInt("PocketFighter16",1+womanDeath);
				}
				ifDropCoin=true;//防止反复掉钱
			}
		}
		else if(myAnimation.IsPlaying("frontByHit")==true&&myAnimation["frontByHit"].normalizedTime<1){//进入眩晕判断
			ifRun=true;//处于被击状态跑起来的动画
			if(myAnimation["frontByHit"].normalizedTime<0.2f){
				// The front flinch slides back at 8 units per second in its first 20%; the back
				// flinch below slides forward at only 3.
				controller.Move(-tr.forward*Time.deltaTime*8);
			}
		}
		else if(myAnimation.IsPlaying("frontByHit")==true&&myAnimation["frontByHit"].normalizedTime>=1){
			if(styleNum==0){
				myAnimation.Play("walk");
			}else{
				myAnimation.Play("run");
			}
			ifStarFront=true;//眩晕结束准备转向
		}
		
		
			//处理被击后动画
		else if(myAnimation.IsPlaying("backByHit")==true&&myAnimation["backByHit"].normalizedTime<1){
			ifRun=true;//处于被击状态跑起来的动画
			if(myAnimation["backByHit"].normalizedTime<0.2){
				controller.Move(tr.forward*Time.deltaTime*3);
			}
		}
		else if(myAnimation.IsPlaying("backByHit")==true&&myAnimation["backByHit"].normalizedTime>=1){
			if(styleNum==0){
				myAnimation.Play("walk");
			}else{
				myAnimation.Play("run");
			}
			ifStarFront=true;//眩晕结束准备转向
		}else{
			ifStarFront=true;//动画结束后才能转身
			if(styleNum==0){//进入女人 类型1
				ifRun=false;
				Move();
			}
			//进入类型2==攻击英雄-1
			if(styleNum==1){
				Move();
			}
			//进入类型3==女人主动追杀英雄-2
			if(styleNum==2){//不停地改变路途，但是有个范围
				distance=Vector3.Distance(tr.position,player.transform.position);
				Vector3 forward=tr.TransformDirection(Vector3.forward);
				Vector3 toOther=player.transform.position-tr.position;
				angle=Vector3.Dot(forward,toOther);
				// Beyond 15 units the enemy walks. Within range with the hero in front, it runs
				// unless Physics.Linecast hits any collider between them. Within range with the
				// hero behind, ifRun keeps its last value.
				if(distance>=attackRange){
					Move();//移动
					ifRun=false;
				}else if(distance<attackRange&&angle>0){
					ifRun=true;//打击的时候是移动状态
					//线性阻挡，无法进入攻击
					if(Physics.Linecast(tr.position,player.transform.position)){
						ifRun=false;
					}
					Move();//移动
				}else if(distance<attackRange&&angle<=0){
					Move();//移动
				}
			}
		}
	}
	
	private void ChangePosition(){
		target = WelrorixEnemyControl.welrorixEnemyControl.GetPosition();
		PathToTarget(target.position);
		
	}
	
	private void Move(){//注意此时面对的是pathindex处的position，也就是说执行一次update前是面对pathindex-1处的路点
		// path and pathIndex must be valid here; Update checks both before any branch that calls
		// Move.
		Vector3 waypoint = path[pathIndex];
		waypoint.y=tr.position.y;//防止y值的漂移
		// A squared distance below 0.4*d*d moves on to the next point. At d=1 that means a point
		// within about 0.63 units is skipped.
		while(Vector3.SqrMagnitude (waypoint - tr.position) < pickNextWaypointDistance*0.4*pickNextWaypointDistance) {
			//更新pathIndex
			pathIndex++;
			
			if (pathIndex >= path.Length) {
				// At the last point, being within 0.2*d counts as arrival. Otherwise pathIndex
				// steps back to the last point and steering goes on.
				if (Vector3.SqrMagnitude (waypoint - tr.position) < pickNextWaypointDistance*0.2*pickNextWaypointDistance*0.2) {
					ReachedEndOfPath ();
					return;
				} else {
					pathIndex--;
					break;
				};
			} 
			//更新pathIndex指向的路径
			waypoint = path[pathIndex];
			waypoint.y=tr.position.y;
		}
		Vector3 dir = waypoint - tr.position;
		
		Quaternion quat=Quaternion.LookRotation(dir);
		
		tr.rotation=Quaternion.Slerp(tr.rotation,quat,rotationSpeed*Time.deltaTime);
		
		// Only yaw is kept, so the body stays upright whatever the waypoint's height.
		tr.eulerAngles = new Vector3 (0,tr.eulerAngles.y,0);
		
		Vector3 moveVector = transform.forward * speed;
		// dir is not normalised. A waypoint 1 unit or more straight ahead gives full speed, one
		// 0.5 units ahead gives half, and one beside or behind gives none, so the body turns on
		// the spot.
		moveVector *= Mathf.Clamp01 (Vector3.Dot (dir,tr.forward));
		//转动方向更新
		if(!controller.isGrounded){
			moveVector.y -= 20f*Time.deltaTime;
		}
		
		// SimpleMove takes a speed in units per second and applies gravity itself.
		controller.SimpleMove(moveVector);
		
		// The speed set here takes effect on the next call, since the move above already used the
		// old value.
		if(ifRun){
			speed=3.5f;
			if(myAnimation.isPlaying==true){
				myAnimation.CrossFade("run");
			}
			else{
				myAnimation.Play("run");
			}
		}
		else{
			speed=2.5f;
			if(myAnimation.isPlaying==true){
				myAnimation.CrossFade("walk");
			}
			else{
				myAnimation.Play("walk");
			}
		}
	}
	
	//被子弹击中判断效果
	void OnTriggerEnter(Collider other){
		if(other.tag=="playerHitBox"&&nowHpOfEmpty>0){
			ifStarFront=true;//怪物受击打方向随着击打方向朝向
			//当前的朝向和英雄的向量夹角
			Vector3 forward=tr.TransformDirection(Vector3.forward);
			Vector3 toOther=player.transform.position-tr.position;
			// A negative dot means the hero is behind, so the back flinch plays; otherwise the
			// front one does. Stop first makes a flinch already playing start over.
			if(Vector3.Dot(forward,toOther)<0){
				myAnimation.Stop();
				myAnimation.Play("backByHit");
			}
			else{
				myAnimation.Stop();
				myAnimation.Play("frontByHit");
			}
			//播放女人受击音效
			womanByHitSound.Play();
			
			HurtNum();//数字的效果
		}
		
	}
}
