/*
 * Drives one pooled melee enemy. It idles for a short countdown, then chases the hero, turns to
 * face it and swings, spawning one hit box per swing. When a hero hit box touches it, it plays a
 * front or back flinch, asks the shared battle object for damage, shows the number and a hit
 * effect, and refreshes its cached HP. At zero HP it plays its fall, drops coins once, fades out
 * over about half a second on a transparent material and hands itself back to its pool. Update
 * feeds AnimationControl, which reads which clip is playing and how far it has run to pick each
 * frame's action. SetLevel must run when the object is reused, to undo the death state.
 */
using UnityEngine;

public class QiuTuScript : MonoBehaviour {
	/// <summary>
	/// Seconds left before the enemy starts acting. Update counts it down and plays idle while it
	/// is positive. SetLevel restarts it at 2.
	/// </summary>
	private float thisTime=0.5f;//记录攻击是否时间到了       
	private Vector3 moveDirection=new Vector3(0,0,0);
	private int gravity=15; 
	
	public AudioSource audio_byHurt;//受击音效
	
	private emptyManager empty1;
	private battle g_battle;
	private CharacterController controller;
	private GameObject player;//引用hero	
	private Transform myTransform;//自身的transform		
	
	private GameObject myCameraObject;//主机关
	private Transform myCamera;//主机关的transform
		
	private GamePool smallWhiteMagic;//主机关发出的小白的施法
	
	private GamePool Magic_ByHitGamePool;//被打中时的动画gamepool
	private GameObject Magic_ByHit;
	private SuperSprite MagicScript;
	/// <summary>
	/// 1 means Magic_ByHit holds a pooled effect that DeleteMagicHit may return. 0 means the last
	/// hit used the small white pool, whose object is not kept.
	/// </summary>
	private int MagicByHitID;//判断被打中的动画是否存在
	
	private GamePool npcBloodNum;//npc掉血效果的对象池
	private NpcBloodNum npcBloodNumScript;	
		
	private GamePool NPCHitBoxGamePoolScript;//npc打击框的对象池
	private PlayerHitBox playerHitBoxScript;	
	
	
	/// <summary>
	/// 0 is also used: for normal hits, HurtNum then spawns the small white effect from its own
	/// pool.
	/// </summary>
	private int MagicNum_byHit=1;//1表示挂白字,2表示白雷,3表示橙光雷
	
	private Vector3 myBloodNumPosition=new Vector3(0,3.5f,1);//掉血补充位置信息

	private bool ifStarFront=true;

	private bool ifDisapper=false;//当死亡后渐隐消失
	private bool ifDisapper2=false;//当死亡后渐隐消失
	private Color color;//自身的颜色
	
	/// <summary>
	/// True until the fall drops coins, false until the death is counted, then true again so the
	/// next life from the pool drops again.
	/// </summary>
	private bool ifDropCoin=true;//判断已经掉了钱币，一次值需要判断一次

	public GameObject mybody;
	private int myLevel=20;//level值
	
	public GameObject shadow;
	public Material toumingMaterial;//透明材料
	public Material feitoumingMaterial;//非透明材料
	
	public Texture2D texture1;
	public Texture2D texture2;
	public Texture2D texture3;
	
	private Vector3 zeroPosition=new Vector3(0,0,0);//给飞行怪用 角度
	private float angle;//求自身和英雄的夹角，用于判断英雄时候处于面前
	
	private Animation myAnimation;//动画系统
	
	private GamePool qiutuGamePool;//自身类型的大对象池
	
	/// <summary>
	/// Re-armed by every non-attack state and cleared once the hit box spawns, so each pass through
	/// the hit clip spawns one box.
	/// </summary>
	private bool ifbox=true;//判断是否攻击
	
	/// <summary>
	/// Cached copy of empty1's current HP, refreshed after each hit and in SetLevel. Update and
	/// OnTriggerEnter test it against zero.
	/// </summary>
	private int nowHpOfEmpty=1;
		
	void Awake(){
		myAnimation=animation;//自身的动画系统
		empty1=new emptyManager();
		
		g_battle=battle.getBattle();
		
		color=mybody.renderer.material.color;//自身的颜色
	}
	
