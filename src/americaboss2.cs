/*
 * Drives a pooled melee boss with three attacks. Update runs the death fade, gravity and then
 * AnimationControl, which chooses behaviour from the playing clip and its normalizedTime.
 * OnTriggerEnter turns a playerHitBox contact into a hit reaction and calls HurtNum, which applies
 * damage through the shared battle object and shows the number and an effect; hits during hit2 or
 * hit3 are dropped entirely. After the fall the boss fades out, returns itself to its pool and
 * stays idle until SetLevel refills HP and restores its look, and SetLevel is also the only place
 * its HP caches are set.
 */
using UnityEngine;

public class AmericaBoss2 : MonoBehaviour {

	/// <summary>
	/// Holds this boss's level and HP. HurtNum hands it to g_battle.getHurtByPerson and then
	/// rereads its HP into nowHpOfEmpty.
	/// </summary>
	private emptyManager empty1;
	private battle g_battle;

	private CharacterController controller;
	
	// 移动方向标识
	private Vector3 moveDirection=new Vector3(0,0,0);
	
	// 重力
	private int gravity=15;

	// 播放声音
	public AudioSource audio_byHurt;
	public AudioSource auido_hit;

	// 取得人物对象
	private GameObject player;

	private Transform myTransform;

	//相机对象
	private GameObject myCameraObject;
	private Transform myCamera;

	//寻找小白魔法
	private GamePool smallWhiteMagic;


	// 小怪死后的魔法
	private GamePool Magic_ByHitGamePool;
	private GameObject Magic_ByHit;
	private SuperSprite MagicScript;
	/// <summary>
	/// 1 while Magic_ByHit is an effect still owed back to Magic_ByHitGamePool, 0 otherwise.
	/// Callers of ShowMagicByHit set it to 1 right after.
	/// </summary>
	private int MagicByHitID;

	// 被攻击后的特效类型
	private int MagicNum_byHit=1;
	
	// 扣血数字
	private GamePool npcBloodNum;
	private NpcBloodNum npcBloodNumScript;
	
	
	//需要飘的血量
	private Vector3 myBloodNumPosition=new Vector3(0,3.5f,1);
	
	// 玩家攻击碰撞池脚本
	private GamePool NPCHitBoxGamePoolScript;
	private PlayerHitBox playerHitBoxScript;
	
	// 播放num动画
	private bool ifStarFront=true;
	
	// 设定是否掉落金币
	private bool ifDropCoin=true;
	
	// 设置升级最大血量
	private float beginBlood;
	
	//等级
	public int myLevel=30;
	
	/// <summary>
	/// Set when the fall clip ends. While true, Update only fades the body.
	/// </summary>
	private bool ifDisapper;
	
	/// <summary>
	/// Set once the boss is back in its pool. Update returns at once until SetLevel clears it.
	/// </summary>
	private bool ifDisapper2;
	
	/// <summary>
	/// Working copy of the body colour. The fade lowers its alpha, and SetLevel sets alpha back to
	/// 1 with the RGB read in Awake.
	/// </summary>
	private Color color;

	public GameObject mybody;
	public GameObject shadow;

	/// <summary>
	/// The pool this boss is returned to when its fade ends. Start chooses it by scene.
	/// </summary>
	private GamePool amercaBoss2GamePool;
	
	/// <summary>
	/// Starts at 0 and is only filled by SetLevel and HurtNum. Until SetLevel runs, Update sees
	/// zero HP and plays fall.
	/// </summary>
	private int nowHpOfEmpty;

	/// <summary>
	/// The same scene test picks the death counter in AnimationControl, so the pool and the counter
	/// come from one manager.
	/// </summary>
	private int sceneID;

	//透明材料
	public Material toumingMaterial;
	public Material feitoumingMaterial;

	/// <summary>
	/// Passed as the scale argument of both hit3 hitboxes.
	/// </summary>
	private Vector3 zeroPosition=new Vector3(0,0,0);

