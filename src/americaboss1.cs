/*
 * Drives a pooled melee boss that walks toward the player, attacks with two swings, reacts to hits
 * and dies. Each frame, Update first runs the death fade, then applies gravity and hands over to
 * AnimationControl, which picks behaviour from the clip now playing and its normalizedTime.
 * OnTriggerEnter starts a hit reaction, and HurtNum applies the damage through the shared battle
 * object, shows the number and shows a hit effect. After the fall the boss fades out, returns
 * itself to its pool and stays idle until SetLevel resets HP, alpha and material for the next
 * spawn.
 */
using UnityEngine;

public class AmericaBoss1 : MonoBehaviour
{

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
	/// 1 while Magic_ByHit is an effect that still has to go back to Magic_ByHitGamePool, 0
	/// otherwise. Every caller of ShowMagicByHit sets it to 1 right after.
	/// </summary>
	private int MagicByHitID;

	/// <summary>
	/// The pool this boss is taken from and returned to when its fade ends. Start chooses it by
	/// scene.
	/// </summary>
	private GamePool amercaBoss1GamePool;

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
	public int myLevel=50;

	/// <summary>
	/// Set when the fall clip ends. While true, Update only fades the body and skips everything
	/// else.
	/// </summary>
	private bool ifDisapper;

	/// <summary>
	/// Set once the boss has gone back to its pool. Update then returns at once until SetLevel
	/// clears it.
	/// </summary>
	private bool ifDisapper2;

	/// <summary>
	/// Working copy of the body colour. Update lowers its alpha during the fade, and SetLevel puts
	/// alpha back to 1 while keeping the RGB read in Awake.
	/// </summary>
	private Color color;

	public GameObject mybody;
	public GameObject shadow;

	/// <summary>
	/// Last HP read from empty1. At zero or below, Update keeps playing fall and OnTriggerEnter
	/// ignores further hits.
	/// </summary>
	private int nowHpOfEmpty;

	// 获取动画
	private Animation myAnimation;
	/// <summary>
	/// Below 11, both the pool and the death count go to WelrorixEnemyControl; otherwise they go to
	/// ChinaEnemyControl.
	/// </summary>
	private int sceneID;

	//透明材料
	public Material toumingMaterial;
	public Material feitoumingMaterial;

	//地面摩擦碰撞体
	private Vector3 moveSmall=new Vector3(0.1f,0,0);

	private Vector3 zeroPosition=new Vector3(0,0,0);

	/// <summary>
	/// Lets each attack swing spawn one hitbox. It is cleared when the hitbox spawns and set again
	/// by the hit, death, end-of-attack and walk branches.
	/// </summary>
	private bool ifbox=true;

	void Awake()
	{

		// 获取动画
		myAnimation = animation;
		// empty1 is made here rather than in Start, so SetLevel, which resets it, does not depend
		// on Start having run.
		empty1=new emptyManager(); 
		g_battle=battle.getBattle();	
		sceneID=Application.loadedLevel;
		color =mybody.renderer.material.color;
	}