	void Start () {
		myTransform=transform;
		controller=GetComponent<CharacterController>();
		//通过所属中国的大控制器来获取大对象池
		qiutuGamePool=ChinaEnemyControl.chinaEnemyControlScript.GetQiutuGamePool();
		
		SetTexture();
		
		
		nowHpOfEmpty=empty1.getEmptyBloodNow();
		
		myCameraObject=AllControl.myCamera;//主机关
		//把主机关得transform赋给myCamera
		myCamera=myCameraObject.GetComponent<Transform>();
		
		player=AllControl.player;//获取玩家信息
		
		//各种动画设置
		myAnimation.wrapMode=WrapMode.Loop;
		myAnimation["idle"].wrapMode=WrapMode.Once;
		myAnimation["hit"].wrapMode=WrapMode.Once;
		myAnimation["frontByHit"].wrapMode=WrapMode.Once;
		myAnimation["backByHit"].wrapMode=WrapMode.Once;
		myAnimation["fall"].wrapMode=WrapMode.Once;
		
		myAnimation["walk"].speed=1.0f;
		
		myAnimation["hit"].speed=1.0f;//普攻
		
		// At 4.5 times speed the flinches, and the first-20% window in which AnimationControl
		// slides the body, pass quickly.
		myAnimation["backByHit"].speed=4.5f;//被击动画速度
		myAnimation["frontByHit"].speed=4.5f;//被击动画速度
		
		//小白魔法的对象池
		smallWhiteMagic=AllControl.star_baotu_1GamePool;
		//被击中的对象池
		Magic_ByHitGamePool=AllControl.magic_ByHitGamePool;
		//npc的打击框的对象池
		NPCHitBoxGamePoolScript=AllControl.NPChitBoxGamePool;
		//怪物被打中时的类型
		MagicNum_byHit=AllControl.MagicNum_byHitEnemy;
		//掉血的对象池
		npcBloodNum=AllControl.npcHurtBloodGamePool;
	}
	
	//删除被击打的魔法效果
	void DeleteMagicHit(){
		// Only a tracked effect that is still active is returned, so a small white effect or one
		// already gone is left alone.
		if(MagicByHitID==1&&Magic_ByHit.active==true){
			Magic_ByHitGamePool.KillTorpedo(Magic_ByHit);
		}
	}
	
