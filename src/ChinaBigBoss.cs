/*
 * Drives one pooled boss enemy that chases the player, picks a fire attack or a two-strike melee
 * when close, reacts to player hit boxes, and fades out and returns to its pool after dying. Start
 * fetches shared pools, the camera and the player from AllControl. Update applies gravity and runs
 * the death fade, then calls AnimationControl, which branches each frame on the clip that is
 * playing. OnTriggerEnter starts a hit reaction and calls HurtNum, which applies damage through
 * battle on the emptyManager and spawns damage numbers and hit effects. Flags carry state between
 * them: ifbox1, ifbox2 and ifFire guard one-shot spawns per clip, MagicByHitID tracks a held hit
 * effect, and ifDisapper and ifDisapper2 mark the fade and the hidden state that SetLevel clears
 * on respawn.
 */
using UnityEngine;

public class ChinaBigBoss : MonoBehaviour {
	public AudioSource audio_byHurt;
	public AudioSource auido_hit;
	public AudioSource auido_walk;
	/// <summary>
	/// Holds the fall speed in y while airborne, but the chase step overwrites the whole vector
	/// with the offset to the player.
	/// </summary>
	private Vector3 moveDirection = Vector3.zero;
	private int gravity = 15;
	private emptyManager empty1;
	
	private battle g_battle;
	private CharacterController controller;
	private GameObject player;
	private Transform myTransform;
	
	private GameObject myCameraObject;
	private Transform myCamera;
	//	is small magic
	private GamePool smallWhiteMagic;
	//	magic hit 
	private GamePool Magic_ByHitGamePool;
	private GameObject Magic_ByHit;
	private SuperSprite MagicScript;
	private int MagicByHitID;
	
	//	blood num
	private GamePool npcBloodNum;
	private NpcBloodNum npcBloodNumScript;
	//	hit box
	private GamePool NPChitBoxGamePoolScript;
	private PlayerHitBox playerHitBoxScript;
	
	int MagicNum_byHit = 1;
	/// <summary>
	/// Offset added to the boss position where damage numbers appear, 3.5 units up and 1 forward in
	/// world axes.
	/// </summary>
	private Vector3 myBloodNumPosition = new Vector3 (0, 3.5f, 1);
	
	private bool ifStarFront = true;
	private bool ifDropCoin = true;
	/// <summary>
	/// Level used for coin drops and hit boxes until SetLevel replaces it.
	/// </summary>
	private int myLevel = 70;
	/// <summary>
	/// One-shot guards: each is cleared when its hit box spawns and set again early in the next
	/// play of the clip, so a box spawns once per swing.
	/// </summary>
	private bool ifbox1 = true;
	private bool ifbox2 = true;
	private	bool ifFire = true;
	
	public GameObject fire;
	private GameObject myFire;
	
	/// <summary>
	/// ifDisapper is true while the body fades out after death; ifDisapper2 is true once fully
	/// faded, keeping the boss inert until SetLevel.
	/// </summary>
	private bool ifDisapper;
	private bool ifDisapper2;
	private Color color;
	public GameObject mybody;
	public GameObject shadow;
	
	private float angle;
	
	private GamePool chinaBigBossGamePool;
	/// <summary>
	/// Cached copy of the emptyManager's current HP; it is refreshed after each hit and on
	/// SetLevel, and zero or less means dead.
	/// </summary>
	private int nowHpOfEmpty = 1;
	
	private Vector3 zeroPosition = new Vector3 (0, 0, 0);
	
	public Material toumingMaterial;
	public Material feitoumingMaterial;
	
	void Awake () {
		empty1 = new emptyManager ();
		
		g_battle = battle.getBattle ();

		// The color is copied once so the fade can lower its alpha and write it back to the
		// material each frame.
		color = mybody.renderer.material.color;
	}
	