	/// <summary>
	/// Lets an attack spawn its first hitbox once. It is cleared on spawn and set again by the hit,
	/// death, end-of-attack and walk branches.
	/// </summary>
	private bool ifbox=true;
	/// <summary>
	/// Guards hit3's second hitbox the same way, so one hit3 swing yields two hitboxes in total.
	/// </summary>
	private bool ifbox2=true;
	
	void Awake()
	{
		// empty1 is made here so SetLevel can reset it whether or not Start has run.
		empty1=new emptyManager(); 
		g_battle=battle.getBattle();	
		sceneID=Application.loadedLevel;
		color =mybody.renderer.material.color;
	}
	
	// Use this for initialization
	void Start () {

		myTransform=transform;
		
		// 获取人物对象
		controller=GetComponent<CharacterController>();
		
		// 动画状态设置为动画匹配模式
		animation.wrapMode=WrapMode.Loop;
		// Hit reactions and fall play once. Walk, idle and the three attacks loop, so their
		// normalizedTime>=1 branches are what return the boss to idle.
		animation["frontByHit"].wrapMode=WrapMode.Once;
		animation["backByHit"].wrapMode=WrapMode.Once;
		animation["fall"].wrapMode=WrapMode.Once;
		animation["fall"].speed=0.6f;
		animation["walk"].speed=0.6f;
		animation["hit1"].speed=1.5f;
		animation["hit2"].speed=1.2f;
		animation["hit3"].speed=1.2f;
		player=AllControl.player;
		
		// Scenes 0 to 11 get their pool from WelrorixEnemyControl.
		if(sceneID<=11)
		{amercaBoss2GamePool=WelrorixEnemyControl.welrorixEnemyControl.GetBoss2GamePool();}
		else
		{amercaBoss2GamePool=ChinaEnemyControl.chinaEnemyControlScript.GetAmericaBoss2GamePool();}
		
		
		// 获取池控制器
		smallWhiteMagic=AllControl.star_baotu_1GamePool;
		Magic_ByHitGamePool=AllControl.magic_ByHitGamePool;
		NPCHitBoxGamePoolScript=AllControl.NPChitBoxGamePool;
		
		
		// 设置被攻击后的特效
		MagicNum_byHit=AllControl.MagicNum_byHitEnemy;
		
		// 得到池飘的blood
		npcBloodNum=AllControl.npcHurtBloodGamePool;
		
		// 得到相机对象
		myCameraObject=AllControl.myCamera;
		myCamera=myCameraObject.GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void Update () {
		
		// 消失
		if(ifDisapper)
		{
			if(mybody.renderer.material.color.a>0)
			{
				// Alpha drops by 2 per second, about half a second from 1 to zero. Returning here
				// keeps gravity and AnimationControl from running mid-fade.
				color.a-=Time.deltaTime*2;
				mybody.renderer.material.color=color;
				return;
			}
		}
		//被恢复死亡状态
		if(ifDisapper)
		{
			if(mybody.renderer.material.color.a<0)
			{
				// Only a negative alpha ends the fade: the shadow is hidden, the object goes back
				// to its pool, and ifDisapper2 parks it.
				ifDisapper=false;
				shadow.active=false;
				amercaBoss2GamePool.KillTorpedo(gameObject);
				ifDisapper2=true;
				return;
			}
		}
		
		if(ifDisapper2)
		{
			return;
		}
		
		
		// 死亡掉血
		if(nowHpOfEmpty<=0)
		{
			// Called every frame while HP is zero or less. The fall branches of AnimationControl
			// take it from there.
			GetComponent<Animation>().Play("fall");
		}
		
		// Only the fall is moved here; the walk below moves the boss toward the player.
		if(!controller.isGrounded)
		{
			// The downward speed grows by 15 per second while airborne. The walk branch replaces
			// the whole moveDirection, which discards it.
			moveDirection.y-=gravity*Time.deltaTime;
			controller.Move(Vector3.up*moveDirection.y*Time.deltaTime);
		}
		
		AnimationControl();
	}

	// 删除被击攻击特效
	void DeleteMagicHit()
	{
		// Only a held effect from Magic_ByHitGamePool (ID 1) is killed, once. The small white
		// magic is left alone.
		if(MagicByHitID==1 && Magic_ByHit.active==true)
		{Magic_ByHitGamePool.KillTorpedo(Magic_ByHit);MagicByHitID=0;}
	}
	
	// 漂血显示
	void HurtNum()
	{
		// blood[0] is the hit kind and blood[1] the amount. A value of 1 is a plain hit, and
		// anything else shows as critical, so {2, 340} shows CRITICAL340.
		int[] blood=g_battle.getHurtByPerson(empty1);
		// The number spawns 3.5 up and 1 along world z from the boss, facing along the camera's
		// forward.
		GameObject bloodGameObject=npcBloodNum.MagicByHitGameObject(myTransform.position+myBloodNumPosition,myCamera.forward);
		npcBloodNumScript=bloodGameObject.GetComponent<NpcBloodNum>();
		
		// 判断是否暴击
		if(blood[0]==1)
		{npcBloodNumScript.SetMyNum(blood[1].ToString());}
		else
		{npcBloodNumScript.SetMyNum("CRITICAL"+blood[1]);}
		// Refreshing the cache here is what lets a killing hit reach the nowHpOfEmpty<=0 check in
		// Update.
		nowHpOfEmpty=empty1.getEmptyBloodNow();
		
		// The effect of the hit before goes back to its pool first.
		DeleteMagicHit();
		// With setting 1, a plain hit shows variant 0 and a blood[0] of 2 shows variant 1. With
		// setting 0, a plain hit uses the untracked small white magic, so MagicByHitID is 0. A
		// blood[0] outside 1 to 3 under setting 0 or 1 shows no effect.
		if(MagicNum_byHit==0 && blood[0]==1)
		{
			Vector3 bornByHitSmallPostion=new Vector3(0,3,1);
			Vector3 bornByHitSmallMagicPosition=myTransform.position+bornByHitSmallPostion;
			smallWhiteMagic.MagicByHitGameObject(bornByHitSmallMagicPosition,myCamera.forward);
			MagicByHitID=0;
		}
		else if(MagicNum_byHit==1 && blood[0]==1)
		{ShowMagicByHit(0);MagicByHitID=1;}
		else if(MagicNum_byHit==2 || blood[0]==2)
		{ShowMagicByHit(1);MagicByHitID=1;}
		else if(MagicNum_byHit==3 || blood[0]==3)
		{ShowMagicByHit(2);MagicByHitID=1;}
		
	}
	
	// 指定生成魔法球
	void ShowMagicByHit(int num)
	{
		// 实例化死亡攻击魔法
		Vector3 bornByHitPostion=new Vector3(0,3,1);
		// The effect appears 3 up and 1 along world z from the boss. DoAnim(num) selects variant
		// 0, 1 or 2.
		Vector3 bornByHitMagicPosition=myTransform.position+bornByHitPostion;
		Magic_ByHit=Magic_ByHitGamePool.MagicByHitGameObject(bornByHitMagicPosition,myCamera.forward);
		MagicScript=Magic_ByHit.GetComponent<SuperSprite>();
		MagicScript.DoAnim(num);
	}
	
	
	// 攻击状态控制
	void AnimationControl()
	{
		// 死亡
		if(animation.IsPlaying("fall") && animation["fall"].normalizedTime<1)
		{
			// 掉落金币
			if(ifDropCoin)
			{
				// ifDropCoin makes this run once per death: the previous effect goes back, coins
				// for myLevel drop, and a variant 1 effect shows. Here the transparent material
				// goes on at the start of the fall, not at its end.
				DeleteMagicHit();
				AllControl.DropCoin(myLevel,myTransform.position);
				
				// 创造魔法球
				ShowMagicByHit(1);
				MagicByHitID=1;
				ifDropCoin=false;
				//更换材料
				mybody.renderer.material=toumingMaterial;

			}
			
		}
		else if(animation.IsPlaying("fall") && animation["fall"].normalizedTime>=1)
		{
			if(!ifDropCoin)
			{
				// Reached only after the coin block, since ifDropCoin is false only then.
				DeleteMagicHit();

				// 通知小怪管理器自己死亡
				if(sceneID<=11)
				{
					// Scenes up to 11 count the death on WelrorixEnemyControl, matching where
					// Start took the pool from.
					WelrorixEnemyControl.welrorixEnemyControl.PlusBoss2Death();
				}
				else
				{
					ChinaEnemyControl.chinaEnemyControlScript.PlusAmerica2Boss1Death();
				}
				
				// 消失
				ifDisapper=true;
				
				// 攻击碰撞判定盒开启
				ifbox=true;
				// Reset so the next death of this pooled object drops coins again.
				ifDropCoin=true;
			}
		}
		// 被攻击的状态
		else if(animation.IsPlaying("frontByHit") && animation["frontByHit"].normalizedTime<1)
		{
			// 攻击碰撞判定盒开启
			ifbox=true;
			// Unlike AmericaBoss1, this branch plays no sound; the hurt sound comes only from
			// OnTriggerEnter.
			ifbox2=true;
			
			// 解决由于人物位置变换导致的转身rotation变化
			if(animation["frontByHit"].normalizedTime<0.2f)
			{
				// For the first 20% of the clip, the boss slides backwards at 8 units per second.
				controller.Move(-myTransform.forward*Time.deltaTime*8);
			}
		}
		// 指示动画播放完毕
		else if(animation.IsPlaying("frontByHit") && animation["frontByHit"].normalizedTime>=1)
		{
			// 播首动画结束的标志
			ifStarFront=true;
			
			// 删除被击攻击特效
			if(MagicByHitID==1)
			{DeleteMagicHit();}
			// 播放动画
			animation.Play("idle");
		}
		// 后退被攻击
		else if(animation.IsPlaying("backByHit") && animation["backByHit"].normalizedTime<1)
		{
			// 攻击碰撞判定盒开启
			ifbox=true;
			ifbox2=true;
			
			// 解决由于人物位置变换导致的转身rotation变化
			if(animation["backByHit"].normalizedTime<0.2f)
			{
				// A hit from behind pushes it forward instead, for the same 20%.
				controller.Move(myTransform.forward*Time.deltaTime*8);
			}
		}
		// 指示动画播放完毕
		else if(animation.IsPlaying("backByHit") && animation["backByHit"].normalizedTime>=1)
		{
			// 播首动画结束的标志
			ifStarFront=true;
			
			// 删除被击攻击特效
			if(MagicByHitID==1)
			{DeleteMagicHit();}
			// 播放动画
			animation.Play("idle");
		}
		// 攻击动作
		else if(animation.IsPlaying("hit1") && animation["hit1"].normalizedTime<1)
		{
			ifStarFront=true;
			// hit1 releases one hitbox past 60% of the clip, aimed along up plus forward, with ID
			// 18.
			if(animation["hit1"].normalizedTime>0.6 && ifbox==true)
			{
				auido_hit.Play();
				// 实例化碰撞对象
				Vector3 bornPosition=new Vector3(0.1f,1.5f,0);
				Vector3 bornPoint=myTransform.position+bornPosition;
				
				// 3(fire),4(water),5(ice),6(thunder),10(summon),11(bullet),12(rush),13(gun)
				//敌人暂时是8(假人),9(enemyAttack1),0(enemyAttack2),1(enemyAttack3),2(enemyAttack4),7(IceBarrier)
				Vector3 bornRotation=myTransform.up+myTransform.forward;
				Vector3 bornOffset=new Vector3(3.5f,2,7.6f);
				Vector3 bornScale=new Vector3(0,0,0.7f);
				GameObject hitBoxObject=NPCHitBoxGamePoolScript.SpawnGameObject(bornPoint,bornRotation,1,bornOffset,bornScale,myLevel);
				playerHitBoxScript=hitBoxObject.GetComponent<PlayerHitBox>();
				// 玩家碰撞池和敌人碰撞池的类型，判定碰撞类型是不是属性掉血
				playerHitBoxScript.SetID(18);
				// 传等级
				playerHitBoxScript.SetLevel(myLevel);
				ifbox=false;
			}
		}
		// 指示动画播放完毕
		else if(animation.IsPlaying("hit1") && animation["hit1"].normalizedTime>=1f)
		{
			// 攻击碰撞判定盒开启
			ifbox=true;
			ifbox2=true;
			// 播首动画结束的标志
			ifStarFront=true;
			
			// 播放动画
			animation.Play("idle");
		}
		
		// 攻击动作
		else if(animation.IsPlaying("hit2") && animation["hit2"].normalizedTime<1)
		{
			ifStarFront=true;
			// hit2 releases one hitbox past 40%, aimed along the boss's right, with a z scale of
			// 0.4 and ID 19.
			if(animation["hit2"].normalizedTime>0.4 && ifbox==true)
			{
				auido_hit.Play();
				// 实例化碰撞对象
				Vector3 bornPosition=new Vector3(0.1f,1.5f,0);
				Vector3 bornPoint=myTransform.position+bornPosition;
				
				// 3(fire),4(water),5(ice),6(thunder),10(summon),11(bullet),12(rush),13(gun)
				//敌人暂时是8(假人),9(enemyAttack1),0(enemyAttack2),1(enemyAttack3),2(enemyAttack4),7(IceBarrier)
				Vector3 bornRotation=myTransform.right;
				Vector3 bornOffset=new Vector3(0.5f,3,9f);
				Vector3 bornScale=new Vector3(0,0,0.4f);
				GameObject hitBoxObject=NPCHitBoxGamePoolScript.SpawnGameObject(bornPoint,bornRotation,1,bornOffset,bornScale,myLevel);
				playerHitBoxScript=hitBoxObject.GetComponent<PlayerHitBox>();
				// 玩家碰撞池和敌人碰撞池的类型，判定碰撞类型是不是属性掉血
				playerHitBoxScript.SetID(19);
				// 传等级
				playerHitBoxScript.SetLevel(myLevel);
				ifbox=false;
			}
		}
		// 指示动画播放完毕
		else if(animation.IsPlaying("hit2") && animation["hit2"].normalizedTime>=1f)
		{
			// 攻击碰撞判定盒开启
			ifbox=true;
			ifbox2=true;
			// 播首动画结束的标志
			ifStarFront=true;
			
			// 播放动画
			animation.Play("idle");
		}
		
		// 攻击动作
		else if(animation.IsPlaying("hit3") && animation["hit3"].normalizedTime<1)
		{
			ifStarFront=true;
			// hit3 spawns twice: past 40% with ID 19 and the swing sound, then past 70% with ID 20
			// and no sound. Each spawn has its own flag, so both fire in one swing.
			if(animation["hit3"].normalizedTime>0.4 && ifbox==true)
			{
				auido_hit.Play();
				// 实例化碰撞对象
				Vector3 bornPosition=new Vector3(0.1f,1.5f,0);
				Vector3 bornPoint=myTransform.position+bornPosition;
				
				// 3(fire),4(water),5(ice),6(thunder),10(summon),11(bullet),12(rush),13(gun)
				//敌人暂时是8(假人),9(enemyAttack1),0(enemyAttack2),1(enemyAttack3),2(enemyAttack4),7(IceBarrier)
				Vector3 bornRotation=myTransform.forward;
				Vector3 bornOffset=new Vector3(0.5f,3,9.2f);
				GameObject hitBoxObject=NPCHitBoxGamePoolScript.SpawnGameObject(bornPoint,bornRotation,1,bornOffset,zeroPosition,myLevel);
				playerHitBoxScript=hitBoxObject.GetComponent<PlayerHitBox>();
				// 玩家碰撞池和敌人碰撞池的类型，判定碰撞类型是不是属性掉血
				playerHitBoxScript.SetID(19);
				// 传等级
				playerHitBoxScript.SetLevel(myLevel);
				ifbox=false;
			}
			// ifbox2 is only cleared here, so only hit3 uses it.
			if(animation["hit3"].normalizedTime>0.7 && ifbox2==true)
			{
				// 实例化碰撞对象
				Vector3 bornPosition=new Vector3(0.1f,1.5f,0);
				Vector3 bornPoint=myTransform.position+bornPosition;
				
				// 3(fire),4(water),5(ice),6(thunder),10(summon),11(bullet),12(rush),13(gun)
				//敌人暂时是8(假人),9(enemyAttack1),0(enemyAttack2),1(enemyAttack3),2(enemyAttack4),7(IceBarrier)
				Vector3 bornRotation=myTransform.forward;
				Vector3 bornOffset=new Vector3(0.5f,3,9.2f);
				GameObject hitBoxObject=NPCHitBoxGamePoolScript.SpawnGameObject(bornPoint,bornRotation,1,bornOffset,zeroPosition,myLevel);
				playerHitBoxScript=hitBoxObject.GetComponent<PlayerHitBox>();
				// 玩家碰撞池和敌人碰撞池的类型，判定碰撞类型是不是属性掉血
				playerHitBoxScript.SetID(20);
				// 传等级
				playerHitBoxScript.SetLevel(myLevel);
				ifbox2=false;
			}
		}
		// 指示动画播放完毕
		else if(animation.IsPlaying("hit3") && animation["hit3"].normalizedTime>=1f)
		{
			// 攻击碰撞判定盒开启
			ifbox=true;
			ifbox2=true;
			// 播首动画结束的标志
			ifStarFront=true;
			
			// 播放动画
			animation.Play("idle");
		}
		
		// 转向对准人并开始走
		else
		{
			//负责转向
			Vector3 newV3Position=player.transform.position;
			Quaternion rotation=Quaternion.LookRotation (newV3Position- myTransform.position, Vector3.up);
			// Slerp by deltaTime*10 turns the boss about a sixth of the way per frame at 60 fps.
			myTransform.rotation=Quaternion.Slerp(myTransform.rotation,rotation,Time.deltaTime*10);
			// Kept unnormalised, so the walk speed below scales with distance.
			moveDirection=newV3Position-transform.position;
			
			// 等于 1.5距离就会有扰动 5m
			float lengthOfMeAndPlayer=Vector3.Distance(myTransform.position,player.transform.position);
			
			// 攻击碰撞判定盒开启
			ifbox=true;
			ifbox2=true;
			
			// 播放首动作
			ifStarFront=true;
			
			// Beyond 4.5 units the boss walks at distance/5 per second: 10 units gives 2 per
			// second.
			if(lengthOfMeAndPlayer>4.5)
			{
				// 走路动作赋值
				controller.Move(moveDirection*Time.deltaTime/5);
				// 如果动画组是停的，就马上开启
				if(animation.isPlaying)
				{
					animation.CrossFade("walk");
				}
				else
				{
					animation.Play("walk");
				}
			}
			else
			{				
				//处理攻击时的转向问题，解决转身问题
				float height=myTransform.position.y;
				float posx=player.transform.position.x;
				float posz=player.transform.position.z;
				Vector3 newPosition=new Vector3(posx,height,posz);
				// Looking at the player's x and z at its own height turns the boss flat, with no
				// tilt.
				myTransform.LookAt(newPosition);
				
				// 随机数
				int nowRand=Random.Range(0,10);					
				// 计算血量5m
				float nowPercent=nowHpOfEmpty/beginBlood;
				// 血量多减少出现血量高的绝技
				if(nowPercent>0.7)
				{
					// nowRand is 0 to 9 and the HP ratio is fractional, so 350 HP of 1000 gives
					// 0.35, the lowest band. Above 70% HP, hit1 gets 0 to 7 (80%), hit2 gets 8 and
					// 9, and hit3 never plays.
					if(nowRand<=7)
					{
						if(animation.isPlaying)
						{animation.CrossFade("hit1");}else{animation.Play("hit1");}
					}
					else
					{
						if(animation.isPlaying)
						{animation.CrossFade("hit2");}else{animation.Play("hit2");}
					}
				}
				else if(nowPercent>0.4)
				{
					// From above 40% up to 70%, hit1 gets 0 to 4 (50%), hit2 gets 5 to 8 (40%),
					// and only 9 gives hit3 (10%). The <=10 test always holds for what is left.
					if(nowRand<=4)
					{
						if(animation.isPlaying)
						{animation.CrossFade("hit1");}else{animation.Play("hit1");}
					}
					else if(nowRand<=8)
					{
						if(animation.isPlaying)
						{animation.CrossFade("hit2");}else{animation.Play("hit2");}
					}
					else if(nowRand<=10)
					{
						if(animation.isPlaying)
						{animation.CrossFade("hit3");}else{animation.Play("hit3");}
					}
				}
				else 
				{
					// At 40% or below, hit1 gets 0 and 1 (20%), hit2 gets 2 to 5 (40%), and hit3
					// gets 6 to 9 (40%).
					if(nowRand<=1)
					{
						if(animation.isPlaying)
						{animation.CrossFade("hit1");}else{animation.Play("hit1");}
					}
					else if(nowRand<=5)
					{
						if(animation.isPlaying)
						{animation.CrossFade("hit2");}else{animation.Play("hit2");}
					}
					else if(nowRand<=10)
					{
						if(animation.isPlaying)
						{animation.CrossFade("hit3");}else{animation.Play("hit3");}
					}
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		
		// 判断小怪碰撞盒向量和人物向量是否一致，如果一致则为后退行为
		if(other.tag=="playerHitBox" && nowHpOfEmpty>0)
		{
			// 解决无敌问题
			Vector3 iscollider;
			Vector3 interval;
			iscollider=transform.TransformDirection(Vector3.forward);
			interval=player.transform.position-myTransform.position;
			// During hit2 and hit3 the hit is dropped whole: no reaction, sound or damage.
			// AmericaBoss1 skips only the reaction.
			if(!animation.IsPlaying("hit3") && !animation.IsPlaying("hit2"))
			{
				// A negative dot product of its forward with the direction to the player means the
				// player is behind, so it plays backByHit, otherwise frontByHit.
				if(Vector3.Dot(iscollider,interval)<0)
				{
					animation.Stop();
					animation.Play("backByHit");
				}
				else
				{
					animation.Stop();
					animation.Play("frontByHit");
				}
				
				
				audio_byHurt.Play();
				// 掉血
				HurtNum();
			}
		}
		
	}
	
	/// <summary>
	/// Prepares a pooled boss for a new spawn. It clears ifDisapper2 so Update runs again, and it
	/// is where the HP caches get their starting values.
	/// </summary>
	public void SetLevel(int level)
	{
		// 设置难度等级
		myLevel=level;
		
		//重置相关参数
		color.a=1;
		shadow.active=true;
		mybody.renderer.material.color=color;
		ifDisapper2=false;
		empty1.setLevel(myLevel);
		empty1.fullBlood();
		nowHpOfEmpty=empty1.getEmptyBloodNow();

		//设置满血量值
		beginBlood=empty1.getEmptyBloodNow();

		// The opaque material goes back on in place of the transparent one set at death.
		mybody.renderer.material=feitoumingMaterial;
		
	}
}
