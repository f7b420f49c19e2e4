/*
 * Drives a pooled melee enemy through idling, winding up, chasing, swinging, reeling from hits,
 * falling, dropping coins, fading out and returning to its pool. Update is a per-frame state
 * machine keyed on a countdown timer, the cached hit points, which clip is playing and how far
 * that clip has run. OnTriggerEnter starts the hit reaction, and HurtNum shows the damage number
 * and effects. SetLevel restores health, alpha, timer, materials and texture each time the object
 * is reused.
 */
using UnityEngine;

public class WoodManScript : MonoBehaviour {
	
	private emptyManager empty1;
	
	
	public AudioSource audio_byHurt;
	
	private battle g_battle;
	
	private CharacterController controller;
	
	/// <summary>
	/// Spawn countdown in seconds: above 1 it idles, above 0 it plays beginMove, and at 0 or below
	/// the chase and attack logic runs.
	/// </summary>
	private float thisTime = 2f;
	
	private GameObject player;
	
	private Transform myTransform;
	
	private Vector3 moveDirection = new Vector3(0, 0, 0);
	
	private GameObject myCameraObject;
	
	private Transform myCamera;
	
	private int gravity = 15;
	
	
	
	private GamePool smallWhiteMagic;
	
	private GamePool Magic_ByHitGamePool;
	
	private int MagicNum_byHit = 1;
	
	private GameObject Magic_ByHit;
	
	private SuperSprite MagicScript;
	
	/// <summary>
	/// 1 when Magic_ByHit holds a pooled effect that DeleteMagicHit must return; 0 after the small
	/// white effect, whose object is not stored.
	/// </summary>
	private int MagicByHitID;
	
	private Vector3 myBloodNumPosition = new Vector3(0,3.5f,1);
	
	private GamePool npcBloodNum;
	
	private NpcBloodNum npcBloodNumScript;
	
	private GamePool NPCHitBoxGamePoolScript;
	
	private PlayerHitBox playerHitBoxScript;
	
	private bool ifStarFront = true;
	
	/// <summary>
	/// Toggles so that the coin drop and the death report each happen once per death: it is cleared
	/// on the first fall frame and set again when the fall completes.
	/// </summary>
	private bool ifDropCoin = true;
	
	private int myLevel=1;
	
	private bool ifDisapper = false;
	
	private bool ifDisapper2 = false;
	
	private Color color;
	
	public GameObject mybody;
	
	public GameObject shadow;
	
	private Vector3 zeroPosition = new Vector3(0,0,0);
	
	private bool ifbox = true;
	
	/// <summary>
	/// Dot product of the facing direction with the unnormalized vector to the player; both the
	/// attack check and the knockback direction use it.
	/// </summary>
	private float angle;
	
	void Awake () {
		empty1 = new emptyManager();
		g_battle = battle.getBattle();
		color = mybody.renderer.material.color;	
	}
	
	// Use this for initialization
	void Start () {
		myTransform = transform;
		controller = GetComponent<CharacterController>();
		woodManGamePool = ChinaEnemyControl.chinaEnemyControlScript.GetWoodManGamePool ();
		myCameraObject = AllControl.myCamera;
		myCamera  = myCameraObject.GetComponent<Transform>();
		player = AllControl.player;
		SetTexture();
		nowHpOfEmpty = empty1.getEmptyBloodNow();
		
		// Clips not listed here stay Once; looped clips keep counting normalizedTime past 1, and
		// the end-of-clip checks in Update rely on that.
		animation.wrapMode = WrapMode.Once;
		
		animation["idle"].wrapMode = WrapMode.Loop;
		animation["beginMove"].wrapMode = WrapMode.Loop;
		animation["hit"].wrapMode = WrapMode.Loop;
		animation["byHit"].wrapMode = WrapMode.Loop;
		animation["fall"].wrapMode = WrapMode.Loop;
		
		animation["byHit"].speed = 2;
		animation["run"].speed = 1;
		animation["hit"].speed = 1;
		
		smallWhiteMagic = AllControl.star_baotu_1GamePool;
		Magic_ByHitGamePool = AllControl.magic_ByHitGamePool;
		
		NPCHitBoxGamePoolScript = AllControl.NPChitBoxGamePool;
		
		MagicNum_byHit = AllControl.MagicNum_byHitEnemy;
		
		npcBloodNum = AllControl.npcHurtBloodGamePool;
	}
	
	void DeleteMagicHit(){
		if(MagicByHitID==1&&Magic_ByHit.active){
			Magic_ByHitGamePool.KillTorpedo(Magic_ByHit);
		}
	}
	