	void Start () {
		myTransform = transform;
		controller = GetComponent (typeof(CharacterController)) as CharacterController;
		// The pool this boss came from; the end of the death fade hands the object back to it.
		chinaBigBossGamePool = ChinaEnemyControl.chinaEnemyControlScript.GetChinaBoss2GamePool ();
		nowHpOfEmpty = empty1.getEmptyBloodNow ();
		
		animation.wrapMode = WrapMode.Loop;
		// ClampForever keeps these clips playing on their last frame, so IsPlaying stays true and
		// normalizedTime reaches 1, which the end-of-clip branches in AnimationControl rely on.
		animation["frontByHit"].wrapMode = WrapMode.ClampForever;
		animation["backByHit"].wrapMode = WrapMode.ClampForever;
		animation["fall"].wrapMode = WrapMode.ClampForever;
		
		animation["walk"].speed = 0.6f;
		animation["hit1"].speed = 1;
		animation["hit2"].speed = 1;
		animation["fire"].speed = 1;
		
		smallWhiteMagic = AllControl.star_baotu_1GamePool;
		Magic_ByHitGamePool = AllControl.magic_ByHitGamePool;
		NPChitBoxGamePoolScript = AllControl.NPChitBoxGamePool;
		
		// Picks which hit effect HurtNum shows; see the branches there.
		MagicNum_byHit = AllControl.MagicNum_byHitEnemy;
		
		npcBloodNum = AllControl.npcHurtBloodGamePool;
		myCameraObject = AllControl.myCamera;
		myCamera = myCameraObject.GetComponent (typeof(Transform)) as Transform;
		player = AllControl.player;
	}
	
	void Update () {
		// Alpha drops by 2 per second, so a full fade from 1 takes about half a second, around 30
		// frames at 60 fps; the early return skips movement and AI during the fade.
		if (ifDisapper) {
			if (mybody.renderer.material.color.a > 0) {
				color.a -= Time.deltaTime * 2;
				mybody.renderer.material.color = color;
				return;
			}
		}
		// Once alpha has gone below zero the boss hides its shadow, marks itself hidden and goes
		// back to its pool.
		if (ifDisapper) {
			if (mybody.renderer.material.color.a < 0) {
				shadow.active = false;
				ifDisapper2 = true;
				ifDisapper = false;
				chinaBigBossGamePool.KillTorpedo (gameObject);
				return;
			}
		}
		if (ifDisapper2)
			return;
		// A dead boss keeps the fall clip playing and neither falls under gravity nor runs the
		// chase logic, since those only run while fall is not playing.
		if (nowHpOfEmpty <= 0) {
			animation.Play ("fall");
		} else if (!controller.isGrounded) {
			// Only the fall speed is moved here, scaled by the frame time; the chase step below
			// moves the boss toward the player.
			moveDirection.y -= gravity * Time.deltaTime;
			controller.Move (Vector3.up * moveDirection.y * Time.deltaTime);
		}
		AnimationControl ();
	}
	
	void DeleteMagicHit () {
		Magic_ByHitGamePool.KillTorpedo (Magic_ByHit);
		MagicByHitID = 0;
	}
	
