using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FighterTests {
	static void Hold(Vector2 at) {
		Input.SetTouches(new Touch(1, at, TouchPhase.Began));
		Engine.Frame();
		Input.SetTouches(new Touch(1, at, TouchPhase.Stationary));
	}

	[Fact]
	public void APadFingerMovesTheFighterAlongTheCamerasAxesAndTurnsIt() {
		Run.New();
		Fighters.Stage(1);
		Transform f = AllControl.player.transform;
		// The camera looks along +x, so its right is -z.
		GameObject.Find("Main Camera").transform.rotation = Quaternion.Euler(30, 90, 0);
		Hold(Fighters.Pad + new Vector2(90, 0));
		Engine.Run(10);
		Assert.True(f.position.z < 1);
		Assert.Equal(5, f.position.x, 2);
		Assert.Equal(-1, f.forward.z, 2);
		Assert.True(f.GetComponent<Animation>().IsPlaying("run"));
		Input.SetTouches();
		Engine.Run(2);
		Vector3 stop = f.position;
		Engine.Run(5);
		Assert.Equal(stop, f.position);
		Assert.True(f.GetComponent<Animation>().IsPlaying("idle"));
		Assert.Empty(Engine.errors);
	}

	// A combo's taps (1 = A, 2 = B) 0.1 s apart on a fresh stage, skills bought or not, with a target ahead, run out:
	// the target's losses and each fall of the magic bar in units of the skill costs (1/muna).
	static (List<int> blows, List<double> costs) Combo(int fighter, bool skills, int[] taps, Action each = null) {
		Run.New();
		for (int k = 1; skills && k <= 3 * fighter; k++) PlayerPrefs.SetInt((fighter == 1 ? "PlayerOneSkill" : "PlayerTwoSkill") + k, 1);
		AllControl c = Fighters.Stage(fighter);
		Transform f = AllControl.player.transform;
		Target target = Fighters.TargetAt(f.position + f.forward * 1.8f);
		int level = PlayerDataManager.getPlayer().getLevel();
		float muna = battle.getBattle().getAgi() + (fighter == 1 ? level * level / 2 : level * level);
		List<double> costs = new List<double>();
		for (int i = 0; i < 150; i++) {
			int tap = i % 3 == 0 && i / 3 < taps.Length ? taps[i / 3] : 0;
			Input.SetTouches(tap == 0 ? new Touch[0] : new[] { new Touch(0, tap == 1 ? Fighters.A : Fighters.B, TouchPhase.Began) });
			float before = c.magic.Value;
			Engine.Frame();
			if (c.magic.Value < before) costs.Add(Math.Round((before - c.magic.Value) * muna, 1));
			if (each != null) each();
		}
		// Each box went back to its pool once its blow was done.
		Assert.Empty(GameObject.FindGameObjectsWithTag("playerHitBox"));
		Assert.Empty(Engine.errors);
		return (target.damage, costs);
	}

	// Each blow is the fighter's attack times the combo's multiplier, give or take 5%.
	static void Blows(List<int> blows, params float[] times) {
		int atk = battle.getBattle().getAtk();
		Assert.Equal(times.Length, blows.Count);
		for (int i = 0; i < times.Length; i++) Assert.InRange(blows[i], (int)(atk * times[i] * 95 / 100), (int)(atk * times[i] * 104 / 100));
	}

	// How far to a side of its swing each new hit box of the combos comes out from the fighter.
	static List<float> Sides(int fighter, params int[][] combos) {
		List<float> side = new List<float>();
		HashSet<GameObject> last = new HashSet<GameObject>();
		foreach (int[] taps in combos)
			Combo(fighter, true, taps, () => {
				GameObject[] boxes = GameObject.FindGameObjectsWithTag("playerHitBox");
				foreach (GameObject box in boxes) if (!last.Contains(box)) side.Add(Vector3.Dot(box.transform.position - AllControl.player.transform.position, box.transform.right));
				last = new HashSet<GameObject>(boxes);
			});
		return side;
	}

	[Fact]
	public void FighterOnesCombosHitTheTargetThroughThePoolWithTheirMultipliersAndCosts() {
		var a = Combo(1, true, new[] { 1 });
		Blows(a.blows, 1);
		Assert.Equal(new[] { 1.5 }, a.costs);
		var aa = Combo(1, true, new[] { 1, 1 });
		Blows(aa.blows, 1, 1.2f);
		Assert.Equal(new[] { 1.5, 2.5 }, aa.costs);
		var aaa = Combo(1, true, new[] { 1, 1, 1 });
		Blows(aaa.blows, 1, 1.2f, 1.5f);
		Assert.Equal(new[] { 1.5, 2.5, 4.5 }, aaa.costs);
		var b = Combo(1, true, new[] { 2 });
		Blows(b.blows, 1.2f);
		Assert.Equal(new[] { 3.5 }, b.costs);
		var ab = Combo(1, true, new[] { 1, 2 });
		Blows(ab.blows, 2);
		Assert.Equal(new[] { 5.5 }, ab.costs);
		// Each box comes out from the fighter straight along its swing, none off to a side.
		Assert.All(Sides(1, new[] { 1, 1, 1 }), d => Assert.InRange(d, -0.2f, 0.2f));
	}

	[Fact]
	public void FighterTwosCombosHitTheTargetAndAPlusBSendsItsAuraAlongTheFacing() {
		Blows(Combo(2, true, new[] { 1, 1, 1 }).blows, 1, 1.2f, 1.5f);
		var aaab = Combo(2, true, new[] { 1, 1, 1, 2 });
		Blows(aaab.blows, 1, 1.2f, 1.5f, 2);
		Assert.Equal(new[] { 1.5, 1.5, 1.5, 4.5 }, aaab.costs);
		var bbb = Combo(2, true, new[] { 2, 2, 2 });
		Blows(bbb.blows, 1, 1.3f, 1.6f);
		Assert.Equal(new[] { 1.5, 1.5, 3.5 }, bbb.costs);

		HashSet<GameObject> swords = new HashSet<GameObject>();
		var ab = Combo(2, true, new[] { 1, 2 }, () => {
			foreach (GameObject g in GameObject.FindGameObjectsWithTag("Untagged")) if (g.name == "ABMagicEffect(Clone)") swords.Add(g);
		});
		Blows(ab.blows, 2);
		Assert.Equal(new[] { 5.5 }, ab.costs);
		// One every 0.6 s, 3, 5, 7 and 9 ahead of where the fighter stood (5, 0, 3) facing +x; each gone after its time.
		Assert.Equal(new[] { 8.0, 10, 12, 14 }, swords.Select(s => Math.Round(s.transform.position.x, 2)).OrderBy(x => x));
		Assert.All(swords, s => Assert.Equal(3, s.transform.position.z, 3));
		Engine.Run(30);
		Assert.All(swords, s => Assert.False(s));
		Assert.Null(GameObject.Find("ABMagic(Clone)"));
		// The A+B button's whirl fades in for half a second, fades out, then goes back to its pool.
		GameObject whirl = AllControl.TanadoGamePool.SpawnGameObject(AllControl.player.transform.position, Vector3.up);
		Engine.Run(45);
		Assert.False(whirl.active);
		// Each box comes out from the fighter straight along its swing, none off to a side.
		Assert.All(Sides(2, new[] { 1, 1, 1 }, new[] { 2, 2, 2 }, new[] { 1, 2 }), d => Assert.InRange(d, -0.2f, 0.2f));
	}

	[Fact]
	public void LockedSkillsSlowTapsAndAnEmptyMagicBarLeaveOnlyTheFirstBlowOrNone() {
		foreach (int[] taps in new[] { new[] { 1, 1 }, new[] { 1, 2 }, new[] { 1, 1, 1 } }) Blows(Combo(1, false, taps).blows, 1);
		foreach (int[] taps in new[] { new[] { 1, 1 }, new[] { 2, 2 }, new[] { 1, 2 } }) Blows(Combo(2, false, taps).blows, 1);
		// A second tap 0.3 s after the first closes the combo instead.
		Run.New();
		PlayerPrefs.SetInt("PlayerOneSkill1", 1);
		AllControl c = Fighters.Stage(1);
		Target target = Fighters.TargetAt(AllControl.player.transform.position + Vector3.right * 1.8f);
		Fighters.Taps(9, 1, 1);
		Engine.Run(60);
		Blows(target.damage, 1);
		c.magic.Value = 0;
		Fighters.Taps(3, 1);
		Engine.Run(60);
		Blows(target.damage, 1);
		// The bar empties just before a quick second tap that makes no bought skill: that tap is dropped, the first blow lands.
		foreach (int fighter in new[] { 1, 2 })
			foreach (int[] taps in new[] { new[] { 1, 1 }, new[] { 1, 2 }, new[] { 2, 1 }, new[] { 2, 2 } }) {
				int frame = 0;
				var drained = Combo(fighter, false, taps, () => { if (++frame == 3) GameObject.Find("ProgressBar_magic").GetComponent<UIProgressBar>().Value = 0; });
				Blows(drained.blows, fighter == 1 && taps[0] == 2 ? 1.2f : 1);
			}
		// The same at the last quick tap of a longer combo whose whole skill is not bought.
		foreach (var (fighter, bought, taps) in new[] { (1, new[] { 1 }, new[] { 1, 1, 1 }), (2, new[] { 1 }, new[] { 1, 1, 1 }), (2, new[] { 4 }, new[] { 2, 2, 2 }), (2, new[] { 1, 2 }, new[] { 1, 1, 1, 2 }) }) {
			Run.New();
			foreach (int k in bought) PlayerPrefs.SetInt((fighter == 1 ? "PlayerOneSkill" : "PlayerTwoSkill") + k, 1);
			c = Fighters.Stage(fighter);
			Fighters.Taps(2, taps.Take(taps.Length - 1).ToArray());
			c.magic.Value = 0;
			Fighters.Taps(2, taps.Last());
			Engine.Run(90);
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void AnEnemysBoxLowersTheBloodByBattlesRuleShowsTheNumberAndAtZeroTheFighterFalls() {
		foreach (int fighter in new[] { 1, 2 }) {
			Run.New();
			AllControl c = Fighters.Stage(fighter);
			Transform f = AllControl.player.transform;
			Animation clips = f.GetComponent<Animation>();
			MonoBehaviour script = (MonoBehaviour)f.GetComponent(fighter == 1 ? "PlayerOneScript" : "PlayerTwoScript");
			// A level-5 enemy's swing from 1.5 ahead, reaching back over the fighter, as an enemy spawns it.
			AllControl.NPChitBoxGamePool.SpawnGameObject(f.position + f.forward * 1.5f + Vector3.up, -f.forward, 10, new Vector3(1, 2, 2), new Vector3(0, 0, 0.5f), 5);
			Engine.Run(2);
			Assert.True(clips.IsPlaying(fighter == 1 ? "frontByHit" : "frontbyhit"));
			int shown = int.Parse(GameObject.Find("MyBloodNum(Clone)").GetComponent<SpriteText>().Text);
			// emptyManager's rule: (attack 28 +-5% less the fighter's defence) * 2.
			int def = battle.getBattle().getDef();
			Assert.InRange(shown, (28 * 95 / 100 - def) * 2, (28 * 104 / 100 - def) * 2);
			Assert.Equal(1 - (float)shown / battle.getBattle().getHp(), c.blood.Value, 4);
			Assert.True(f.position.x < 5);
			Assert.Equal(1, GameObject.Find("MagicByHit(Clone)").GetComponent<SuperSprite>().playing);
			Engine.Run(30);
			Assert.True(clips.IsPlaying("idle"));
			// A level-5 blow from behind: once the reaction ends, the flash is back in its pool.
			AllControl.NPChitBoxGamePool.SpawnGameObject(f.position - f.forward + Vector3.up, f.forward, 10, new Vector3(1, 2, 2), new Vector3(0, 0, 0.5f), 5);
			Engine.Run(40);
			Assert.Null(GameObject.Find("MagicByHit(Clone)"));

			// A level-40 blow from behind takes all the blood.
			AllControl.NPChitBoxGamePool.SpawnGameObject(f.position - f.forward + Vector3.up, f.forward, 10, new Vector3(1, 2, 2), new Vector3(0, 0, 0.5f), 40);
			Engine.Run(2);
			Assert.Equal(0, c.blood.Value);
			Assert.True(clips.IsPlaying("fall"));
			Engine.Run(40);
			Assert.False(script.enabled);
			Assert.False(c.A.active || c.B.active || c.joystick.active);
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void TheCamerasTheSoundAndTheLightFollowTheFighterAndAWallTurnsTheThirdCamera() {
		Run.New();
		Fighters.Stage(1);
		Transform f = AllControl.player.transform;
		Transform[] cams = { StageScene.Obj("Camera1", typeof(SmoothFollow_1)).transform, StageScene.Obj("Camera2", typeof(camera2)).transform, StageScene.Obj("Camera3", typeof(cameracontrol2)).transform };
		Transform sound = StageScene.Obj("GroundMusic", typeof(GoundMusicLocaion)).transform, light = StageScene.Obj("PlayerLight", typeof(PlayerLight)).transform;
		GameObject wall = StageScene.Obj("Wall", typeof(BoxCollider));
		wall.tag = "wall";
		wall.transform.position = new Vector3(2, 5, 6);
		wall.transform.localScale = new Vector3(20, 10, 1);
		f.position = new Vector3(2, 0, 0);
		Engine.Run(150);
		Vector3[] behind = { new Vector3(0, 14, -14), new Vector3(-14, 14, 0), new Vector3(-13, 13, 0) };
		for (int i = 0; i < 3; i++) {
			Assert.True(Vector3.Distance(f.position + behind[i], cams[i].position) < 0.1f, cams[i].name + " at " + cams[i].position);
			Assert.True(Vector3.Dot(cams[i].forward, (f.position - cams[i].position).normalized) > 0.999f);
		}
		Assert.Equal(f.position, sound.position);
		Assert.Equal(f.position + new Vector3(0, 4, -1), light.position);
		// Far up the stage the first camera comes closer, then stops where it was.
		f.position = new Vector3(2, 0, 13);
		Engine.Frame();
		Assert.Equal(0, cams[0].position.z, 3);
		f.position = new Vector3(2, 0, 25);
		Engine.Frame();
		Assert.Equal(0, cams[0].position.z, 3);
		// Walls between the third camera and the fighter turn it a quarter each time, the same way all round, through 270 to 0.
		for (int k = 0; k < 4; k++) {
			Vector3 side = cams[2].position - f.position;
			side.y = 0;
			wall.transform.position = f.position + side / 2 + new Vector3(0, 5, 0);
			wall.transform.localScale = Mathf.Abs(side.x) > Mathf.Abs(side.z) ? new Vector3(1, 10, 20) : new Vector3(20, 10, 1);
			f.forward = cams[2].right;
			Engine.Run(150);
			Assert.InRange(Vector3.Dot(side, cams[2].position - f.position), -1, 1);
		}
	}

	[Fact]
	public void ThePadRingDimsUnderAFingerTheHintsTakeTurnsAndTheButtonsPulse() {
		Run.New();
		AllControl c = Fighters.Stage(1);
		LeftTapRound round = StageScene.Asleep<LeftTapRound>("LeftTapRound");
		round.leftPad = c.Pad;
		round.round2 = StageScene.Gui("round2", 0.2f);
		round.gameObject.active = true;
		Engine.Run(5);
		Assert.InRange(round.round2.color.a, 0.5f, 0.7f);
		Hold(Fighters.Pad);
		Engine.Run(15);
		Assert.InRange(round.round2.color.a, 0, 0.2f);
		Input.SetTouches();

		Tap tap = StageScene.Asleep<Tap>("Tap");
		tap.tap1 = StageScene.Obj("tap1");
		tap.tap2 = StageScene.Obj("tap2");
		tap.gameObject.active = true;
		Assert.False(tap.tap1.active || tap.tap2.active);
		Engine.Frame();
		Assert.True(tap.tap1.active && !tap.tap2.active);
		Engine.Run(16);
		Assert.True(tap.tap2.active && !tap.tap1.active);

		Renderer circle = StageScene.Obj("ChoseCircle", typeof(MeshRenderer), typeof(ButtonShine)).GetComponent<Renderer>();
		GUITexture loading = StageScene.Gui("Loading");
		loading.gameObject.AddComponent<shinaLoading>();
		List<float> shine = new List<float>(), load = new List<float>();
		for (int i = 0; i < 60; i++) {
			Engine.Frame();
			shine.Add(circle.material.color.a);
			load.Add(loading.color.a);
		}
		Assert.InRange(shine.Min(), 0.2f, 0.3f);
		Assert.InRange(shine.Max(), 1, 1.1f);
		Assert.InRange(load.Min(), -0.07f, 0);
		Assert.InRange(load.Max(), 1.1f, 1.17f);
		Assert.InRange(circle.transform.localScale.x, 1.4f, 1.55f);
	}
}