	void HurtNum(){
		// Element 0 picks the presentation (1 shows a plain number, any other value prefixes it
		// with CRITICAL) and element 1 is the number shown.
		int[] hurtByPerson = g_battle.getHurtByPerson(empty1);
		
		GameObject npcBloodNumObject = npcBloodNum.MagicByHitGameObject(myTransform.position+myBloodNumPosition,myCamera.forward);
		npcBloodNumScript =  npcBloodNumObject.GetComponent<NpcBloodNum>();
		if(hurtByPerson[0]==1){
			npcBloodNumScript.SetMyNum(hurtByPerson[1].ToString());
		}
		else{
			npcBloodNumScript.SetMyNum("CRITICAL"+hurtByPerson[1]);
		}
		nowHpOfEmpty = empty1.getEmptyBloodNow();
		if(MagicNum_byHit==0&&hurtByPerson[0]==1){
			Vector3 magicOffset = new Vector3(0,3,1);
			Vector3 magicPosition = myTransform.position + magicOffset;
			smallWhiteMagic.MagicByHitGameObject(magicPosition,myCamera.forward);
			MagicByHitID=0;
		}
		else if(MagicNum_byHit==1&&hurtByPerson[0]==1){
			ShowMagicByHit(0);
			MagicByHitID=1;
		}
		else if(MagicNum_byHit==2||hurtByPerson[0]==2){
			ShowMagicByHit(1);
			MagicByHitID=1;
		}
		else if(MagicNum_byHit==3||hurtByPerson[0]==3){
			ShowMagicByHit(2);
			MagicByHitID=1;
		}
	}
	
	void ShowMagicByHit(int num){
		Vector3 magicOffset = new Vector3(0,3,1);
		Vector3 magicPosition = myTransform.position + magicOffset;
		Magic_ByHit = Magic_ByHitGamePool.MagicByHitGameObject(magicPosition,myCamera.forward);
		MagicScript = Magic_ByHit.GetComponent<SuperSprite>();
		MagicScript.DoAnim(num);
	}
	
	// Update is called once per frame
	void Update () {
		if(ifDisapper){
			// Alpha falls by 2 per second, so a fully opaque body fades out in about half a second
			// while all other behaviour is skipped.
			if(mybody.renderer.material.color.a>0){
				color.a -= Time.deltaTime*2;
				mybody.renderer.material.color = color;
				return ;
			}
			
		}
		if(ifDisapper){
			// Once alpha is below zero, the object is hidden and returned to the pool; ifDisapper2
			// then stops Update until SetLevel clears it.
			if(mybody.renderer.material.color.a<0){
				shadow.active = false;
				ifDisapper2 = true;
				ifDisapper = false;
				woodManGamePool.KillTorpedo(gameObject);
				return ;
			}
		}
		
		if(ifDisapper2){
			return ;
		}
		thisTime -= Time.deltaTime;
		if(nowHpOfEmpty<=0){
			animation.Play("fall");
			
		}
		
		else if(nowHpOfEmpty>0&&thisTime>1){
			animation.Play("idle");
		}else if(nowHpOfEmpty>0&&thisTime>0){
			animation.Play("beginMove");
		}
		else if(nowHpOfEmpty>0&&thisTime<=0)
		{
			myTransform.Translate(1.0f,0f,0f);
			myTransform.Translate(-1.0f,0f,0f);
			if(controller.isGrounded)
			{
        		Vector3 targetDir = player.transform.position;
        		Quaternion wantedRotation = Quaternion.LookRotation(targetDir - myTransform.position, Vector3.up);
            	
            	myTransform.rotation = Quaternion.Slerp(myTransform.rotation, wantedRotation,Time.deltaTime*6);
            	
            	// This vector is unnormalized, and the Move below scales it by deltaTime/2, so
            	// speed is half the distance per second: 10 units away gives 5 units per second.
            	moveDirection = targetDir - transform.position;
            }
			else{
				moveDirection.y -= gravity*Time.deltaTime;
			}
			if(Vector3.Distance(myTransform.position,player.transform.position)>3){
				controller.Move(moveDirection * Time.deltaTime/2);
				if(animation.isPlaying){
					animation.CrossFade("run");
				}
				else{
					animation.Play("run");
				}
			}
			else{
				Vector3 forward = myTransform.TransformDirection(Vector3.forward);
				
				Vector3 dir = player.transform.position - myTransform.position;
				
				angle = Vector3.Dot(forward,dir);
				
				// Because dir is not normalized, the threshold depends on distance: at 2 units, a
				// swing starts once the cosine of the angle exceeds 0.25.
				if(angle<0.5f){
					Vector3 targetDir = player.transform.position;
	        		Quaternion wantedRotation = Quaternion.LookRotation(targetDir - myTransform.position, Vector3.up);
	            	
	            	myTransform.rotation = Quaternion.Slerp(myTransform.rotation, wantedRotation,Time.deltaTime*1.0f);
	            	
	            	moveDirection = targetDir - transform.position;
				}
				else if(angle>0.5f){
						if(animation.isPlaying){
							animation.CrossFade("hit");
						}
						else{
							animation.Play("hit");
						}	
				}
			}
		}
		
		// Early fall frames drop coins and show effect frame 2 once; after the clip completes, the
		// fade starts and the death is reported once.
		if(animation.IsPlaying("fall")&&animation["fall"].normalizedTime<1){
			if(ifDropCoin){
				DeleteMagicHit();
				ShowMagicByHit(2);
				AllControl.DropCoin(myLevel,myTransform.position);
				ifDropCoin = false;
			}
			ifbox = true;
		}
		else if(animation.IsPlaying("fall")&&animation["fall"].normalizedTime>=1){
			ifDisapper = true;
			mybody.renderer.material = toumingMaterial;
			if(!ifDropCoin){
				DeleteMagicHit();
				ChinaEnemyControl.chinaEnemyControlScript.PlusWoodManDeath();
				ifDropCoin = true;
			}
		}
		else if(animation.IsPlaying("byHit")&&animation["byHit"].normalizedTime<1){
			ifbox = true;
			// Knocked back at 10 units per second during the first half of the reaction, away from
			// the player when the player was in front (angle at least 0).
			if(animation["byHit"].normalizedTime<0.5f){
				if(angle>=0){
					controller.Move(-myTransform.forward * Time.deltaTime*10);
				}
				else if(angle<0){
					controller.Move(myTransform.forward * Time.deltaTime*10);
				}
			}
		}
		else if(animation.IsPlaying("byHit")&&animation["byHit"].normalizedTime>=1){
			if(MagicByHitID==1){
				DeleteMagicHit();
			}
			animation.Play("idle");
		}
		else if(animation.IsPlaying("hit")&&animation["hit"].normalizedTime<1){
			ifStarFront = true;
			
			if(animation["hit"].normalizedTime<0.2f){
				myTransform.LookAt(player.transform.position);
			}
			// Late in the swing, a single hit box of scale (1, 3, 1.5) is spawned in front, tagged
			// with ID 10 and this level.
			if(animation["hit"].normalizedTime>0.7f&&ifbox){
				
				Vector3 boxOffset = new Vector3(0.1f,1.5f,0);
				Vector3 boxPosition = myTransform.position + boxOffset;
				Vector3 boxDirection = myTransform.forward;
				Vector3 scale = new Vector3(1,3,1.5f);
				
				GameObject box1 = NPCHitBoxGamePoolScript.SpawnGameObject(boxPosition,boxDirection,1,scale,zeroPosition,myLevel);
				playerHitBoxScript = box1.GetComponent<PlayerHitBox>();
				playerHitBoxScript.SetID(10);
				playerHitBoxScript.SetLevel(myLevel);
				ifbox = false;
			}
		}
		
		else if(animation.IsPlaying("hit")&&animation["hit"].normalizedTime>=1f){
			ifStarFront = true;
			ifbox = true;
			animation.Play("idle");
			
		}
		else if(animation.IsPlaying("run")){
			ifStarFront = true;
			ifbox = true;
		}
	}
	private int nowHpOfEmpty = 1;
	