	void HurtNum () {
		// Damage is applied through battle to the emptyManager; result[0] is 1 for a normal hit,
		// and any other value makes the number shown with a CRITICAL prefix, while result[1] is
		// the amount shown.
		int[] result = g_battle.getHurtByPerson (empty1);
		GameObject bloodNumGameObject;
		bloodNumGameObject = npcBloodNum.MagicByHitGameObject (myTransform.position + myBloodNumPosition, myCamera.forward);
		npcBloodNumScript = bloodNumGameObject.GetComponent (typeof(NpcBloodNum)) as NpcBloodNum;
		if (result [0] == 1) {
			npcBloodNumScript.SetMyNum (result [1].ToString ());
		} else {
			npcBloodNumScript.SetMyNum ("CRITICAL" + result [1]);
		}
		nowHpOfEmpty = empty1.getEmptyBloodNow ();
		// MagicByHitID records whether a pooled hit effect is held (1), so the end of a hit
		// reaction only returns to the pool what this boss took from it; a new hit first returns
		// the effect of the one before.
		if (MagicByHitID == 1) {
			DeleteMagicHit ();
		}
		// The effect style from AllControl and the hit kind together choose the effect; for
		// example style 1 with result[0] 2 fails the first two tests and matches the third,
		// showing animation 1. Style 0 effects come from another pool and are not tracked, so
		// MagicByHitID stays 0.
		if (MagicNum_byHit == 0 && result [0] == 1) {
			Vector3 magicPosition = new Vector3 (0, 3, 1);
			Vector3 bloodPosition = myTransform.position + magicPosition;
			smallWhiteMagic.MagicByHitGameObject (bloodPosition, myCamera.forward);
			MagicByHitID = 0;
		} else if (MagicNum_byHit == 1 && result [0] == 1) {
			ShowMagicByHit (0);
			MagicByHitID = 1;
		} else if (MagicNum_byHit == 2 || result [0] == 2) {
			ShowMagicByHit (1);
			MagicByHitID = 1;
		} else if (MagicNum_byHit == 3 || result [0] == 3) {
			ShowMagicByHit (2);
			MagicByHitID = 1;
		}
	}
	
	/// <summary>
	/// Spawns a pooled effect 3 units up and 1 forward of the boss, facing along the camera, and
	/// plays animation num on it; callers set MagicByHitID themselves.
	/// </summary>
	void ShowMagicByHit (int num) {
		Vector3 position = new Vector3 (0, 3, 1);
		Vector3 bloodPosition = myTransform.position + position;
		Magic_ByHit = Magic_ByHitGamePool.MagicByHitGameObject (bloodPosition, myCamera.forward);
		MagicScript = Magic_ByHit.GetComponent (typeof(SuperSprite)) as SuperSprite;
		MagicScript.DoAnim (num);
	}
	
