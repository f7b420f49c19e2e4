/*
 * Drives whole stages frame by frame against the scene StageScene builds. Each test resets with
 * Run.New, enters a stage through Stage and waits past the intro with PastIntro. It then acts by
 * touches, by direct calls, or by setting bars and static fields. Results are read from HUD texts,
 * AllControl's static fields, the player's saved data and PlayerPrefs. Run.Restart inside a test
 * stands for a later launch: saved money, level and stars carry over it, which is how saving is
 * checked. Time advances by Engine.frameTime per frame, 1/30 s unless a test changes it.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class StageTests {
	// A stage entered from the shop, which has loaded the selected fighter.
	static AllControl Stage(int level) {
		// Player data is initialised before the scene wakes, so AllControl reads the saved fighter
		// and money when it wakes.
		PlayerDataManager.getPlayer().initPlayer();
		return StageScene.Start(StageScene.Build(level));
	}

	// Frames until the intro banner has passed and the controls show.
	static void PastIntro(AllControl c) {
		// Capped at 300 frames, so a stuck intro fails the assertion instead of looping forever.
		for (int i = 0; i < 300 && !c.timeBar.active; i++) Engine.Frame();
		Assert.True(c.timeBar.active);
	}

	/// <summary>
	/// Finds an active object by name; GetComponent then throws when no object was found.
	/// </summary>
	static string Text(string name) { return GameObject.Find(name).GetComponent<SpriteText>().Text; }

	[Fact]
	public void StageStartSpawnsTheSavedFighterShowsMoneyAndClockThenTheControls() {
		Run.New();
		AllControl c = Stage(2);
		// The fighter spawns at StageScene's bornPoint, (5, 0, 3), facing +x.
		Assert.Equal(new Vector3(5, 0, 3), AllControl.player.transform.position);
		Assert.Equal(Vector3.right, AllControl.player.transform.forward);
		// Stage index 2 starts with 10000 money and a four-minute clock.
		Assert.Equal("10000", c.myMoney.Text);
		Assert.Equal("04:00", c.myTimeText.Text);
		Assert.Equal(1f, battle.getBattle().getHpPer());
		Engine.Frame();
		// One frame in, the intro is still on and the controls are hidden.
		Assert.False(c.joystick.active);
		PastIntro(c);
		Assert.True(c.joystick.active && c.A.active && c.B.active);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void FighterTwosWeaponSlotSetsItsHitEffect() {
		Run.New();
		// Fighter type 2 is chosen, and item 20113 bought and equipped, before the stage wakes;
		// waking then sets MagicNum_byHitEnemy to 3.
		PlayerDataManager.getPlayer().setType(2);
		PlayerDataManager.getPlayer().initPlayer();
		new GameObject("InitFile").AddComponent<InitFile>();
		ItemManager.getItemManager().BuyItem(20113);
		ItemManager.getItemManager().equipItem(20113);
		Stage(2);
		Assert.Equal(3, AllControl.MagicNum_byHitEnemy);
	}

	[Fact]
	public void ClockCountsDownTheMoneyStageWinsAtZeroAndEndlessStagesCountUp() {
		Run.New();
		AllControl c = Stage(2);
		PastIntro(c);
		// At the default 1/30 s a frame, 150 frames are 5 s, so 04:00 counts down to 03:55.
		Engine.Run(30 * 5);
		Assert.Equal("03:55", c.myTimeText.Text);

		Run.Restart();
		// At 0.25 s a frame, 20 frames are 5 s; stage index 9 is endless, so its clock counts up
		// to 00:05.
		Engine.frameTime = 0.25f;
		c = Stage(9);
		Assert.Equal(1, AllControl.GetIfWuXianID());
		PastIntro(c);
		Engine.Run(4 * 5);
		Assert.Equal("00:05", c.myTimeText.Text);

		Run.Restart();
		c = Stage(7);
		Assert.Equal(0, AllControl.GetIfWuXianID());
		Assert.Equal("02:00", c.myTimeText.Text);
		PastIntro(c);
		// With frameTime still 0.25, 400 frames are 100 s, short of the stage's 120; the next loop
		// runs until winNow turns true, and the clock must then read 00:00.
		Engine.Run(4 * 100);
		Assert.False(AllControl.winNow);
		for (int i = 0; i < 4 * 100 && !AllControl.winNow; i++) Engine.Frame();
		Assert.True(AllControl.winNow);
		Assert.Equal("00:00", c.myTimeText.Text);
	}

	[Fact]
	public void PauseResumeAndQuitToTheShopSavingMoneyLevelAndExp() {
		Run.New();
		AllControl c = Stage(2);
		PastIntro(c);
		// A touch on the time bar pauses: timeScale drops to 0 and the resume button shows.
		StageScene.Touch(StageScene.TimeBarAt.x, StageScene.TimeBarAt.y);
		Assert.Equal(0, Time.timeScale);
		Assert.True(c.button_resume.active);
		StageScene.Touch(StageScene.ResumeAt.x, StageScene.ResumeAt.y);
		Assert.Equal(1, Time.timeScale);
		Assert.True(c.joystick.active);

		// Experience gained in the stage must be saved when quitting to the shop, loaded level 1.
		PlayerDataManager.getPlayer().addExp(130);
		StageScene.Touch(StageScene.TimeBarAt.x, StageScene.TimeBarAt.y);
		StageScene.Touch(StageScene.QuitAt.x, StageScene.QuitAt.y);
		Assert.Equal(1, Time.timeScale);
		// Loading is not immediate, so up to 60 frames are allowed.
		for (int i = 0; i < 60 && Application.loadedLevel != 1; i++) Engine.Frame();
		Assert.Equal(1, Application.loadedLevel);

		Run.Restart();
		PlayerDataManager hero = PlayerDataManager.getPlayer();
		hero.initPlayer();
		// After the relaunch, the 130 exp reads back as level 2 with an ExpPer of 30/240 = 0.125.
		Assert.Equal(2, hero.getLevel());
		Assert.Equal(30f / 240, hero.ExpPer());
	}

	// Brings every coin on the ground next to the fighter, so they are all picked up on the same frame.
	static void GatherCoins() {
		Vector3 at = AllControl.player.transform.position;
		// Ends only when GameObject.Find, which skips inactive objects, finds no coin clone.
		for (GameObject coin; (coin = GameObject.Find("Coin(Clone)")) != null; ) {
			// Sixty frames let dropped coins land; only grounded ones are moved, and the rest wait
			// for the next pass.
			Engine.Run(60);
			// FindGameObjectsWithTag returns every untagged object, where Find would give only one
			// coin.
			foreach (GameObject g in GameObject.FindGameObjectsWithTag("Untagged"))
				if (g.name == "Coin(Clone)" && g.GetComponent<CharacterController>().isGrounded) g.transform.position = at + new Vector3(0.5f, 0, 0);
			// A pickup on the third frame is credited on the fourth.
			Engine.Run(4);
		}
	}

	[Fact]
	public void DroppedCoinsPayOutByValueAreEatenAndTheMoneyIsSaved() {
		Run.New();
		AllControl c = Stage(2);
		PastIntro(c);
		// Two units of money are queued at a point one unit to the fighter's right; six frames let
		// the first coins come out.
		AllControl.DropCoin(2, AllControl.player.transform.position + new Vector3(1, 0, 0));
		Engine.Run(6);
		GatherCoins();
		Assert.Equal(10002, PlayerDataManager.getPlayer().getMoney());
		// These coins are worth 1 each, so the floating number reads 1.
		Assert.Equal("1", Text("CoinNum(Clone)"));
		Assert.True(GameObject.Find("Sound_eatCoin").GetComponent<AudioSource>().isPlaying);

		// A queue of 299 pays 100, then nine 10s (199 is among the 10s' band), then 1s.
		typeof(AllControl).GetField("nowMoney", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 299);
		// Ninety frames, 3 s, let the queue come out before gathering.
		Engine.Run(3 * 30);
		GatherCoins();
		Run.Restart();
		PlayerDataManager.getPlayer().initPlayer();
		// Money is read after a relaunch, so the sum shows it was saved and not only held in
		// memory.
		Assert.Equal(10002 + 299, PlayerDataManager.getPlayer().getMoney());
		// Coins still queued when a stage is left do not come out in the next one.
		AllControl.DropCoin(30, AllControl.player.transform.position);
		Run.Restart();
		// A fresh stage after the relaunch; six frames are the same wait that brought out coins
		// above.
		Stage(2);
		Engine.Run(6);
		Assert.Null(GameObject.Find("Coin(Clone)"));
	}

	[Fact]
	public void FloatingNumbersAndHitEffectsRiseOrFadeAndGoBackToTheirPools() {
		Run.New();
		Stage(2);
		Engine.Frame();
		Vector3 at = new Vector3(0, 3, 0), facing = Vector3.forward;
		// Each pool hands out an object at the point and facing given; the numbers are set right
		// after taking them.
		GameObject npcNum = AllControl.npcHurtBloodGamePool.MagicByHitGameObject(at, facing);
		npcNum.GetComponent<NpcBloodNum>().SetMyNum("CRITICAL40");
		GameObject coinNum = AllControl.coinNumMagicGamePool.MagicByHitGameObject(at, facing);
		GameObject myNum = NAll.bodyBloodNumGamePool.MagicByHitGameObject(at, facing);
		myNum.GetComponent<MyBloodNumTransform>().SetMyNum(25);
		GameObject star = AllControl.star_baotu_1GamePool.MagicByHitGameObject(at, facing);
		GameObject effect = AllControl.magic_ByHitGamePool.MagicByHitGameObject(at, facing);
		Engine.Run(3);
		// Three frames in, all three numbers have risen above their start height of 3.
		Assert.True(npcNum.transform.position.y > 3 && coinNum.transform.position.y > 3 && myNum.transform.position.y > 3);
		Assert.Equal("25", myNum.GetComponent<SpriteText>().Text);
		Assert.Equal("CRITICAL40", npcNum.GetComponent<SpriteText>().Text);
		// By frame 18 the star is back in its pool while the hit effect still shows; by frame 78
		// every object has gone back.
		Engine.Run(15);
		Assert.False(star.active);
		Assert.True(effect.active);
		Engine.Run(60);
		Assert.False(npcNum.active || coinNum.active || myNum.active || effect.active);
		Assert.Empty(Engine.errors);

		// A long frame ends a star before it shrinks; reused, it starts again from its first size and never turns inside out.
		star = AllControl.star_baotu_1GamePool.MagicByHitGameObject(at, facing);
		Engine.Run(3);
		Engine.frameTime = 0.25f;
		Engine.Frame();
		Engine.frameTime = 1f / 30;
		Assert.False(star.active);
		// The pool hands back the same star object it has just taken back.
		Assert.Same(star, AllControl.star_baotu_1GamePool.MagicByHitGameObject(at, facing));
		// Over 12 frames its scale stays between 0 and 0.75, so it restarted at its first size.
		for (int i = 0; i < 12; i++) {
			Engine.Frame();
			Assert.InRange(star.transform.localScale.x, 0f, 0.75f);
		}
	}

	// Wins stage 2 (index 3) right after its intro with the fighter's blood at that share, and runs the tally.
	static AllControl WinStage2(float blood) {
		// Stage index 3 is stage 2, whose stars are saved under SceneStar_2.
		AllControl c = Stage(3);
		PastIntro(c);
		c.blood.Value = blood;
		AllControl.Win();
		// Up to 1000 frames for the tally to reach the first badge.
		for (int i = 0; i < 1000 && !c.Badge1.active; i++) Engine.Frame();
		return c;
	}

	[Fact]
	public void VictoryPaysTheBonusesRaisesTheStarsAndContinueLoadsTheShop() {
		Run.New();
		AllControl c = WinStage2(1);
		int bonus = int.Parse(c.MoneyBonusText.Text);
		// The money bonus is the sum of the time and life bonuses, and it is added to the 10000
		// starting money.
		Assert.Equal(int.Parse(c.TimeBonusText.Text) + int.Parse(c.LifeBonusText.Text), bonus);
		Assert.Equal(10000 + bonus, PlayerDataManager.getPlayer().getMoney());
		// Full blood gives three stars and sets PocketFighter01 to 1.
		Assert.Equal(3, PlayerPrefs.GetInt("SceneStar_2"));
		Assert.Equal(1, PlayerPrefs.GetInt("PocketFighter01"));
		Assert.True(c.Badge3.active);
		Assert.False(AllControl.player.active);
		StageScene.Touch(StageScene.ContinueAt.x, StageScene.ContinueAt.y);
		for (int i = 0; i < 60 && Application.loadedLevel != 1; i++) Engine.Frame();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void AWeakerWinGivesFewerStarsButNeverLowersTheSavedOnes() {
		Run.New();
		WinStage2(0.1f);
		// At a tenth of the blood, the win gives two stars.
		Assert.Equal(2, PlayerPrefs.GetInt("SceneStar_2"));
		// Three saved stars are kept when the next win earns fewer.
		PlayerPrefs.SetInt("SceneStar_2", 3);
		Run.Restart();
		WinStage2(0.1f);
		Assert.Equal(3, PlayerPrefs.GetInt("SceneStar_2"));
	}

	[Fact]
	public void DefeatShowsTheFallScreenAndContinueLoadsTheShop() {
		Run.New();
		AllControl c = Stage(2);
		PastIntro(c);
		// Emptying the blood bar is enough to lose; five frames later the fall screen shows and
		// the controls hide.
		c.blood.Value = 0;
		Engine.Run(5);
		Assert.True(c.missFall.active);
		Assert.False(c.joystick.active);
		for (int i = 0; i < 200 && !c.continus.active; i++) Engine.Frame();
		Assert.True(c.continus.active);
		StageScene.Touch(StageScene.ContinueAt.x, StageScene.ContinueAt.y);
		for (int i = 0; i < 60 && Application.loadedLevel != 1; i++) Engine.Frame();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void ALevelGainedInTheFightShowsLevelUpWithItsEffect() {
		Run.New();
		AllControl c = Stage(2);
		PastIntro(c);
		// 100 exp raises a level; the message reuses a coin-number clone, and the TeXiao effect is
		// parented to the fighter.
		PlayerDataManager.getPlayer().addExp(100);
		Engine.Run(5);
		Assert.Equal("Level Up!", Text("CoinNum(Clone)"));
		Assert.True(c.LevelUp.isPlaying);
		Assert.Same(AllControl.player.transform, GameObject.Find("TeXiao(Clone)").transform.parent);
	}

	[Fact]
	public void StageOneHintsWaitForThePadAndHideOnPause() {
		Run.New();
		// The hint script is built asleep and its fields are set before it wakes, like AllControl.
		jiantou hints = StageScene.Asleep<jiantou>("jiantou");
		GUITexture[] says = new GUITexture[5];
		for (int n = 0; n < 5; n++) says[n] = StageScene.Gui("say" + (n + 1) + "GUI", 0);
		hints.say1GUI = says[0]; hints.say2GUI = says[1]; hints.say3GUI = says[2]; hints.say4GUI = says[3]; hints.say5GUI = says[4];
		for (int n = 1; n <= 4; n++) StageScene.Obj("JianTou" + n);
		AllControl c = StageScene.Build(2);
		hints.hitButton_A = c.Abutton;
		hints.hitButton_B = c.Bbutton;
		hints.hitButton_left = c.Pad;
		// Activated before AllControl wakes, so its Awake runs first.
		hints.gameObject.active = true;
		PlayerDataManager.getPlayer().initPlayer();
		StageScene.Start(c);
		Engine.Run(30 * 5);
		Assert.True(says[0].color.a >= 1);
		Assert.True(GameObject.Find("JianTou1").active);
		// A touch at (150, 140) is the pad use the first hint waits for; it then fades out and the
		// second fades in.
		StageScene.Touch(150, 140);
		Engine.Run(30 * 3);
		Assert.True(says[0].color.a < 0);
		Assert.True(says[1].color.a > 0);

		StageScene.Touch(StageScene.TimeBarAt.x, StageScene.TimeBarAt.y);
		Assert.False(says[1].gameObject.active);
		// Pausing hides the current hint and its arrow; Find returns null for the inactive
		// JianTou2.
		Assert.Null(GameObject.Find("JianTou2"));
		StageScene.Touch(StageScene.ResumeAt.x, StageScene.ResumeAt.y);
		Assert.True(says[1].gameObject.active);
		Assert.True(GameObject.Find("JianTou2").active);
	}
}