	void OnTriggerEnter (Collider other) {
		// Only live enemies react; the angle recomputed here steers the knockback in Update.
		if (other.tag == "playerHitBox"&&nowHpOfEmpty>0) {
			
			animation.Stop();
			animation.Play("byHit");
			Vector3 forward = myTransform.TransformDirection(Vector3.forward);
			
			Vector3 dir = player.transform.position - myTransform.position;
			
			angle = Vector3.Dot(forward,dir);
			
			audio_byHurt.Play();
			HurtNum();
		}
	}
	
	private GamePool woodManGamePool;
	
	public Texture2D texture1;
	public Texture2D texture2;
	public Texture2D texture3;
	public Material toumingMaterial;
	public Material feitoumingMaterial;
	/// <summary>
	/// Resets a pooled instance for reuse; the opaque material is assigned before its color and
	/// texture are set, so both apply to the new material.
	/// </summary>
	public void SetLevel(int level){
		myLevel = level;
		color.a = 1;
		thisTime = 2f;
		shadow.active = true;
		mybody.renderer.material = feitoumingMaterial;
		mybody.renderer.material.color = color;
		ifDisapper2 = false;
		empty1.setLevel(myLevel);
		empty1.fullBlood();
		nowHpOfEmpty = empty1.getEmptyBloodNow();
		SetTexture();
	}
	
	public void SetTexture(){
		// Levels up to 35 use texture1, 36 to 40 use texture2 and 41 to 45 use texture3; higher
		// levels keep whatever texture the material already has.
		if(myLevel<=35){
			mybody.renderer.material.mainTexture = texture1;
		}
		else if(myLevel<=40){
			mybody.renderer.material.mainTexture = texture2;
		}
		else if(myLevel<=45){
			mybody.renderer.material.mainTexture = texture3;
		}
	}
}