	/// <summary>
	/// Exactly one branch runs per frame, chosen by which clip is playing and whether it has
	/// reached its end; when none of the listed clips is playing, the last branch chases the player
	/// or starts an attack.
	/// </summary>
	void AnimationControl () {
		if (animation.IsPlaying ("fall")) {
			// On the first fall frame, any held hit effect is returned, coins drop for the boss's
			// level and a death effect is held until the fall clip ends.
			if (ifDropCoin) {
				if (MagicByHitID == 1) {
					DeleteMagicHit ();
				}
				AllControl.DropCoin (myLevel, myTransform.position);
				ShowMagicByHit (1);
				MagicByHitID = 1;
				ifDropCoin = false;
			}
			// When the fall clip ends, the fade in Update takes over and the transparent material
			// is set so alpha can show.
			if (animation["fall"].normalizedTime >= 1) {
				ifDisapper = true;
				mybody.renderer.material = toumingMaterial;
				// ifDropCoin is false here after the first fall frame, and setting it back to true
				// both blocks a second death count and rearms the coin drop for the next spawn
				// from the pool. The death effect goes back to its pool here.
				if (!ifDropCoin) {
					DeleteMagicHit ();
					ChinaEnemyControl.chinaEnemyControlScript.PlusChinaBoss2Death ();	
					ifbox1 = true;
					ifbox2 = true;
					ifDropCoin = true;
				}
			}
		} else if (animation.IsPlaying ("frontByHit") && animation["frontByHit"].normalizedTime < 1) {
			ifbox1 = true;
			ifbox2 = true;
			ifFire = true;
			// During the first fifth of the reaction the boss is pushed backward at 8 units per
			// second; backByHit below pushes it forward instead, away from a hit from behind.
			if (animation["frontByHit"].normalizedTime < 0.2f) {
				controller.Move (-myTransform.forward * Time.deltaTime * 8);
			}
			if (ifStarFront) {
				ifStarFront = false;
			}
		} else if (animation.IsPlaying ("frontByHit") && animation["frontByHit"].normalizedTime >= 1) {
			// The reaction has finished: the held effect is returned and the boss goes to idle,
			// which hands control back to the chase branch on the next frame.
			ifStarFront = true;
			ifFire = true;
			if (MagicByHitID == 1) {
				DeleteMagicHit ();
			}
			ifbox1 = true;
			animation.Play ("idle");
		} else if (animation.IsPlaying ("backByHit") && animation["backByHit"].normalizedTime < 1) {
			ifbox1 = true;
			ifbox2 = true;
			ifFire = true;
			if (animation["backByHit"].normalizedTime < 0.2f) {
				controller.Move (myTransform.forward * Time.deltaTime * 8);
			}
		} else if (animation.IsPlaying ("backByHit") && animation["backByHit"].normalizedTime >= 1) {
			if (MagicByHitID == 1) {
				DeleteMagicHit ();
			}
			animation.Play ("idle");
		} else if (animation.IsPlaying ("hit1") && animation["hit1"].normalizedTime < 1) {
			ifStarFront = true;
			if (animation["hit1"].normalizedTime < 0.1f) {
				ifbox1 = true;
			}
			// The strike lands past 60% of the clip; the spawn parameters place a box from the
			// boss's side, and SetID and SetLevel tag it for the receiving code.
			if (animation["hit1"].normalizedTime > 0.6f && ifbox1) {
				auido_hit.Play ();
				Vector3 offset = new Vector3 (0.1f, 1.5f, 0);
				Vector3 offsetPosition = myTransform.position + offset;
				Vector3 noRotationForward = -myTransform.right;
				Vector3 bonxingLocalPosition = new Vector3 (0.1f, 3.5f, 4.7f);
				Vector3 bonxingSize = new Vector3 (0, 0, 0.85f);
				
				GameObject NPChitBox = NPChitBoxGamePoolScript.SpawnGameObject (offsetPosition, noRotationForward, 10, bonxingLocalPosition, bonxingSize, myLevel);
				playerHitBoxScript = NPChitBox.GetComponent (typeof(PlayerHitBox)) as PlayerHitBox;
				playerHitBoxScript.SetID (22);
				playerHitBoxScript.SetLevel (myLevel);
				
				ifbox1 = false;
			}
		} else if (animation.IsPlaying ("hit1") && animation["hit1"].normalizedTime >= 1) {
			ifbox1 = true;
			ifbox2 = true;
			ifStarFront = true;
			ifFire = true;
			animation.Play ("idle");
		} else if (animation.IsPlaying ("hit2") && animation["hit2"].normalizedTime < 1) {
			ifStarFront = true;
			if (animation["hit2"].normalizedTime < 0.1f) {
				ifbox1 = true;
				ifbox2 = true;
			}
			// hit2 spawns two boxes per play: one at 30% facing left with ID 22 guarded by ifbox2,
			// then one at 70% facing right with ID 23 guarded by ifbox1.
			if (animation["hit2"].normalizedTime > 0.3f && ifbox2) {
				auido_hit.Play ();
				Vector3 offset = new Vector3 (0.1f, 1.5f, 0);
				Vector3 offsetPosition = myTransform.position + offset;
				Vector3 noRotationForward = -myTransform.right;
				Vector3 bonxingLocalPosition = new Vector3 (0.1f, 3.5f, 4.7f);
				Vector3 bonxingSize = new Vector3 (0, 0, 0.85f);
				
				GameObject NPChitBox = NPChitBoxGamePoolScript.SpawnGameObject (offsetPosition, noRotationForward, 10, bonxingLocalPosition, bonxingSize, myLevel);
				playerHitBoxScript = NPChitBox.GetComponent (typeof(PlayerHitBox)) as PlayerHitBox;
				playerHitBoxScript.SetID (22);
				playerHitBoxScript.SetLevel (myLevel);
				
				ifbox2 = false;
			}
			
			if (animation["hit2"].normalizedTime > 0.7f && ifbox1) {
				auido_hit.Play ();
				Vector3 offset = new Vector3 (0.1f, 1.5f, 0);
				Vector3 offsetPosition = myTransform.position + offset;
				Vector3 noRotationForward = myTransform.right;
				Vector3 bonxingLocalPosition = new Vector3 (0.1f, 3.5f, 4.7f);
				Vector3 bonxingSize = new Vector3 (0, 0, 0.85f);
				
				GameObject NPChitBox = NPChitBoxGamePoolScript.SpawnGameObject (offsetPosition, noRotationForward, 10, bonxingLocalPosition, bonxingSize, myLevel);
				playerHitBoxScript = NPChitBox.GetComponent (typeof(PlayerHitBox)) as PlayerHitBox;
				playerHitBoxScript.SetID (23);
				playerHitBoxScript.SetLevel (myLevel);
				
				ifbox1 = false;
			}
		} else if (animation.IsPlaying ("hit2") && animation["hit2"].normalizedTime >= 1) {
			ifbox1 = true;
			ifbox2 = true;
			ifStarFront = true;
			ifFire = true;
			animation.Play ("idle");
		} else if (animation.IsPlaying ("fire") && animation["fire"].normalizedTime < 1) {
			ifStarFront = true;
			if (animation["fire"].normalizedTime < 0.1f) {
				ifFire = true;
				ifbox1 = true;
			}
			// The fire object is made once per play and attached to the boss; each frame after
			// that it moves down and forward at 5 units per second in its own space, and it is
			// destroyed when the clip ends or a hit stops it.
			if (animation["fire"].normalizedTime > 0.5f) {
				Vector3 offset = new Vector3 (0, 4, 2);
				if (ifFire) {
					myFire = Instantiate (fire, myTransform.position, Quaternion.identity) as GameObject;
					myFire.transform.forward = myTransform.forward;
					myFire.transform.parent = myTransform;
					myFire.transform.localPosition = offset;
					ifFire = false;
				}
			}
			if (myFire) {
				myFire.transform.Translate (0, -Time.deltaTime * 5, Time.deltaTime * 5);
			}
			// The fire hit box spawns once past the clip's midpoint with ID 24, and unlike the
			// melee boxes it is also given this boss's object.
			if (animation["fire"].normalizedTime > 0.5f && ifbox1) {
				auido_hit.Play ();
				Vector3 offset = new Vector3 (0.1f, 1.5f, 0);
				Vector3 offsetPosition = myTransform.position + offset;
				Vector3 noRotationForward = myTransform.forward;
				Vector3 bonxingLocalPosition = new Vector3 (3.6f,3,2.3f);
				
				GameObject NPChitBox = NPChitBoxGamePoolScript.SpawnGameObject (offsetPosition, noRotationForward, 1, bonxingLocalPosition, zeroPosition, myLevel);
				playerHitBoxScript = NPChitBox.GetComponent (typeof(PlayerHitBox)) as PlayerHitBox;
				playerHitBoxScript.SetID (24);
				playerHitBoxScript.SetLevel (myLevel);
				playerHitBoxScript.SetEnemy (gameObject);
				
				ifbox1 = false;
			}
		} else if (animation.IsPlaying ("fire") && animation["fire"].normalizedTime >= 1) {
			ifbox1 = true;
			ifbox2 = true;
			// myFire is destroyed only if it exists, since a hit or an early end may have removed
			// it or it may never have spawned.
			if (myFire) {
				Destroy (myFire);
			}
			ifStarFront = true;
			ifFire = true;
			animation.Play ("idle");
		} else {
			// Chase speed scales with distance: the boss moves a tenth of its offset per second,
			// so a player 20 units away gives 2 units per second.
			Vector3 playerDirection = player.transform.position;
			float dis = Vector3.Distance (myTransform.position, playerDirection);
			ifStarFront = true;
			// Beyond 8 units the boss snaps to face the player; between 6 and 8 it turns smoothly
			// and keeps closing in.
			if (dis > 8) {
				myTransform.LookAt (player.transform);
				moveDirection = (playerDirection - myTransform.position);
				controller.Move (moveDirection * Time.deltaTime / 10);
			} else if (dis > 6) {
				Quaternion aimRotation = Quaternion.LookRotation (playerDirection - myTransform.position, Vector3.up);
				myTransform.rotation = Quaternion.Slerp (myTransform.rotation, aimRotation, Time.deltaTime * 10);
				moveDirection = (playerDirection - transform.position);
				controller.Move (moveDirection * Time.deltaTime / 10);
			} else if (dis <= 6) {
				Vector3 forward = myTransform.TransformDirection (Vector3.forward);
				Vector3 targetDir = player.transform.position - myTransform.position;
				// The forward vector is unit length but targetDir is not, so the test is distance
				// times cosine above 0.5; at 5 units any angle with cosine above 0.1 counts as
				// facing.
				angle = Vector3.Dot (forward, targetDir);
				if (angle > 0.5f) {
					myTransform.LookAt (player.transform);
					// Random.Range with ints never returns the upper bound, so rand is 0 to 8: six
					// of nine values start fire and three start hit2.
					int rand = UnityEngine.Random.Range (0, 9);
					if (rand == 0 || rand == 1 || rand == 2 || rand == 3 || rand == 4 || rand == 5) {
						if (animation.isPlaying) {
							animation.CrossFade ("fire");
						} else {
							animation.Play ("fire");
						}
					} else if (rand == 6||rand == 7||rand == 8) {
						if (animation.isPlaying) {
							animation.CrossFade ("hit2");
						} else {
							animation.Play ("hit2");
						}
					} else if(rand == 9) {
						if (animation.isPlaying) {
							animation.CrossFade ("fire");
						} else {
							animation.Play ("fire");
						}
					}
				} else {
					// A close player who is not in front is turned toward twice as fast as in the
					// 6 to 8 band, and no attack starts until the facing test passes.
					Quaternion aimRotation = Quaternion.LookRotation (playerDirection - myTransform.position, Vector3.up);
					myTransform.rotation = Quaternion.Slerp (myTransform.rotation, aimRotation, Time.deltaTime * 20);
				}
			}
		}
	}
	