	// Use this for initialization
	void Start () {

		// Both start from the same HP, so the HP ratio used to choose attacks begins at 1.
		// SetLevel sets both again for each spawn.
		beginBlood=empty1.getEmptyBloodNow();
		nowHpOfEmpty=empty1.getEmptyBloodNow();

		myTransform=transform;

		// 获取人物对象
		controller=GetComponent<CharacterController>();

		// 动画状态设置为动画匹配模式
		myAnimation.wrapMode=WrapMode.Loop;
		// Hit reactions and fall play once. Walk, idle, hit1 and hit2 loop, so the attacks are
		// ended by the normalizedTime>=1 branches in AnimationControl.
		myAnimation["frontByHit"].wrapMode=WrapMode.Once;
		myAnimation["backByHit"].wrapMode=WrapMode.Once;
		myAnimation["fall"].wrapMode=WrapMode.Once;
		myAnimation["fall"].speed=0.6f;
		myAnimation["walk"].speed=0.6f;
		myAnimation["hit1"].speed=1.3f;
		myAnimation["hit2"].speed=0.7f;

		player=AllControl.player;

		if(sceneID<11)
		{amercaBoss1GamePool=WelrorixEnemyControl.welrorixEnemyControl.GetBoss1GamePool();}
		else
		{amercaBoss1GamePool=ChinaEnemyControl.chinaEnemyControlScript.GetAmericaBoss1GamePool();}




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

		myTransform.position+=moveSmall;
		myTransform.position-=moveSmall;

		if(ifDisapper)
		{
			// Alpha drops by 2 per second, so from 1 it passes zero in about half a second. The
			// return keeps gravity and AnimationControl from running during the fade.
			if(mybody.renderer.material.color.a>0)
			{
				color.a-=Time.deltaTime*2;
				mybody.renderer.material.color=color;
				return;
			}
		}

		if(ifDisapper)
		{
			// Only a negative alpha ends the fade: the shadow is hidden, the object goes back to
			// its pool, and ifDisapper2 parks it.
			if(mybody.renderer.material.color.a<0)
			{
				ifDisapper=false;
				shadow.active=false;
				amercaBoss1GamePool.KillTorpedo(gameObject);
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
			// then handle coins, the effect and the start of the fade.
			myAnimation.Play("fall");
		}

		// Only the fall is moved here; the walk below moves the boss toward the player.
		if(!controller.isGrounded)
		{
			// The downward speed grows by 15 per second while airborne. The walk branch replaces
			// the whole moveDirection each frame it runs, which discards the accumulated fall
			// speed.
			moveDirection.y-=gravity*Time.deltaTime;
			controller.Move(Vector3.up*moveDirection.y*Time.deltaTime);
		}

		AnimationControl();

	}

	// 删除被击攻击特效
	void DeleteMagicHit()
	{
		// MagicByHitID is 1 only while an effect from Magic_ByHitGamePool is held, so it goes back
		// once. The small white magic (ID 0) is never killed here.
		if(MagicByHitID==1 && Magic_ByHit.active==true)
		{Magic_ByHitGamePool.KillTorpedo(Magic_ByHit);MagicByHitID=0;}
	}

	// 漂血显示
	void HurtNum()
	{
		// blood[0] is the hit kind and blood[1] the amount. A value of 1 is a plain hit, and any
		// other value is shown as critical, so {2, 340} shows CRITICAL340.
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
		// With setting 1, a plain hit shows variant 0 and a blood[0] of 2 shows variant 1. Setting
		// 0 with a plain hit uses the small white magic, which is not tracked, so MagicByHitID is
		// 0. A blood[0] outside 1 to 3 under setting 0 or 1 shows no effect.
		if(MagicNum_byHit==0 && blood[0]==1)
		{
			Vector3 bornByHitSmallPostion=new Vector3(0,3,1);
			Vector3 bornByHitSmallMagicPosition=myTransform.position+bornByHitSmallPostion;
			smallWhiteMagic.MagicByHitGameObject(bornByHitSmallMagicPosition,myCamera.forward);
			MagicByHitID=0;
		}
		else if(MagicNum_byHit==1 && blood[0]==1)
		{ShowMagicByHit(0);MagicByHitID=1;}
		else if(MagicNum_byHit==2 ||  blood[0]==2)
		{ShowMagicByHit(1);MagicByHitID=1;}
		else if(MagicNum_byHit==3 || blood[0]==3)
		{ShowMagicByHit(2);MagicByHitID=1;}

	}

	// 指定生成魔法球
	void ShowMagicByHit(int num)
	{
		// 实例化死亡攻击魔法
		Vector3 bornByHitPostion=new Vector3(0,3,1);
		// The effect appears 3 up and 1 along world z from the boss and faces along the camera's
		// forward. DoAnim(num) selects variant 0, 1 or 2.
		Vector3 bornByHitMagicPosition=myTransform.position+bornByHitPostion;
		Magic_ByHit=Magic_ByHitGamePool.MagicByHitGameObject(bornByHitMagicPosition,myCamera.forward);
		MagicScript=Magic_ByHit.GetComponent<SuperSprite>();
		MagicScript.DoAnim(num);
	}


	// 攻击状态控制
	void AnimationControl()
	{
		// 死亡
		if(myAnimation.IsPlaying("fall") && myAnimation["fall"].normalizedTime<1)
		{
			// 掉落金币
			if(ifDropCoin)
			{
				// ifDropCoin makes this block run once per death: the previous hit effect goes
				// back, coins for myLevel drop, and a variant 1 effect is shown.
				DeleteMagicHit();
				AllControl.DropCoin(myLevel,myTransform.position);

				// 创造魔法球
				ShowMagicByHit(1);
				MagicByHitID=1;
				ifDropCoin=false;
			}

		}
		else if(myAnimation.IsPlaying("fall") && myAnimation["fall"].normalizedTime>=1)
		{
			if(!ifDropCoin)
			{
				// Reached only after the coin block, since ifDropCoin is false only then. The
				// transparent material goes on as the fade starts.
				DeleteMagicHit();

				ifDisapper=true;
				// 更换材料
				mybody.renderer.material=toumingMaterial;

				// 通知小怪管理器自己死亡
				if(sceneID<11)
				{
					// The death is counted on the same manager the pool came from, chosen by the
					// same scene test as in Start.
					WelrorixEnemyControl.welrorixEnemyControl.PlusBoss1Death();
				}
				else
				{
					ChinaEnemyControl.chinaEnemyControlScript.PlusAmerica1Boss1Death();
				}



				// 攻击碰撞判定盒开启
				ifbox=true;
				// ifDropCoin goes back to true so the next death of this pooled object drops coins
				// again.
				ifDropCoin=true;
			}
		}

			// 被攻击的状态
			else if(myAnimation.IsPlaying("frontByHit") && myAnimation["frontByHit"].normalizedTime<1)
			{
				// 攻击碰撞判定盒开启
				ifbox=true;

				// 解决由于人物位置变换导致的转身rotation变化
				if(myAnimation["frontByHit"].normalizedTime<0.2f)
				{
					// For the first 20% of the clip, the boss slides backwards at 8 units per
					// second, away from a hit to its front.
					controller.Move(-myTransform.forward*Time.deltaTime*8);
				}

				// ifStarFront limits this branch to one sound per frontByHit play; OnTriggerEnter has
				// already taken the damage. The idle, walk and attack branches set it back to true.
				if(ifStarFront)
				{
					audio_byHurt.Play();

					ifStarFront=false;
				}
			}
			// 指示动画播放完毕
			else if(myAnimation.IsPlaying("frontByHit") && myAnimation["frontByHit"].normalizedTime>=1)
			{
				// 播首动画结束的标志
				ifStarFront=true;

				// 删除被击攻击特效
				if(MagicByHitID==1)
				{DeleteMagicHit();}
				// 播放动画
				myAnimation.Play("idle");

			}
			// 后退被攻击
			else if(myAnimation.IsPlaying("backByHit") && myAnimation["backByHit"].normalizedTime<1)
			{
				// 攻击碰撞判定盒开启
				ifbox=true;

				// 解决由于人物位置变换导致的转身rotation变化
				if(myAnimation["backByHit"].normalizedTime<0.2f)
				{
					// A hit from behind pushes it forward instead, at the same speed and for the
					// same 20%.
					controller.Move(myTransform.forward*Time.deltaTime*8);
				}
			}
			// 后退被攻击播放完毕
			else if(myAnimation.IsPlaying("backByHit") && myAnimation["backByHit"].normalizedTime>=1)
			{
				// 播首动画结束的标志
				ifStarFront=true;

				// 删除被击攻击特效
				if(MagicByHitID==1)
				{DeleteMagicHit();}
				// 播放动画
				myAnimation.Play("idle");
			}
			// 攻击动作
			else if(myAnimation.IsPlaying("hit1") && myAnimation["hit1"].normalizedTime<1)
			{
				ifStarFront=true;
				// Past 45% of the clip, ifbox lets exactly one hitbox and one swing sound out.
				if(myAnimation["hit1"].normalizedTime>0.45 && ifbox==true)
				{
					auido_hit.Play();
					// 实例化碰撞对象
					Vector3 bornPosition=new Vector3(0.1f,1.5f,0);
					Vector3 bornPoint=myTransform.position+bornPosition;

					// 3(fire),4(water),5(ice),6(thunder),10(summon),11(bullet),12(rush),13(gun)
					//敌人暂时是8(假人),9(enemyAttack1),0(enemyAttack2),1(enemyAttack3),2(enemyAttack4),7(IceBarrier)
					Vector3 bornRotation=myTransform.right+myTransform.forward;
					Vector3 bornOffset=new Vector3(0.1f,2,3.8f);
					Vector3 bornScale=new Vector3(0,0,0.7f);
					// The hitbox comes from the shared NPC hitbox pool and is given myLevel. Its
					// ID is then set to 15 for hit1, while hit2 uses 16.
					GameObject hitBoxObject=NPCHitBoxGamePoolScript.SpawnGameObject(bornPoint,bornRotation,1,bornOffset,bornScale,myLevel);
					playerHitBoxScript=hitBoxObject.GetComponent<PlayerHitBox>();
					// 玩家碰撞池和敌人碰撞池的类型，判定碰撞类型是不是属性掉血
					playerHitBoxScript.SetID(15);
					// 传等级
					playerHitBoxScript.SetLevel(myLevel);
					ifbox=false;
				}
			}
			// 指示动画播放完毕
			else if(myAnimation.IsPlaying("hit1") && myAnimation["hit1"].normalizedTime>=1f)
			{
				// 攻击碰撞判定盒开启
				ifbox=true;
				// 播首动画结束的标志
				ifStarFront=true;

				// 播放动画
				myAnimation.Play("idle");

			}

			// 攻击动作
			else if(myAnimation.IsPlaying("hit2") && myAnimation["hit2"].normalizedTime<1)
			{
				ifStarFront=true;
				// hit2 releases its single hitbox earlier, at 30%, straight ahead and farther out
				// (offset z 9.2), with a zero scale vector.
				if(myAnimation["hit2"].normalizedTime>0.3 && ifbox==true)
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
					playerHitBoxScript.SetID(16);
					// 传等级
					playerHitBoxScript.SetLevel(myLevel);
					ifbox=false;
				}
			}
			// 指示动画播放完毕
			else if(myAnimation.IsPlaying("hit2") && myAnimation["hit2"].normalizedTime>=1f)
			{
				ifbox=true;
				// 播首动画结束的标志
				ifStarFront=true;

				// 播放动画
				myAnimation.Play("idle");

			}

			// 转向对准人并开始走
			else
			{
				//负责转向
				Vector3 newV3Position=player.transform.position;
				Quaternion rotation=Quaternion.LookRotation (newV3Position- myTransform.position, Vector3.up);
				// Slerp by deltaTime*10 turns the boss part of the way each frame, about a sixth
				// at 60 fps, instead of snapping.
				myTransform.rotation=Quaternion.Slerp(myTransform.rotation,rotation,Time.deltaTime*10);
				// The vector to the player is kept unnormalised, so the walk speed below depends
				// on distance.
				moveDirection=newV3Position-transform.position;

				// 等于 1.5距离就会有扰动 5m
				float lengthOfMeAndPlayer=Vector3.Distance(myTransform.position,player.transform.position);

				// 攻击碰撞判定盒开启
				ifbox=true;

				// 播放首动作
				ifStarFront=true;

				// Beyond 4.5 units the boss walks at distance/5 per second: 10 units away gives 2
				// units per second, and about 0.9 at the threshold.
				if(lengthOfMeAndPlayer>4.5)
				{
					// 走路动作赋值
					controller.Move(moveDirection*Time.deltaTime/5);
					// 如果动画组是停的，就马上开启
					if(myAnimation.isPlaying)
					{
						myAnimation.CrossFade("walk");
					}
					else
					{
						myAnimation.Play("walk");
					}
				}
				else
				{
					//处理攻击时的转向问题，解决转身问题
					float height=myTransform.position.y;
					float posx=player.transform.position.x;
					float posz=player.transform.position.z;
					Vector3 newPosition=new Vector3(posx,height,posz);
					// Looking at the player's x and z at the boss's own height turns it flat,
					// without tilting toward a player above or below.
					myTransform.LookAt(newPosition);

					// 随机数
					int nowRand=Random.Range(0,10);					
					// 计算血量5m
					float nowPercent=nowHpOfEmpty/beginBlood;
					// 血量多减少出现血量高的绝技
					if(nowPercent>0.7)
					{
						// Above 70% HP, hit1 gets 0 to 7 (80%) and hit2 the rest. From above 30%
						// up to 70%, the split is even. At 30% or below, hit1 gets 0 to 2 (30%)
						// and hit2 gets 70%.
						if(nowRand<=7)
						{
							if(myAnimation.isPlaying)
							{myAnimation.CrossFade("hit1");}else{myAnimation.Play("hit1");}
						}
						else
						{
							if(myAnimation.isPlaying)
							{myAnimation.CrossFade("hit2");}else{myAnimation.Play("hit2");}
						}
					}
					else if(nowPercent>0.3)
					{
						if(nowRand<=4)
						{
							if(myAnimation.isPlaying)
							{myAnimation.CrossFade("hit1");}else{myAnimation.Play("hit1");}
						}
						else
						{
							if(myAnimation.isPlaying)
							{myAnimation.CrossFade("hit2");}else{myAnimation.Play("hit2");}
						}
					}
					else 
					{
						if(nowRand<=2)
						{
							if(myAnimation.isPlaying)
							{myAnimation.CrossFade("hit1");}else{myAnimation.Play("hit1");}
						}
						else
						{
							if(myAnimation.isPlaying)
							{myAnimation.CrossFade("hit2");}else{myAnimation.Play("hit2");}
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
			// During hit2 no reaction plays and the attack carries on, but the sound and damage
			// below still apply.
			if(!myAnimation.IsPlaying("hit2"))
			{
				// A negative dot product of its forward with the direction to the player means the
				// player is behind, so it plays backByHit, otherwise frontByHit. The test uses the
				// player's position, not the hitbox's.
				if(Vector3.Dot(iscollider,interval)<0)
				{
					myAnimation.Stop();
					myAnimation.Play("backByHit");
				}
				else
				{
					myAnimation.Stop();
					myAnimation.Play("frontByHit");
				}
			}

			audio_byHurt.Play();
			// 掉血
			HurtNum();
		}

	}

	/// <summary>
	/// Prepares a pooled boss for a new spawn. ifDisapper2 keeps Update idle until this clears it.
	/// </summary>
	public void SetLevel(int level)
	{
		// 设置难度等级
		myLevel=level;


		color.a=1;
		shadow.active=true;
		mybody.renderer.material.color=color;
		ifDisapper2=false;
		empty1.setLevel(myLevel);
		empty1.fullBlood();
		nowHpOfEmpty=empty1.getEmptyBloodNow();
		// The full HP at this level, which the HP ratio choosing attacks is measured against.
		beginBlood=empty1.getEmptyBloodNow();
		// The opaque material goes back on in place of the transparent one used for the fade.
		mybody.renderer.material=feitoumingMaterial;
	}

}
