/*
 * Drives the shop scene that ShopScene builds the way a player would: taps go to named objects
 * through Engine.Tap, frames pass through Engine.Frame and Engine.Run, and checks read text
 * fields, active flags, z positions, PlayerPrefs and the PlayerDataManager singleton. The helpers
 * open the scene, optionally pan to the shop view, and start a fight so a test can see which level
 * loads. Stage locks, buying, selling, equipping, skills, fighter unlocks, camera moves, the
 * tutorial and coin packs each get a test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests {
	// The shop scene after its first frame; with toShop, panned to the shop view.
	static ShopControl Open(bool toShop = false) {
		ShopControl shop = ShopScene.Build();
		Engine.Frame();
		if (toShop) {
			Engine.Tap("ShopControl", "ToShop");
			// The pan is given 16 frames, the same wait the tests use after every ToShop or
			// ToHuman.
			Engine.Run(16);
		}
		return shop;
	}

	static void Tap(string button, string method = "Tap") { Engine.Tap(button, method); }

	static PlayerDataManager Hero() { return PlayerDataManager.getPlayer(); }

	// Fight on the open face of a stage: the level the shop loads once the battle sound ends.
	static int Fight(int stage) {
		Tap("Fight" + stage);
		Tap("ShopControl", "ToGame");
		// Up to 60 frames pass until the level leaves 1; if it never does, the answer stays 1.
		for (int i = 0; i < 60 && Application.loadedLevel == 1; i++) Engine.Frame();
		return Application.loadedLevel;
	}

	static string Text(string name) { return GameObject.Find(name).GetComponent<SpriteText>().Text; }

	[Fact]
	public void StarsUnlockStagesAndFightLoadsTheTappedStage() {
		Run.New();
		foreach (int n in new[] { 1, 2, 3, 4 }) PlayerPrefs.SetInt("SceneStar_" + n, n < 3 ? 3 : 2);
		Open();
		// Four stages give 3 + 3 + 2 + 2 = 10 stars out of 3 for each of 20 stages.
		Assert.Equal("10/60", Text("starText"));
		// A lock moved to z 20 has opened and one at 0 still covers its stage: with 10 stars
		// stages 8 and 9 open, while 10 and 6 stay shut.
		Assert.Equal(new float[] { 20, 0, 20, 0 }, new[] { 8, 6, 9, 10 }.Select(n => GameObject.Find("Lock" + n).transform.position.z));
		Assert.Equal(-20, GameObject.Find("Fight8").transform.position.z);
		// Stage 3 has two stars, so two of its three medals come forward to -20.
		Assert.Equal(new float[] { -20, -20, 0 }, new[] { 1, 2, 3 }.Select(k => GameObject.Find("xunzhang3_" + k).transform.position.z));
		GameObject fightButton = GameObject.Find("ShopControl").GetComponent<ChoseSceneControl>().fighterButton;
		Tap("Lock10");
		Assert.Equal("12 star to unlock", Text("cityName"));
		Assert.False(fightButton.active);
		Tap("Fight8");
		Assert.Equal("Malad", Text("cityName"));
		Assert.True(fightButton.active);
		// Stage 8 loads level 9, as stage 1 loads level 2 further on.
		Assert.Equal(9, Fight(8));
	}

	[Fact]
	public void StageSixStaysOpenOnceItsBossIsBeatenAndStagesElevenOnGoToTheHub() {
		Run.New();
		for (int n = 1; n <= 10; n++) PlayerPrefs.SetInt("SceneStar_" + n, n < 10 ? 3 : 1);
		// The stage-5 boss beaten twice.
		PlayerPrefs.SetInt("SceneCont_5", 2);
		Open();
		// 28 stars open stage 19 but not 20, and the beaten boss opens 6.
		Assert.Equal(new float[] { 20, 20, 0 }, new[] { 6, 19, 20 }.Select(n => GameObject.Find("Lock" + n).transform.position.z));
		// Stage 15 loads level 12, named china0.
		Assert.Equal(12, Fight(15));
		Assert.Equal("china0", Application.loadedLevelName);
	}

	[Fact]
	public void TappedItemShowsItsStatsAndBuyingMovesItToTheBagForGood() {
		Run.New();
		ShopControl shop = Open(true);
		Tap("10101_Shop");
		Assert.Equal(new[] { "CrabStick", "500", "+10" }, new[] { shop.weaponName.Text, shop.weaponMoney.Text, shop.weaponProperty1.Text });
		Assert.True(shop.buyButton.active);
		Assert.False(shop.sellButton.active);
		Tap("ShopControl", "Buy");
		Engine.Run(20);
		Assert.Equal("9500", shop.myMoney.Text);
		// The bought item's bag copy is moved under the first bag row.
		Assert.Equal("BagContain0", GameObject.Find("10101_Bag").transform.parent.name);
		Assert.Equal(2, Fight(1));
		Assert.Equal(9500, Hero().getMoney());
	}

	[Fact]
	public void BagItemOffersSellAtAFifthAndSellingPutsItBackInTheShop() {
		Run.New();
		ShopControl shop = Open(true);
		Tap("10105_Shop");
		Tap("ShopControl", "Buy");
		Tap("10105_Bag");
		// 10105 costs 2500 and is offered back at a fifth, 500.
		Assert.Equal("500", shop.weaponMoney.Text);
		Assert.Equal(new[] { false, true, true }, new[] { shop.buyButton, shop.sellButton, shop.equipButton }.Select(b => b.active));
		Tap("ShopControl", "Sell");
		Engine.Run(20);
		Assert.Equal("8000", shop.myMoney.Text);
		Assert.Equal(10000 - 2500 + 500, Hero().getMoney());
		Assert.Equal("Weapon_Shop1", GameObject.Find("10105_Bag").transform.parent.name);
		Assert.Equal(0, GameObject.Find("10105_Shop").transform.localPosition.z);
		Assert.Equal(-1, ItemManager.getItemManager().getBagItemId(0));
	}

	[Fact]
	public void ShortMoneySaysWhatIsMissingForItemsSkillsAndFighterTwoAndOffersACoinPack() {
		Run.New();
		Hero().initPlayer();
		Hero().setMoney(500);
		ShopControl shop = Open(true);
		Tap("10102_Shop");
		Tap("ShopControl", "Buy");
		// 10102 costs 1000, so 500 more is needed, and no bag slot is used.
		Assert.Equal("you need $500 more gold", shop.notEnoughMoneyTxt1.Text);
		Assert.True(shop.MoneyBigCoin1.active);
		Assert.Equal(-1, ItemManager.getItemManager().getBagItemId(0));
		Tap("10002_Shop");
		Tap("ShopControl", "Buy");
		Assert.Equal("you need $1500 more gold", shop.notEnoughMoneyTxt1.Text);
		// The skill 10002 costs 2000 and its flag stays 0.
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerOneSkill2"));
		// Buy again buys the coin pack offered.
		Tap("ShopControl", "Buy");
		Assert.True(shop.halfBox.active);
		Tap("ShopControl", "SetPlayerTwo");
		Tap("ShopControl", "UnlockPlayer");
		// Fighter two costs 5000, 4500 more than the 500 held.
		Assert.Equal("you need $4500 more gold", shop.notEnoughMoneyTxt1.Text);
		Assert.Equal(0, PlayerPrefs.GetInt("ifBuyPlayerTwo"));
		// None of the refused purchases took money.
		Assert.Equal(500, Hero().getMoney());
	}

	[Fact]
	public void EquipMovesABagItemToTheFighterAndRemovePutsItBack() {
		Run.New();
		ShopControl shop = Open(true);
		foreach (string id in new[] { "10101", "10201" }) {
			Tap(id + "_Shop");
			Tap("ShopControl", "Buy");
			Tap(id + "_Bag");
			Tap("ShopControl", "Equip");
		}
		// Attack 62 is fighter 1's 52 plus CrabStick's +10.
		Assert.Equal(new[] { "62", "12", "132" }, new[] { shop.playerAttack.Text, shop.playerDefend.Text, shop.playerHealth.Text });
		Assert.Equal("Zhuangbei1", GameObject.Find("10101_Bag").transform.parent.name);
		Tap("10101_Bag");
		Assert.True(shop.removeEquipButton.active);
		Tap("ShopControl", "Remove");
		// Removing takes the +10 back off and parks the item in bag row 0.
		Assert.Equal("52", shop.playerAttack.Text);
		Assert.Equal("BagContain0", GameObject.Find("10101_Bag").transform.parent.name);
	}

	[Fact]
	public void EquippingOverAnItemSendsTheOldOneToTheBagAndShowsTheNewModel() {
		Run.New();
		ShopControl shop = Open(true);
		foreach (string id in new[] { "10101", "10102" }) {
			Tap(id + "_Shop");
			Tap("ShopControl", "Buy");
		}
		foreach (string id in new[] { "10101", "10102" }) {
			Tap(id + "_Bag");
			Tap("ShopControl", "Equip");
		}
		// 72 is 52 plus the second weapon's 20; the replaced weapon goes back to bag row 0 and its
		// model is hidden.
		Assert.Equal("72", shop.playerAttack.Text);
		Assert.Equal("BagContain0", GameObject.Find("10101_Bag").transform.parent.name);
		Assert.True(shop.playerOneWeapon2.active);
		Assert.False(shop.playerOneWeapon1.active);
	}

	[Fact]
	public void BuyingASkillTakesItsPriceAndSetsTheFlagTheFighterReads() {
		Run.New();
		ShopControl shop = Open(true);
		Transform buyIcon = GameObject.Find("SkillBuy10001").transform;
		float z = buyIcon.position.z;
		Tap("10001_Shop");
		Assert.True(shop.AA.active);
		Tap("ShopControl", "Buy");
		// The skill took 1000 of the 10000.
		Assert.Equal(9000, Hero().getMoney());
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerOneSkill1"));
		// The skill's buy icon moves 15 back along z.
		Assert.Equal(z - 15, buyIcon.position.z);
		Tap("10001_Shop");
		// An owned skill offers no buy button.
		Assert.False(shop.buyButton.active);
	}

	[Fact]
	public void FighterCardsShowAndFighterTwoIsUnlockedSelectedAndKept() {
		Run.New();
		ShopControl shop = Open();
		Tap("ShopControl", "SetPlayerThree");
		// Fighter three shows a hidden name and its lock.
		Assert.Equal("????", shop.weaponName.Text);
		Assert.True(shop.Lock2.active);
		Engine.Run(40);
		Tap("ShopControl", "ToShop");
		Engine.Run(16);
		// With fighter three chosen, the shop view shows the third panel instead of the first.
		Assert.True(shop.weaponShop3.active);
		Assert.False(shop.weaponShop1.active);
		Tap("ShopControl", "ToHuman");
		Engine.Run(16);
		Tap("ShopControl", "SetPlayerTwo");
		Assert.Equal(new[] { "Lee", "5000" }, new[] { shop.weaponName.Text, shop.weaponMoney.Text });
		Assert.True(shop.unLockButton.active);
		Engine.Run(40);
		Assert.True(shop.playerTwo.active);
		// Choosing fighter two selects it as the hero even before it is bought.
		Assert.Equal(2, Hero().getType());
		Tap("ShopControl", "UnlockPlayer");
		Assert.Equal(5000, Hero().getMoney());
		Engine.Run(40);
		Assert.Equal("5000", shop.myMoney.Text);
		Assert.Equal(1, PlayerPrefs.GetInt("ifBuyPlayerTwo"));
		// Both the unlock and the choice are kept in PlayerPrefs.
		Assert.Equal(2, PlayerPrefs.GetInt("lastPlayerID"));
		Tap("ShopControl", "SetPlayerOne");
		Assert.Equal("Gangster", shop.weaponName.Text);
		Engine.Run(40);
		Assert.Equal(1, Hero().getType());
		Assert.Equal(Hero().getMoney().ToString(), shop.myMoney.Text);
		// The fight takes the selected fighter, and so does the next run.
		Fight(1);
		Run.Restart();
		Hero().initPlayer();
		Assert.Equal(2, Hero().getType());
		Assert.Equal(5000, Hero().getMoney());
	}

	[Fact]
	public void CameraPansBetweenFightersAndShopAndFadesBetweenStageMapAndShop() {
		Run.New();
		ShopControl shop = Open();
		ShopFadeBox fade = GameObject.Find("ShopFadeBox").GetComponent<ShopFadeBox>();
		Transform camera = shop.cameraGameObject.transform;
		// The scene opens on the stage map, far left of the fighters.
		Assert.Equal(new Vector3(-4000, 1296.08f, -10), camera.position);
		Tap("ShopFadeBox", "CameraToShop");
		Engine.Run(5);
		Assert.Equal(new Vector3(0, 5.48f, -10), camera.position);
		Assert.False(fade.AllChoseSceneObject.active);
		Tap("ShopControl", "ToShop");
		Engine.Run(16);
		// ToShop pans right to the shop view and hides the fighter model; ToHuman pans back.
		Assert.Equal(434.87f, camera.position.x);
		Assert.False(shop.playerOne.active);
		Assert.True(shop.weaponShop1.active);
		Tap("ShopControl", "ToHuman");
		Engine.Run(16);
		Assert.Equal(0, camera.position.x);
		Assert.True(shop.playerOne.active);
		Assert.False(shop.weaponShop1.active);
		Tap("ShopFadeBox", "CameraToLoad");
		Engine.Run(10);
		Assert.Equal(new Vector3(-4000, 1296.08f, -10), camera.position);
		Assert.True(fade.AllChoseSceneObject.active);
		Tap("ShopFadeBox", "LoadBegin");
		Engine.Run(5);
		// LoadBegin leaves the shop for the level named Begin.
		Assert.Equal("Begin", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialHintsAdvanceThroughTheStepsTheyAskFor() {
		Run.New();
		ShopControl shop = Open();
		ShopFadeBox fade = GameObject.Find("ShopFadeBox").GetComponent<ShopFadeBox>();
		GameObject[] hints = { fade.jieshao1, fade.jieshao2, fade.tap1, shop.jieshao3, shop.jieshao4, shop.jieshao5,
			shop.tap2, shop.tap3, shop.tap4, shop.tap5, shop.tap6, shop.tap7, shop.tap8, shop.tap9, shop.tap10, shop.tap11 };
		// The hints shown on opening start the record; each tap below waits 16 frames and then
		// adds the names of the shown hints, ending with a semicolon.
		string steps = "jieshao1,jieshao3;";
		foreach (string tap in new[] { "ShopFadeBox Jieshao1", "ShopFadeBox Jieshao2", "ShopFadeBox CameraToShop", "ShopControl Jieshao3",
			"ShopControl ToShop", "ShopControl Jieshao4", "10001_Shop Tap", "ShopControl Buy", "ShopControl Jieshao5", "10101_Shop Tap",
			"ShopControl Buy", "10101_Bag Tap", "ShopControl Equip", "ShopControl Jieshao5", "ShopControl ToHuman", "ShopFadeBox CameraToLoad", "Fight1 Tap" }) {
			Engine.Tap(tap.Split(' ')[0], tap.Split(' ')[1]);
			Engine.Run(16);
			steps += string.Join(",", hints.Where(h => h.active).Select(h => h.name)) + ";";
		}
		Assert.Equal("jieshao1,jieshao3;jieshao2,jieshao3;tap1,jieshao3;jieshao3;tap2;jieshao4;tap3;tap4;jieshao5,tap5;tap5,tap8;tap5,tap9;tap5,tap10;"
			+ "tap5,tap11;jieshao5,tap5;tap5,tap6;tap5,tap7;tap5;;", steps);
		Assert.Equal("Perfect!", shop.diaotext1.Text);
		// The tutorial ends with its saved counters at 3 and 5 and ifbuydao set.
		Assert.Equal(new[] { 3, 5, 1 }, new[] { "ifTeach1", "ifTeach2", "ifbuydao" }.Select(PlayerPrefs.GetInt));
		// Done but left before the tutorial stage (step 4 saved): the first weapon's steps do not start over.
		PlayerPrefs.SetInt("ifTeach2", 4);
		shop = Open(true);
		Tap("10101_Shop");
		Assert.False(shop.tap9.active);
	}

	[Fact]
	public void CoinPackShowsTheOverlayUntilTheUnpaidAnswerClosesIt() {
		Run.New();
		ShopControl shop = Open(true);
		Tap("40001_Shop");
		Tap("ShopControl", "Buy");
		// Buying a coin pack first shows the overlay and the purchase text.
		Assert.True(shop.halfBox.active);
		Assert.True(shop.Iap_txt.active);
		Engine.Frame();
		Assert.False(shop.halfBox.active);
		Assert.False(shop.Iap_txt.active);
		// Without a paid answer, the overlay closes after one frame and no coins are added.
		Assert.Equal(10000, Hero().getMoney());
	}

	[Fact]
	public void APaidCoinPackAddsItsCoins() {
		Run.New();
		ShopControl shop = Open(true);
		Tap("40003_Shop");
		// The next store answer is a payment, so 40003 adds 45000.
		Billing.AnswerNextPaid();
		Tap("ShopControl", "Buy");
		Engine.Run(30);
		Assert.False(shop.halfBox.active);
		Assert.Equal(10000 + 45000, Hero().getMoney());
		Assert.Equal("55000", shop.myMoney.Text);
	}
}