	/// <summary>
	/// Resets a pooled boss for reuse: opaque alpha, shadow on, hidden flag cleared, level and full
	/// HP on the emptyManager, and the opaque material back on the body.
	/// </summary>
	public void SetLevel (int level) {
		myLevel = level;
		color.a = 1;
		shadow.active = true;
		mybody.renderer.material.color = color;
		ifDisapper2 = false;
		empty1.setLevel (myLevel);
		empty1.fullBlood ();
		nowHpOfEmpty = empty1.getEmptyBloodNow ();
		mybody.renderer.material = feitoumingMaterial;
	}
	
	
	void OnTriggerEnter (Collider other) {
		// Only player hit boxes count, and only while HP is above zero, so a dying boss takes no
		// further hits.
		if (other.tag == "playerHitBox" && nowHpOfEmpty > 0) {
			Vector3 forward = myTransform.TransformDirection (Vector3.forward);
			Vector3 targetDir = player.transform.position - myTransform.position;
			angle = Vector3.Dot (forward, targetDir);
			// Being hit does not interrupt hit2, so its two strikes still finish; taking a hit
			// from behind (negative dot) plays backByHit, and any other hit plays frontByHit. The
			// hit ends a fire attack, so its fire goes with it.
			if (!animation.IsPlaying ("hit3") && !animation.IsPlaying ("hit2")) {
				if (myFire) {
					Destroy (myFire);
				}
				// A negative dot means the player stands behind the boss; Stop before Play makes
				// the reaction start from its first frame.
				if (angle < 0) {
					animation.Stop ();
					animation.Play ("backByHit");
				} else {
					animation.Stop ();
					animation.Play ("frontByHit");
				}
				audio_byHurt.Play ();
				HurtNum ();
			}
		}
	}
}
