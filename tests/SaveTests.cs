/*
 * Exercises the save layer against a fresh temp folder per test: the player profile, the item
 * catalogue with its bag and equip slots, battle arithmetic and the string coder. Most tests
 * change state through PlayerDataManager or ItemManager, call Run.Restart to drop the singletons
 * while keeping the save folder, then reload through Hero and Catalogue to see what was written.
 */
using System.Collections;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests {
	static PlayerDataManager Hero() {
		PlayerDataManager p = PlayerDataManager.getPlayer();
		p.initPlayer();
		return p;
	}

	// The catalogue as a scene that holds InitFile loads it.
	static ItemManager Catalogue() {
		new GameObject("InitFile").AddComponent<InitFile>();
		return ItemManager.getItemManager();
	}

	[Fact]
	public void FirstRunCopiesThePackagedDatabaseAndLaterRunsKeepTheSavedCopy() {
		string dir = Run.New();
		string save = System.IO.Path.Combine(dir, "badthing.db");
		Assert.False(File.Exists(save));
		Hero().setAll();
		// The first save copies the packaged database whole, so the two files have the same size.
		Assert.Equal(File.ReadAllBytes(System.IO.Path.Combine(Application.dataPath, "assets", "badthing.db")).Length, new FileInfo(save).Length);
		PlayerDataManager.getPlayer().setExp(50);
		PlayerDataManager.getPlayer().setAll();
		Run.Restart();
		// 50 of the first level's 100 experience came back after the singletons were dropped.
		Assert.Equal(50f / 100, Hero().ExpPer());
	}

	[Fact]
	public void InitFileFillsTheShopBagAndEquipListsFromTheSave() {
		Run.New();
		// Bag key -(37*218 + 3) is bag slot 3; equip key 118*2 + 99 is slot 2.
		dbAccess.getBD().setSql_two("wp", "q", (-(37 * 218 + 3)).ToString(), "a", "10101");
		dbAccess.getBD().setSql_two("wp", "q", (118 * 2 + 99).ToString(), "a", "10215");
		ItemManager items = Catalogue();
		// Each id in the ranges the shop uses reports its own id as its flag.
		foreach (int id in new[] { 10001, 20006, 10101, 10215, 20120, 40004, 50301, 50408 }) Assert.Equal(id, items.GetItem(id).getFlag());
		Assert.Equal(500, items.GetItem(10101).getMoney());
		Assert.Equal(10101, items.getBagItemId(3));
		Assert.Equal(10215, items.getEquip(2));

		// A device whose culture writes decimals with a comma reads the save's dot decimals the same.
		Run.Restart();
		CultureInfo culture = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo.CurrentCulture = comma;
		// The current culture is put back in finally so later tests read numbers as before.
		try { Assert.Equal(0.01f, Catalogue().GetItem(50301).getBaoji()); } finally { CultureInfo.CurrentCulture = culture; }

		// A row with no position ends the load without an error.
		dbAccess.getBD().OpenDB();
		// The last wp row loses its position column, written straight through SQL.
		dbAccess.getBD().ReadAll("update wp set q = NULL where rowid = (select max(rowid) from wp)");
		dbAccess.getBD().CloseDB();
		Run.Restart();
		Catalogue();
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void HeroProfileLoadsTheSelectedFighterSwitchesLevelsUpAndSaves() {
		Run.New();
		PlayerDataManager hero = Hero();
		Assert.Equal(1, hero.getType());
		Assert.Equal(10000, hero.getMoney());
		Assert.Equal(100 + 12, hero.getHp());
		Assert.Equal(2 + 50, hero.getAtk());

		hero.setType(2);
		hero.initPlayer();
		Assert.Equal(2, hero.getType());
		Assert.Equal(90 + 10, hero.getHp());
		Assert.Equal(6 + 50, hero.getAtk());
		// 350 experience is 100 for level 1, 240 for level 2 and 10 left over at level 3, where hp
		// has grown by 10 per level to 120.
		hero.addExp(100 + 240 + 10);
		Assert.Equal(3, hero.getLevel());
		Assert.Equal(90 + 10 * 3, hero.getHp());
		hero.setAll();

		Run.Restart();
		hero = Hero();
		Assert.Equal(2, hero.getType());
		Assert.Equal(3, hero.getLevel());
		// The 10 left over, out of the 1760 level 3 needs, survives the reload.
		Assert.Equal(10f / 1760, hero.ExpPer());
	}

	[Fact]
	public void MoneySpentOrEarnedStaysAfterAReload() {
		Run.New();
		PlayerDataManager hero = Hero();
		hero.addMoney(-2500);
		hero.initPlayer();
		// addMoney saves at once, since initPlayer reloads 7500 and not 10000.
		Assert.Equal(7500, hero.getMoney());
		hero.setMoney(123);
		Run.Restart();
		Assert.Equal(123, Hero().getMoney());
	}

	[Fact]
	public void BuyEquipUnequipAndSellMoveTheItemAndSurviveAReload() {
		Run.New();
		PlayerDataManager hero = Hero();
		ItemManager items = Catalogue();
		// BuyItem answers the bag slot taken: 0, then 1.
		Assert.Equal(0, items.BuyItem(10101));
		Assert.Equal(1, items.BuyItem(50401));
		Assert.Equal(10000 - 500 - 300, hero.getMoney());
		ArrayList moved = items.equipItem(10101);
		Assert.Equal(new ArrayList { 0, -1, 1 }, moved);
		items.equipItem(50401);

		Run.Restart();
		hero = Hero();
		items = Catalogue();
		Assert.Equal(10101, items.getEquip(0));
		Assert.Equal(50401, items.getEquip(2));
		Assert.Equal(0, items.unEquip(10101));
		// Selling gives a fifth of the 500 price: 10000 - 800 + 100 = 9300.
		items.selItem(10101);
		Assert.Equal(10000 - 800 + 100, hero.getMoney());

		Run.Restart();
		Hero();
		items = Catalogue();
		Assert.Equal(-1, items.getEquip(0));
		Assert.Equal(-1, items.getBagItemId(0));
		// 40004 is a coin-pack id, which BuyItem answers with -1.
		Assert.Equal(-1, items.BuyItem(40004));
	}

	[Fact]
	public void BuyingIntoAFullBagFailsWithoutTakingMoney() {
		Run.New();
		PlayerDataManager hero = Hero();
		hero.setMoney(1000000);
		ItemManager items = Catalogue();
		for (int n = 1; n <= 20; n++) Assert.Equal(n - 1, items.BuyItem(50300 + n));
		int left = hero.getMoney();
		// -2 marks the full bag, and the money check shows the price was not taken.
		Assert.Equal(-2, items.BuyItem(10101));
		Assert.Equal(left, hero.getMoney());
	}

	[Fact]
	public void BattleSumsGearHurtsEnemiesGivesKillExpAndHurtsTheFighter() {
		Run.New();
		PlayerDataManager hero = Hero();
		ItemManager items = Catalogue();
		items.BuyItem(10105);
		items.equipItem(10105);
		items.BuyItem(10202);
		items.equipItem(10202);
		battle b = battle.getBattle();
		b.Init();
		Assert.Equal(112 + 40, b.getHp());
		// The gear adds 40 hp, 50 attack and 10 defence to the base 112, 52 and 7.
		Assert.Equal(52 + 50, b.getAtk());
		Assert.Equal(7 + 10, b.getDef());

		emptyManager enemy = new emptyManager();
		enemy.setLevel(1);
		b.setHurtTimes(2);
		int[] blow = b.getHurtByPerson(enemy);
		Assert.Equal(1, blow[0]);
		// Damage is 204 give or take 5%, with integer division 193 to 214.
		Assert.InRange(blow[1], 204 * 95 / 100, 204 * 105 / 100);
		Assert.Equal(105 - blow[1], enemy.getEmptyBloodNow());
		// The kill added 10 experience, a tenth of level 1's 100.
		Assert.Equal(10f / 100, hero.ExpPer());

		int[] hurt = b.getHuetByEmpty(30);
		Assert.Equal((152 - hurt[1]) / 152f, b.getHpPer());
		// With integer division: 320 scaled 95% to 104% (304 to 332), less defence 7, doubled,
		// less 20, gives 574 to 630.
		Assert.InRange(hurt[1], (320 * 95 / 100 - 7) * 2 - 20, (320 * 104 / 100 - 7) * 2 - 20);
	}

	[Fact]
	public void KeyRoundTripsAndKeepsDifferentValuesApart() {
		key a = new key(), b = new key();
		foreach (string s in new[] { "0", "1", "-8071", "0.25", "Gangster", "111111", "" }) {
			Assert.Equal(s, b.Decrypto(a.Encrypto(s)));
			Assert.Equal(a.Encrypto(s), b.Encrypto(s));
		}
		Assert.NotEqual(a.Encrypto("10101"), a.Encrypto("10102"));
		Assert.NotEqual(a.Encrypto("1"), a.Encrypto("0"));
		// A string that was never coded comes back unchanged.
		Assert.Equal("not coded!", a.Decrypto("not coded!"));
	}
}