	void HurtNum (){
		//使用比较笨的方式
		int[] numAndType=g_battle.getHurtByPerson(empty1);
		
		GameObject numBlood=npcBloodNum.MagicByHitGameObject(myTransform.position+myBloodNumPosition,myCamera.forward);
		npcBloodNumScript=numBlood.GetComponent<NpcBloodNum>();
		
		if(numAndType[0]==1){
			npcBloodNumScript.SetMyNum(numAndType[1].ToString());
		}
		else{
			npcBloodNumScript.SetMyNum("CRITICAL"+numAndType[1]);
		}
		
		nowHpOfEmpty=empty1.getEmptyBloodNow();
		
		
		
		// Branches are tried in order, so the setting and the hit type combine. Setting 0 with a
		// type 2 hit falls to the third branch and shows effect 1; setting 3 with type 1 reaches
		// the fourth and shows effect 2. If nothing matches, MagicByHitID keeps its old value.
		if(MagicNum_byHit==0&&numAndType[0]==1){
			Vector3 bloodPosition=new Vector3(0,3,1);
			Vector3 magicPosition=myTransform.position+bloodPosition;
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
	
	
	//显示被击中的状态
	void ShowMagicByHit(int num){
		Vector3 magicPosition=new Vector3(0,3,1);
		Vector3 manPosition=myTransform.position+magicPosition;
		//给魔法赋值
		Magic_ByHit=Magic_ByHitGamePool.MagicByHitGameObject(manPosition,myCamera.forward);
		MagicScript=Magic_ByHit.GetComponent<SuperSprite>();
		MagicScript.DoAnim(num);//进行相应的动画
	}
	
	void Update () {
		//处理渐隐消失的方式
		if(ifDisapper==true){
			if(mybody.renderer.material.color.a>0f){
				// Dividing by 0.5 takes alpha from 1 to 0 in half a second. The early return skips
				// all other behaviour during the fade.
				color.a-=Time.deltaTime/0.5f;
				mybody.renderer.material.color=color;
				return;
			}
		}
		if(ifDisapper==true){
			// Removal waits until alpha has gone below zero. Setting ifDisapper2 makes later
			// frames return at once until SetLevel clears it.
			if(mybody.renderer.material.color.a<0f)
			{
				shadow.active=false;//关闭影子
				ifDisapper2=true;
				ifDisapper=false;
				//妖魔死亡后删除该对象
				qiutuGamePool.KillTorpedo(gameObject);
				return;
			}
		}
		//如果怪物死亡出现的效果已经出现，就不进入update
		if(ifDisapper2==true){
			return;
		}
		
		//处理自走问题
		thisTime-=Time.deltaTime;
		
		// Dead enemies keep calling AnimationControl, because that is where the fall, coin drop
		// and fade-out start.
		if(nowHpOfEmpty<=0){
			myAnimation.Play("fall");
			AnimationControl();
		}
		else if(nowHpOfEmpty>0 && thisTime>0f){
			myAnimation.Play("idle");
		} else if(nowHpOfEmpty>0 && thisTime<=0f){
			myTransform.Translate(1f,0f,0f);
			myTransform.Translate(-1f,0f,0f);

			if(!controller.isGrounded){
					moveDirection.y -= gravity * Time.deltaTime;
			}
			
			AnimationControl();//进入动画控制
		}
	}
	
	
	void AnimationControl(){
		// The first matching branch wins each frame. Branches are keyed on the playing clip and
		// its normalizedTime, which runs from 0 at the start to 1 at the end.
		if(myAnimation.IsPlaying("fall")==true&&myAnimation["fall"].normalizedTime<1){
			if(ifDropCoin==true){//调用掉钱的函数
				//要把魔法效果清除
				DeleteMagicHit();
				//根据level值进行掉落
				
				ShowMagicByHit(2);
				AllControl.DropCoin(myLevel,myTransform.position);//掉钱函数
				ShowMagicByHit(1);
				ifDropCoin=false;
			}
			
			ifbox=true;//关闭攻击函数判断
		}
		else if(myAnimation.IsPlaying("fall")&&myAnimation["fall"].normalizedTime>=1){//处理死亡后的事件
			ifDisapper=true;
			// The transparent material lets the fade in Update show; SetLevel swaps the opaque one
			// back.
			mybody.renderer.material=toumingMaterial;//设置材料球
			//进行死亡后处理
			if(ifDropCoin==false){//关闭被击动画
				DeleteMagicHit();
				
				ChinaEnemyControl.chinaEnemyControlScript.PlusQiutuDeath();//统计死亡数目
				ifDropCoin=true;//防止反复掉钱
			}
		}
		else if(myAnimation.IsPlaying("frontByHit")==true&&myAnimation["frontByHit"].normalizedTime<1){//进入眩晕判断
			ifbox=true;//攻击结束后
			//只在动画第0-20％时后退
			if(myAnimation["frontByHit"].normalizedTime<0.2f){
				controller.Move(-myTransform.forward*Time.deltaTime*8);
			}
		}
		else if(myAnimation.IsPlaying("frontByHit")==true&&myAnimation["frontByHit"].normalizedTime>=1){
			ifbox=true;//攻击结束后
			if(MagicByHitID==1){//删除被击打的效果
				DeleteMagicHit();
			}
			myAnimation.Play("idle");
			ifStarFront=true;//恢复和摄像机相对转向
		}
		else if(myAnimation.IsPlaying("backByHit")==true&&myAnimation["backByHit"].normalizedTime<1){
			//只在动画第0-20％时前移
			ifbox=true;//攻击结束后
			if(myAnimation["backByHit"].normalizedTime<0.2f){
				controller.Move(myTransform.forward*Time.deltaTime*8);
			}
		}
		else if(myAnimation.IsPlaying("backByHit")==true&&myAnimation["backByHit"].normalizedTime>=1){
			if(MagicByHitID==1){//删除被击打的效果
				DeleteMagicHit();
			}
			myAnimation.Play("idle");
		}
		else if(myAnimation.IsPlaying("hit")==true&&myAnimation["hit"].normalizedTime<1.0f){//进入普通攻击
			ifStarFront=true;//恢复和摄像机相对转向
			if(myAnimation["hit"].normalizedTime<0.2f){
				// During the first 20% of the swing the enemy keeps turning to the hero; after
				// that its facing stays fixed for the strike.
				myTransform.LookAt(player.transform.position);//一直保持朝向英雄
			}
			//攻击框的事件只在动画第50％之后发生
			if(myAnimation["hit"].normalizedTime>0.5f&&ifbox==true){
				Vector3 boxOffset=new Vector3(0.1f,1.5f,0);
				Vector3 boxPosition=myTransform.position+boxOffset;
				Vector3 boxDirection=myTransform.forward;
				Vector3 scale=new Vector3(1,3.0f,1.5f);
				// The box sits 1.5 units up, is scaled 1 by 3 by 1.5 and faces the enemy's
				// forward. Clearing ifbox right after keeps it to one box per swing.
				GameObject playerHitBox=NPCHitBoxGamePoolScript.SpawnGameObject(boxPosition,boxDirection,1,scale,zeroPosition,myLevel);
				playerHitBoxScript=playerHitBox.GetComponent<PlayerHitBox>();
				playerHitBoxScript.SetID(10);//表示是女人级别的攻击框
				playerHitBoxScript.SetLevel(myLevel);//对级别的设置非常重要
				ifbox=false;//关闭攻击函数判断
			}
		}
		//如果到100％动画就循环到下一时，这时候的状况重新变化
		else if(myAnimation.IsPlaying("hit")==true&&myAnimation["hit"].normalizedTime>=1.0f){
			ifStarFront=true;//恢复和摄像机相对转向
			ifbox=true;//标记攻击函数判断为关闭
			myAnimation.Play("idle");
		}
		else{//其他情况就播放其他动画
			ifStarFront=true;//恢复和摄像机相对转向
			ifbox=true;//标记攻击函数判断为关闭
			Vector3 targetPosition=player.transform.position;
			float distance=Vector3.Distance(myTransform.position,targetPosition);
			
			// Each step is the whole offset times deltaTime/5, so speed grows with distance. At 10
			// units away it covers about 2 units per second, and in this band never less than 1.4.
			if(distance>7){//如果距离主机很远，快速移动			
				myTransform.LookAt(player.transform);	
				moveDirection=targetPosition-transform.position;
				controller.Move(moveDirection*Time.deltaTime/5);
				myAnimation.Play("walk");
			}
			else if(distance>5){//距离一般靠近
				
				Quaternion quat=Quaternion.LookRotation(targetPosition-myTransform.position,Vector3.up);
				myTransform.rotation=Quaternion.Slerp(myTransform.rotation,quat,Time.deltaTime*20);
				moveDirection=targetPosition-transform.position;
				controller.Move(moveDirection*Time.deltaTime/5);
				
				myAnimation.Play("walk");
			}
			else if(distance<=5){//两者距离足够近就取消掉追逐
				//判断怪物是否朝向英雄
				Vector3 forward=myTransform.TransformDirection(Vector3.forward);
				Vector3 toOther=player.transform.position-myTransform.position;
				// forward is unit length but toOther is not, so the dot is the hero's distance
				// along the facing. More than 0.5 units ahead starts a swing: 4 units straight
				// ahead gives 4, while a hero at right angles or behind gives 0 or less.
				angle=Vector3.Dot(forward,toOther);
				if(angle>0.5f){
					if(myAnimation.isPlaying==true){
						//进行普通攻击
						myAnimation.CrossFade("hit");
					}
					else{
						//进行普通攻击
						myAnimation.Play("hit");
					}
				}else{
					//进行追逐
					Quaternion quat=Quaternion.LookRotation(targetPosition-myTransform.position,Vector3.up);
					myTransform.rotation=Quaternion.Slerp(myTransform.rotation,quat,Time.deltaTime*20);
					myAnimation.Play("walk");
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider other){
		//判断被英雄击中
		if(other.tag=="playerHitBox"&&nowHpOfEmpty>0){
			//当前的朝向和英雄的向量夹角
			Vector3 forward=myTransform.TransformDirection(Vector3.forward);
			Vector3 toOther=player.transform.position-myTransform.position;
			angle=Vector3.Dot(forward,toOther);
			
			//根据盒子挨打的效果定
			if(angle<0){
				myAnimation.Stop();
				myAnimation.Play("backByHit");
			}
			else{
				myAnimation.Stop();
				myAnimation.Play("frontByHit");
			}
			//播放挨打音效
			audio_byHurt.Play();
			//数字的效果
			HurtNum();
		}
	}
	
	/// <summary>
	/// Resets everything a pooled foe changed while dying; the material swap back to opaque comes
	/// before the colour and texture, which go on the material shown.
	/// </summary>
	public void SetLevel(int level){
		myLevel=level;
		color.a=1;
		// A reused enemy idles for 2 seconds before acting.
		thisTime=2.0f;
		shadow.active=true;
		mybody.renderer.material=feitoumingMaterial;//设置材料球
		mybody.renderer.material.color=color;
		ifDisapper2=false;
		empty1.setLevel(myLevel);
		empty1.fullBlood();
		// HP is read back after fullBlood, so the cached value is the refilled one.
		nowHpOfEmpty=empty1.getEmptyBloodNow();
		
		SetTexture();
	}
	
	public void SetTexture(){
		// Levels up to 60 use texture1, 61 to 65 texture2 and 66 to 70 texture3; for example,
		// level 63 gets texture2. Above 70 the current texture stays.
		if(myLevel<=60){
			mybody.renderer.material.mainTexture=texture1;
			return ;
		}
		if(myLevel<=65){
			mybody.renderer.material.mainTexture=texture2;
			return ;
		}
		if(myLevel<=70){
			mybody.renderer.material.mainTexture=texture3;
			return ;
		}
	}
}
