using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests {
	// The only errors allowed: the seeker users' OnDisable on the copies a pool deactivates before their Start,
	// which throws in Unity as well and leaves the copy pooled.
	static void NoErrorsButPoolFill() {
		Assert.All(Engine.errors, e => Assert.Contains(".OnDisable()", e.StackTrace));
	}

	static GameObject[] Active(string name) {
		return GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == name + "(Clone)").ToArray();
	}

	// A spawn point's name, or the place itself.
	static string Where(Vector3 p) {
		bool point = Enemies.Points.Any(q => Mathf.Abs(q.x - p.x) < 0.1f && Mathf.Abs(q.z - p.z) < 0.1f);
		return point ? "point" : string.Format("({0:0.0},{1:0.0})", p.x, p.z);
	}

	// Logs each frame's new enemies (kind, hit points, place), then asks done.
	static Func<bool> Spawns(List<string> log, Func<bool> done) {
		HashSet<GameObject> live = new HashSet<GameObject>();
		return () => {
			live.RemoveWhere(e => !e.active);
			List<string> fresh = new List<string>();
			foreach (GameObject e in Enemies.Live())
				if (live.Add(e)) fresh.Add(e.name.Replace("(Clone)", "") + " " + Enemies.Hp(e) + " " + Where(e.transform.position));
			if (fresh.Count > 0) log.Add(string.Join(", ", fresh.OrderBy(f => f)));
			return done();
		};
	}

	[Fact]
	public void AmericaWavesSpawnAtThePointsAtTheirLevelsAndTheLastDeathWinsTheBossStagesAddABossPerWin() {
		Run.New();
		Enemies.Stage(2);
		List<string> log = new List<string>();
		Assert.True(Enemies.Slay(3000, Spawns(log, () => AllControl.winNow)));
		// Level n has n²·25+80 hit points; the first pair stands at its own places, the waves at Position1-4. The
		// second wave's gate holds with one of the pair left, and the third's at once after it (totalLeft is not
		// recounted in between), so they come together.
		Assert.Equal(new[] {
			"AI_Man 105 (-3.5,-5.5), WomanScript 105 (2.3,13.0)",
			"AI_Man 105 point, AI_Man 305 point, AI_Man 705 point, WomanScript 105 point, WomanScript 305 point" }, log);

		// Amerca4_boss twice, then Amerca9: as many bosses as wins before, plus one.
		List<string> bosses = new List<string>();
		foreach (int level in new[] { 6, 6, 11 }) {
			Run.Restart();
			Enemies.Stage(level);
			Assert.True(Enemies.Slay(3000, Spawns(bosses, () => AllControl.winNow)));
			Engine.Run(2);
		}
		Assert.Equal(new[] { "AmericaBoss1 50705 point", "AmericaBoss1 50705 point, AmericaBoss1 50705 point", "AmericaBoss2 140705 point" }, bosses);
		Assert.Equal(2, PlayerPrefs.GetInt("SceneCont_5"));
		Assert.Equal(1, PlayerPrefs.GetInt("SceneCont_10"));

		// Amerca0's first pair slain together: the living count passes the second wave's gate, which opens all the same.
		Run.Restart();
		Enemies.Stage(2);
		Engine.Run(10);
		battle.getBattle().setHurtTimes(100000);
		foreach (GameObject e in Enemies.Live()) Enemies.Hit(e);
		List<string> together = new List<string>();
		Assert.True(Enemies.Slay(600, Spawns(together, () => together.Count == 2)));

		// Amerca7_wuxian, endless: each cleared wave brings the next one level up, 17 to 19 after the first.
		Run.Restart();
		Enemies.Stage(9);
		List<string> endless = new List<string>();
		Assert.True(Enemies.Slay(3000, Spawns(endless, () => endless.Count == 2)));
		Func<string, IEnumerable<int>> levels = wave => wave.Split(", ").Select(s => (int)Math.Sqrt((int.Parse(s.Split(' ')[1]) - 80) / 25)).Distinct().OrderBy(l => l);
		Assert.Equal(new[] { 16, 17, 18 }, levels(endless[0]));
		Assert.Equal(new[] { 17, 18, 19 }, levels(endless[1]));
		NoErrorsButPoolFill();
	}

	[Fact]
	public void ChinaWavesStartAtEachDoorTheExitRisesWhenTheWaveIsClearedAndTheLastWaveWins() {
		Run.New();
		// china2: waves of HeShang, then QiuTu among them at the end, on the rooms' four floors.
		Enemies.Stage(14, () => Enemies.Rooms(13, typeof(ChinaOpenDoor)));
		int[] sizes = { 1, 2, 2, 2, 3, 3, 4, 4, 4, 2, 4, 1, 4 };
		for (int n = 1; n <= 13; n++) {
			Transform entry = GameObject.Find("China_door" + (2 * n - 1)).transform, exit = GameObject.Find("China_door" + 2 * n).transform;
			Assert.Empty(Enemies.Live());
			AllControl.player.transform.position = new Vector3(20 * n, 0, 0);
			Engine.Run(35);
			Assert.True(entry.position.y <= 7);
			Assert.Equal(7, exit.position.y, 3);
			GameObject[] wave = Enemies.Live();
			Assert.Equal(sizes[n - 1], wave.Length);
			Assert.All(wave, e => Assert.InRange(e.transform.position.x, 20 * n - 3, 20 * n + 3));
			Assert.True(Enemies.Slay(1500, () => exit.position.y >= 13), "wave " + n + " cleared");
		}
		Engine.Run(5);
		Assert.True(AllControl.winNow);
		NoErrorsButPoolFill();
	}

	[Fact]
	public void ASingleFloorRoomAndTheDoorlessBossHall() {
		// A door with one floor (china5's waves come one at a time): a QiuTu stands on it, and the exit rises once it is dead.
		Run.New();
		Enemies.Stage(17, () => Enemies.Rooms(1, typeof(China17OpwnDoor)));
		Transform exit = GameObject.Find("China_door2").transform;
		AllControl.player.transform.position = new Vector3(20, 0, 0);
		Engine.Run(35);
		Assert.Equal("QiuTuScript(Clone) (17.0, 0.5, 4.0)", string.Join(", ", Enemies.Live().Select(e => e.name + " " + e.transform.position)));
		Assert.True(Enemies.Slay(600, () => exit.position.y >= 13));

		// china4 has no doors: two ChinaBoss1 come on the floors at once, and the stage is won when both are dead.
		Run.Restart();
		Enemies.Stage(16, () => { Enemies.Rooms(1, null); StageScene.Obj("ChinaScene4", typeof(ChinaScene4)); });
		Engine.Run(6);
		Assert.Equal(new[] { "ChinaBoss1(Clone)", "ChinaBoss1(Clone)" }, Enemies.Live().Select(e => e.name));
		Assert.True(Enemies.Slay(1500, () => AllControl.winNow));
		NoErrorsButPoolFill();
	}

	[Fact]
	public void TheHubRaisesTheDoorsByTotalStarsAndAStageTriggerFadesOutAndLoadsItsStage() {
		Run.New();
		for (int n = 1; n <= 10; n++) PlayerPrefs.SetInt("SceneStar_" + n, 2);
		GameObject fade = null, gate = null;
		Enemies.Stage(12, () => {
			ChinaScene0door hub = StageScene.Asleep<ChinaScene0door>("ChinaScene0door");
			for (int n = 12; n <= 20; n++) typeof(ChinaScene0door).GetField("door" + n).SetValue(hub, StageScene.Obj("door" + n).transform);
			hub.gameObject.active = true;
			fade = StageScene.Obj("FadeCube", typeof(MeshRenderer));
			fade.renderer.material.color = new Color(0, 0, 0, 0);
			gate = StageScene.Obj("ChoseScene3");
			gate.transform.position = new Vector3(30, 0, 0);
			gate.AddComponent<BoxCollider>().isTrigger = true;
			gate.AddComponent<China0ChoseScene>().id = 3;
		});
		// 20 stars pass the thresholds of doors 12 to 14 (16, 18 and 20 stars), not those of the others.
		Assert.Equal(new float[] { 10, 10, 10, 0, 0, 0, 0, 0, 0 }, Enumerable.Range(12, 9).Select(n => GameObject.Find("door" + n).transform.position.y));
		Engine.Run(5);
		AllControl.player.transform.position = gate.transform.position;
		Engine.Run(15);
		Assert.InRange(fade.renderer.material.color.a, 0.3f, 0.7f);
		Assert.Equal(12, Application.loadedLevel);
		Engine.Run(20);
		Assert.Equal(15, Application.loadedLevel);
	}

	[Fact]
	public void TheMoneyStageDropsCoinsEverySecond() {
		Run.New();
		Vector3 at = new Vector3(25, 0, 25);
		Enemies.Stage(7, () => StageScene.Obj("MoneyDrop", typeof(AmercaMoneySceneDrop)).transform.position = at);
		Func<int> near = () => Active("Coin").Count(c => Vector3.Distance(c.transform.position, at) < 12);
		Engine.Run(25);
		Assert.Equal(0, near());
		int[] counts = new int[4];
		for (int s = 0; s < 4; s++) {
			Engine.Run(30);
			counts[s] = near();
		}
		Assert.True(counts[0] > 0 && counts[1] > counts[0] && counts[2] > counts[1] && counts[3] > counts[2], string.Join(",", counts));
	}

	static bool Swinging(GameObject e) { return e.animation.IsPlaying("hit2") || e.animation.IsPlaying("hit3"); }

	// A blow of the fighter standing on the given side of the enemy, once the last box has gone: one number, the damage taken; a hit effect; its reaction.
	static void Blow(GameObject e, float side, string reaction) {
		for (int i = 0; i < 300 && (Swinging(e) || GameObject.FindWithTag("playerHitBox") != null); i++) Engine.Frame();
		AllControl.player.transform.position = e.transform.position + e.transform.forward * side;
		int hp = Enemies.Hp(e);
		GameObject[] numbers = Active("NpcBloodNum"), effects = Active("Star");
		battle.getBattle().setHurtTimes(1);
		Enemies.Hit(e);
		Engine.Run(2);
		Assert.Equal(new[] { (hp - Enemies.Hp(e)).ToString() }, Active("NpcBloodNum").Except(numbers).Select(n => n.GetComponent<SpriteText>().Text));
		Assert.NotEmpty(Active("Star").Except(effects));
		Assert.True(e.animation.IsPlaying(reaction), e.name + " " + reaction);
	}

	// One enemy of a kind at its level: it reaches the fighter and strikes it (the wanderers walk their path instead),
	// takes a blow from behind and one from the front, then dies: coins where it fell, a fade, back to its pool, its
	// death counted by the controller.
	static void Fight(MonoBehaviour control, string pool, int level, string back, string front) {
		Transform fighter = AllControl.player.transform;
		fighter.position = new Vector3(5, 0, 3);
		GameObject e = Enemies.Spawn(control, pool, new Vector3(5, 0, 9), level);
		Assert.Equal(level * level * 25 + 80, Enemies.Hp(e));
		MonoBehaviour script = Enemies.Script(e);
		Struck struck = fighter.GetComponent<Struck>();
		int blows = struck.blows;
		if (script is AI_Man || script is WomanScript) {
			Engine.Run(90);
			Assert.True(Vector3.Distance(new Vector3(5, 0, 9), e.transform.position) > 1, e.name + " walks");
		} else {
			for (int i = 0; i < 600 && struck.blows == blows; i++) {
				fighter.position = e.transform.position + e.transform.forward;
				Engine.Frame();
			}
			Assert.True(struck.blows > blows, e.name + " strikes");
		}
		fighter.position = new Vector3(5, 0, -30);
		Blow(e, -2, back);
		Blow(e, 2, front);

		fighter.position = new Vector3(5, 0, -30);
		int deaths = (int)Enemies.Get(control, "totalHaveDeath");
		GameObject[] coins = Active("Coin");
		float alpha = 1;
		Assert.True(Enemies.Slay(300, () => {
			if (e.active) alpha = Math.Min(alpha, ((GameObject)Enemies.Get(script, "mybody")).renderer.material.color.a);
			return !e.active;
		}), e.name + " goes back to its pool");
		Engine.Run(6);
		Assert.True(alpha < 0.5f, e.name + " fades");
		Assert.True(Active("Coin").Except(coins).Any(c => Vector3.Distance(c.transform.position, e.transform.position) < 10), e.name + " drops coins");
		Assert.Equal(deaths + 1, Enemies.Get(control, "totalHaveDeath"));
	}

	[Fact]
	public void AmericaKindsReachTheFighterStrikeTakeTheirHitsAndDieAWomanCountsForAchievement16() {
		Run.New();
		Enemies.Stage(7);
		Engine.Run(2);
		MonoBehaviour control = WelrorixEnemyControl.welrorixEnemyControl;
		Fight(control, "womamGamePool", 5, "backByHit", "frontByHit");
		Assert.Equal(1, PlayerPrefs.GetInt("PocketFighter16"));
		Assert.Equal(0, PlayerPrefs.GetInt("PocketFighter01"));
		Fight(control, "man2GamePool", 5, "byHit", "byHit");
		Fight(control, "policeGamePool", 12, "backByHit", "frontByHit");
		Fight(control, "black2GamePool", 22, "backByHit", "frontByHit");
		// Spawned long after the start, far from the spawn points it walks to, a police checks once a second whether it is
		// stuck (a man every 3 s), so it keeps its target; stepping off a ledge twice, it falls the second time as the first.
		Engine.Run(300);
		foreach (string pool in new[] { "policeGamePool", "man1GamePool" }) {
			GameObject late = Enemies.Spawn(control, pool, new Vector3(5, 0, 60), 5);
			MonoBehaviour ai = Enemies.Script(late);
			Engine.Frame();
			object target = Enemies.Get(ai, "target");
			int picks = 0;
			for (int i = 0; i < 30; i++) {
				Engine.Frame();
				if (Enemies.Get(ai, "target") != target) picks++;
				target = Enemies.Get(ai, "target");
			}
			Assert.InRange(picks, 0, 1);
			float[] after2 = new float[2];
			for (int n = 0; n < 2; n++, Engine.Run(20)) {
				late.transform.position += new Vector3(0, 3, 0);
				Engine.Run(2);
				after2[n] = late.transform.position.y;
			}
			Assert.Equal(after2[0], after2[1], 3);
		}
		NoErrorsButPoolFill();
	}

	[Fact]
	public void ChinaKindsAndTheBossesReachTheFighterStrikeTakeOneDamagePerHitAndDie() {
		Run.New();
		Enemies.Stage(12);
		Engine.Run(2);
		MonoBehaviour control = ChinaEnemyControl.chinaEnemyControlScript;
		// A WoodMan hit from the front within reach swings back at once.
		Fight(control, "woodManGamePool", 30, "byHit", "hit");
		Fight(control, "heshangGamePool", 40, "backByHit", "frontByHit");
		Fight(control, "qiutuGamePool", 55, "backByHit", "frontByHit");
		Fight(control, "chinaBoss1GamePool", 70, "backByHit", "frontByHit");
		GameObject[] shown = Active("MagicByHit");
		Fight(control, "chinaBoss2GamePool", 100, "backByHit", "frontByHit");
		// The big boss gave back the effects it showed, the hits' and its death's.
		Assert.Empty(Active("MagicByHit").Except(shown));
		Fight(control, "americaBoss1GamePool", 70, "backByHit", "frontByHit");
		Fight(control, "americaBoss2GamePool", 70, "backByHit", "frontByHit");
		NoErrorsButPoolFill();

		// Fresh bosses. A big boss that comes down above the floor falls onto it, walking, and does not leap at the fighter.
		Run.Restart();
		Enemies.Stage(12);
		Engine.Run(2);
		control = ChinaEnemyControl.chinaEnemyControlScript;
		GameObject high = Enemies.Spawn(control, "chinaBoss2GamePool", new Vector3(5, 3, 40), 100);
		AllControl.player.transform.position = new Vector3(5, 0, 3);
		Engine.Run(90);
		Assert.Equal(0, high.transform.position.y);
		Assert.InRange(high.transform.position.z, 20, 39);
		// A hit during the fire attacks (its fire, ChinaBoss1's hit3) puts out the fire they lit.
		Action<GameObject> fireOut = boss => {
			MonoBehaviour script = Enemies.Script(boss);
			for (int i = 0; i < 1800 && !(GameObject)Enemies.Get(script, "myFire"); i++) {
				AllControl.player.transform.position = boss.transform.position + boss.transform.forward * 3;
				Engine.Frame();
			}
			GameObject fire = (GameObject)Enemies.Get(script, "myFire");
			Assert.True(fire, boss.name + " lights its fire");
			battle.getBattle().setHurtTimes(1);
			Enemies.Hit(boss);
			Engine.Run(2);
			Assert.False(fire, boss.name + " puts out its fire when hit");
			Assert.True(Enemies.Slay(300, () => !boss.active));
		};
		fireOut(high);
		fireOut(Enemies.Spawn(control, "chinaBoss1GamePool", new Vector3(5, 0, 9), 70));
		NoErrorsButPoolFill();
	}

	// An enemy of a pool at one level, killed and faded back into its pool, then spawned again at another, far from the
	// spawn points and the fighter: the same copy comes back to life with the new level's texture (named, if the kind has
	// them), and a wanderer killed where its path ends falls, fades and goes back to its pool again.
	static MonoBehaviour Reuse(MonoBehaviour control, string pool, int first, int then, string texture) {
		GameObject e = Enemies.Spawn(control, pool, new Vector3(5, 0, 9), first);
		Engine.Run(5);
		Assert.True(Enemies.Slay(300, () => !e.active), e.name + " goes back to its pool");
		Assert.Same(e, Enemies.Spawn(control, pool, new Vector3(5, 0, -60), then));
		Engine.Run(30);
		Assert.False(e.animation.IsPlaying("fall"), e.name + " lives again");
		MonoBehaviour script = Enemies.Script(e);
		if (texture != null) Assert.Same(Enemies.Get(script, texture), ((GameObject)Enemies.Get(script, "mybody")).renderer.material.mainTexture);
		for (int i = 0; i < 900 && Enemies.Get(script, "path") is Vector3[] path && (int)Enemies.Get(script, "pathIndex") < path.Length; i++) Engine.Frame();
		Assert.True(Enemies.Slay(300, () => !e.active), e.name + " goes back to its pool again");
		return script;
	}

	[Fact]
	public void AnEnemyBackFromItsPoolAtAnotherLevelShowsThatLevelsTextureAndStyleAndDiesAgain() {
		Run.New();
		Enemies.Stage(7);
		Engine.Run(2);
		AllControl.player.transform.position = new Vector3(-60, 0, 60);
		MonoBehaviour control = WelrorixEnemyControl.welrorixEnemyControl;
		Reuse(control, "policeGamePool", 5, 12, "texture2");
		Reuse(control, "black1GamePool", 5, 22, "texture2");
		Assert.Equal(2, Enemies.Get(Reuse(control, "man1GamePool", 1, 4, null), "styleNum"));
		Reuse(control, "womamGamePool", 1, 4, null);
		Run.Restart();
		Enemies.Stage(12);
		Engine.Run(2);
		AllControl.player.transform.position = new Vector3(-60, 0, 60);
		control = ChinaEnemyControl.chinaEnemyControlScript;
		Reuse(control, "woodManGamePool", 30, 38, "texture2");
		Reuse(control, "heshangGamePool", 40, 43, "texture2");
		Reuse(control, "qiutuGamePool", 55, 63, "texture2");
		NoErrorsButPoolFill();
	}
}
