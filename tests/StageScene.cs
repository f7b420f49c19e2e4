/*
 * Builds in code the objects a stage scene would load: plain and prefab objects with components
 * added in order, GUITextures anchored at the screen's centre, and pools that each hold one
 * prefab. Build creates every pool and inspector object first. It then fills AllControl's fields
 * while its object is inactive, by direct assignment and, for groups of like-named fields, by
 * reflection. It returns AllControl still asleep, so Start must follow Build, and tests may wire
 * other scripts in between. Touch and the pixel points then drive AllControl's buttons.
 */
using System;
using UnityEngine;

/// <summary>
/// A stage scene as the tests build it: AllControl with the objects its inspector fields hold, the HUD,
/// the pools with their prefabs under the names the scripts look up, and the fighters' prefabs.
/// Screen-anchored pictures sit at the screen's centre (480, 320), where AllControl's insets place them.
/// </summary>
static class StageScene {
	/// <summary>
	/// Each listed component type is added in the order given; an empty list gives a bare named
	/// object.
	/// </summary>
	public static GameObject Obj(string name, params Type[] parts) {
		GameObject go = new GameObject(name);
		foreach (Type t in parts) go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// Same as Obj, but starts from Engine.Prefab's object, which the pools below are given as
	/// their prefab.
	/// </summary>
	public static GameObject Prefab(string name, params Type[] parts) {
		GameObject go = Engine.Prefab(name);
		foreach (Type t in parts) go.AddComponent(t);
		return go;
	}

	// A script whose fields are set before it wakes, as a loaded scene's are.
	public static T Asleep<T>(string name) where T : MonoBehaviour {
		GameObject go = new GameObject(name);
		// Deactivating before AddComponent holds back the script's Awake until Start reactivates
		// the object, so Build can fill every field first.
		go.active = false;
		return go.AddComponent<T>();
	}

	public static GUITexture Gui(string name, float alpha = 0.5f) {
		GUITexture g = Obj(name).AddComponent<GUITexture>();
		// A GUITexture's position is in viewport units, so (0.5, 0.5) is the screen's centre; zero
		// scale leaves its size wholly to the pixel inset.
		g.transform.position = new Vector3(0.5f, 0.5f, 0);
		g.transform.localScale = Vector3.zero;
		// Alpha defaults to 0.5; a caller can pass 0 to make the picture start invisible.
		g.color = new Color(1, 1, 1, alpha);
		return g;
	}

	public static GamePool Pool(string name, GameObject prefab) {
		GamePool pool = Obj(name).AddComponent<GamePool>();
		pool.prefab = prefab;
		// Every pool built here gets the same count of 3.
		pool.count = 3;
		return pool;
	}

	/// <summary>
	/// Adds the script to the prefab and lets the callback fill its fields at once, before the
	/// prefab is handed to a pool.
	/// </summary>
	static T Scripted<T>(GameObject prefab, Action<T> set) where T : MonoBehaviour {
		T script = prefab.AddComponent<T>();
		set(script);
		return script;
	}

	/// <summary>A plain fighter: a body tagged "Player" that moves as a character.</summary>
	public static GameObject PlainFighter() {
		GameObject f = Prefab("Fighter", typeof(CharacterController));
		f.tag = "Player";
		return f;
	}

	public static AllControl Build(int level, GameObject fighterOne = null, GameObject fighterTwo = null) {
		// Set first, so any script that branches on the stage index reads this value when it
		// wakes.
		Application.loadedLevel = level;
		Obj("Main Camera").transform.position = new Vector3(0, 10, -14);
		// These two sounds go into no field and are left for lookup by name, as a later test does
		// with Sound_eatCoin.
		Obj("Sound_dropCoin", typeof(AudioSource));
		Obj("Sound_eatCoin", typeof(AudioSource));

		// The coin moves as a character so that its grounding can be checked, as the stage tests'
		// coin gathering does.
		GameObject coin = Prefab("Coin", typeof(CharacterController), typeof(MeshRenderer));
		Scripted<Coin>(coin, c => { c.goldtexture = new Texture2D(1, 1); c.slivetexture = new Texture2D(1, 1); });
		Pool("CoinGamePool", coin);
		GameObject coinNum = Prefab("CoinNum", typeof(MeshRenderer));
		Scripted<ZZCoinNumMagic>(coinNum, z => z.myText = coinNum.AddComponent<SpriteText>());
		Pool("CoinNumMagicGamePool", coinNum);
		GameObject coinGone = Prefab("CoinDisapper");
		Scripted<CoinDisapper>(coinGone, c => c.myself = coinGone.AddComponent<SuperSprite>());
		Pool("CoinDisapperGamePool", coinGone);
		// Both hit-box prefabs are alike except for their tag, which also picks the pool's name.
		foreach (string tag in new[] { "playerHitBox", "NPChitbox" }) {
			GameObject box = Prefab("HitBox", typeof(PlayerHitBox));
			box.AddComponent<BoxCollider>().isTrigger = true;
			box.tag = tag;
			Pool(tag == "playerHitBox" ? "PlayerHitBoxGamePool" : "NPChitBoxGamePool", box);
		}
		Pool("PlayerABButtonGamePool", Prefab("Tanado", typeof(MeshRenderer), typeof(Tanado)));
		Pool("star_bao1GamePool", Prefab("Star", typeof(MeshRenderer), typeof(Star_bao_1)));
		// The tag is set on the pool's own object, not on the prefab, because Pool returns the
		// pool and .gameObject reaches its object.
		Pool("MagicByHitGamePool", Prefab("MagicByHit", typeof(MeshRenderer), typeof(SuperSprite), typeof(MagicByHitDisapper))).gameObject.tag = "Magic_byhit";
		GameObject npcNum = Prefab("NpcBloodNum", typeof(MeshRenderer));
		Scripted<NpcBloodNum>(npcNum, n => n.myText = npcNum.AddComponent<SpriteText>());
		Pool("NpcHurtBloodGamePool", npcNum);
		GameObject abMagic = Prefab("ABMagic");
		Scripted<ABMagic>(abMagic, a => a.abMagicGameObject = Prefab("ABMagicEffect", typeof(MeshRenderer), typeof(destroyThisTimed)));
		Pool("PlayerOneAllABMagicGamePool", abMagic);
		GameObject myNum = Prefab("MyBloodNum", typeof(MeshRenderer), typeof(MyBloodNumTransform));
		Scripted<MyBloodNum>(myNum, n => n.myText = myNum.AddComponent<SpriteText>());
		Pool("MyBloodNumGamePool", myNum);

		// Asleep, so all the assignments below happen before AllControl's Awake.
		AllControl c = Asleep<AllControl>("AllControl");
		c.Sound_win = Obj("Sound_win").AddComponent<AudioSource>();
		c.Sound_moneyJump = Obj("Sound_moneyJump").AddComponent<AudioSource>();
		c.LevelUp = Obj("LevelUp").AddComponent<AudioSource>();
		c.TapSoundGameObject = Obj("TapSound");
		c.TapSound = c.TapSoundGameObject.AddComponent<AudioSource>();
		c.Achievement = Obj("Achievement");
		// Fighters.One and Fighters.Two supply the fighters only when the caller passes none.
		c.playerOne = fighterOne ?? Fighters.One();
		c.playerTwo = fighterTwo ?? Fighters.Two();
		c.bornPoint = Obj("BornPoint").transform;
		// The fighter is expected to spawn here facing +x; the first stage test checks both.
		c.bornPoint.position = new Vector3(5, 0, 3);
		c.bornPoint.forward = Vector3.right;
		// Each name must match a public field of AllControl: GetField returns null for any other,
		// and SetValue on that null throws.
		foreach (string name in new[] { "fadeHalf", "fadeCube", "beginBack1", "beginBack2", "beginBack3", "win", "missFall", "Badge1", "Badge2", "Badge3", "loading", "shareMonryGB" })
			typeof(AllControl).GetField(name).SetValue(c, Obj(name, typeof(MeshRenderer)));
		c.win.transform.localScale = new Vector3(0.01f, 0.01f, 1);
		c.missFall.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		c.begin = Obj("begin").transform;
		foreach (string name in new[] { "xue", "mo", "cion", "qianbar", "qian" })
			typeof(AllControl).GetField(name).SetValue(c, Obj(name).transform);
		c.TeXiao = Prefab("TeXiao");
		c.myMoney = Obj("myMoney").AddComponent<SpriteText>();
		c.myTimeText = Obj("myTimeText").AddComponent<SpriteText>();
		c.MoneyBonusText = Obj("MoneyBonusText").AddComponent<SpriteText>();
		c.TimeBonusText = Obj("TimeBonusText").AddComponent<SpriteText>();
		c.LifeBonusText = Obj("LifeBonusText").AddComponent<SpriteText>();
		c.blood = Obj("ProgressBar_blood").AddComponent<UIProgressBar>();
		c.magic = Obj("ProgressBar_magic").AddComponent<UIProgressBar>();
		c.blood.Value = c.magic.Value = 1;
		c.continusTexture = Gui("continus");
		c.continus = c.continusTexture.gameObject;
		c.shareTexture = Gui("share");
		c.share = c.shareTexture.gameObject;
		// One GUITexture serves as both TimeBarTexture and timeba.
		c.TimeBarTexture = c.timeba = Gui("timeBar");
		c.timeBar = c.TimeBarTexture.gameObject;
		c.button_resumeTexture = Gui("button_resume");
		c.button_resume = c.button_resumeTexture.gameObject;
		c.button_quitTexture = Gui("button_quit");
		c.button_quit = c.button_quitTexture.gameObject;
		// Must come after the loop above, which is what creates loading; the same holds for
		// shareMonryGB below.
		c.loadingtexture = c.loading.AddComponent<GUITexture>();
		c.Abutton = Gui("Right_A");
		c.A = c.Abutton.gameObject;
		c.Bbutton = Gui("Right_B");
		c.B = c.Bbutton.gameObject;
		c.Pad = Gui("LeftPad");
		c.Pad.gameObject.AddComponent<Joystick>();
		c.joystick = c.Pad.gameObject;
		c.quan = Gui("quanquan");
		c.quanquan = c.quan.gameObject;
		c.shareMonry = c.shareMonryGB.AddComponent<GUITexture>();
		// Only the listed numbers are filled; as above, a number with no matching field would
		// throw.
		foreach (int n in new[] { 1, 2, 3, 4, 5, 7, 9, 10, 12, 13, 14, 15, 16, 17 })
			typeof(AllControl).GetField("money" + n).SetValue(c, new Texture2D(1, 1));
		// Fourteen empty objects named x1 to x14 are created and left unreferenced here.
		for (int n = 1; n <= 14; n++) Obj("x" + n);
		// say2 starts fully transparent, since alpha 0 is passed.
		Gui("say2", 0);
		// AllControl is returned still asleep; Start wakes it.
		return c;
	}

	/// <summary>Wakes the scene's scripts, AllControl last, as Unity wakes a loaded scene before its first frame.</summary>
	public static AllControl Start(AllControl c) {
		// Setting active runs AllControl's Awake now, after every field has been set.
		c.gameObject.active = true;
		return c;
	}

	/// <summary>A finger down on a screen pixel for one frame, lifted the next.</summary>
	public static void Touch(float x, float y) { Run.Touch(x, y); }

	// Pixel points inside AllControl's buttons (its insets around the screen's centre).
	public static readonly Vector2 TimeBarAt = new Vector2(450, 500), ResumeAt = new Vector2(480, 370),
		QuitAt = new Vector2(480, 210), ContinueAt = new Vector2(300, 70);
}
