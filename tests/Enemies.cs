using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The enemies and their wave controllers as the tests build them. Each kind is a prefab tagged "enemy" with its
/// script, an Animation, a CharacterController, a child "Sphere02" and blanks for its other inspector fields; the
/// controller of a stage holds a pool of each kind. Spawn points Position1-4 lie 8 units around the fighter.
/// </summary>
static class Enemies {
	public static readonly Vector3[] Points = { new Vector3(13, 0, 3), new Vector3(-3, 0, 3), new Vector3(5, 0, 11), new Vector3(5, 0, -5) };

	/// <summary>A stage with its wave controller (america below index 12, china from 12), and a fighter that counts the enemies' blows.</summary>
	public static AllControl Stage(int level, Action scene = null) {
		PlayerDataManager.getPlayer().initPlayer();
		GameObject fighter = StageScene.PlainFighter();
		fighter.AddComponent<Struck>();
		AllControl c = StageScene.Build(level, fighter);
		for (int n = 0; n < 4; n++) StageScene.Obj("Position" + (n + 1)).transform.position = Points[n];
		if (scene != null) scene();
		MonoBehaviour control = level < 12 ? (MonoBehaviour)StageScene.Asleep<WelrorixEnemyControl>("EnemyControl") : StageScene.Asleep<ChinaEnemyControl>("EnemyControl");
		Fill(control, false);
		control.gameObject.active = true;
		return StageScene.Start(c);
	}

	/// <summary>
	/// The rooms of a china stage along x, one per wave n: the door trigger "Door" + n at x = 20n with the door
	/// script given (if any), its entry China_door(2n-1) open at y 13 on its left, its exit China_door(2n) shut at
	/// y 7 on its right, and its four floors C_CHINA_floor(4n-3..4n) around it.
	/// </summary>
	public static void Rooms(int waves, Type door) {
		for (int n = 1; n <= waves; n++) {
			StageScene.Obj("China_door" + (2 * n - 1)).transform.position = new Vector3(20 * n - 5, 13, 0);
			StageScene.Obj("China_door" + 2 * n).transform.position = new Vector3(20 * n + 5, 7, 0);
			for (int k = 0; k < 4; k++) StageScene.Obj("C_CHINA_floor" + (4 * n - 3 + k)).transform.position = new Vector3(20 * n - 3 + 2 * k, 0, 4);
		}
		for (int n = 1; n <= waves && door != null; n++) {
			GameObject trigger = StageScene.Obj("Door" + n);
			trigger.transform.position = new Vector3(20 * n, 0, 0);
			BoxCollider box = trigger.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.center = new Vector3(0, 1, 0);
			trigger.AddComponent(door);
		}
	}

	/// <summary>The prefab of the kind a controller's pool field names.</summary>
	static GameObject Kind(string pool) {
		switch (pool) {
			case "womamGamePool": return Prefab<WomanScript>();
			case "man1GamePool": case "man2GamePool": case "man3GamePool": return Prefab<AI_Man>(m => m.whichKindManNum = pool[3] - '1');
			case "policeGamePool": return Prefab<AI_Police>();
			case "black1GamePool": case "black2GamePool": return Prefab<AI_Black>(b => b.gansterNum = pool[5] - '1');
			case "boss1GamePool": case "americaBoss1GamePool": return Prefab<AmericaBoss1>();
			case "boss2GamePool": case "americaBoss2GamePool": return Prefab<AmericaBoss2>();
			case "woodManGamePool": return Prefab<WoodManScript>();
			case "heshangGamePool": return Prefab<HeShangScript>();
			case "qiutuGamePool": return Prefab<QiuTuScript>();
			case "chinaBoss1GamePool": return Prefab<ChinaBoss1>();
			default: return Prefab<ChinaBigBoss>();
		}
	}

	static GameObject Prefab<T>(Action<T> set = null) where T : MonoBehaviour {
		GameObject go = StageScene.Prefab(typeof(T).Name, typeof(Animation), typeof(CharacterController));
		go.tag = "enemy";
		Part(go, "Sphere02", true);
		T script = go.AddComponent<T>();
		Fill(script, true);
		if (set != null) set(script);
		return go;
	}

	// Every inspector field left empty gets a blank: a child with a renderer (the fire a script copies is a prefab of
	// its own), a sound on the object, a material, a texture, or a pool of the kind the field names.
	static void Fill(MonoBehaviour script, bool prefab) {
		GameObject owner = script.gameObject;
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			Type t = f.FieldType;
			object v = f.GetValue(script);
			if (v != null) continue;
			if (t == typeof(GameObject)) v = f.Name == "fire" ? Engine.Prefab("fire") : Part(owner, f.Name, prefab);
			else if (t == typeof(AudioSource)) v = owner.AddComponent<AudioSource>();
			else if (t == typeof(Material)) v = new Material();
			else if (t == typeof(Texture2D)) v = new Texture2D(1, 1);
			else if (t == typeof(GamePool)) v = StageScene.Pool(f.Name, Kind(f.Name));
			f.SetValue(script, v);
		}
	}

	static GameObject Part(GameObject owner, string name, bool prefab) {
		GameObject go = prefab ? Engine.Prefab(name) : new GameObject(name);
		go.transform.parent = owner.transform;
		go.AddComponent<MeshRenderer>();
		if (name == "mylight") go.AddComponent<Light>();
		return go;
	}

	/// <summary>An enemy from a controller's pool, as the controllers spawn them: placed, then set to its level.</summary>
	public static GameObject Spawn(MonoBehaviour control, string pool, Vector3 at, int level) {
		GameObject e = ((GamePool)Get(control, pool)).SpawnGameObject(at, Vector3.zero, level);
		e.SendMessage("SetLevel", level);
		return e;
	}

	/// <summary>The live enemies.</summary>
	public static GameObject[] Live() { return GameObject.FindGameObjectsWithTag("enemy"); }

	/// <summary>The enemy's script.</summary>
	public static MonoBehaviour Script(GameObject enemy) {
		return enemy.GetComponentsInChildren(typeof(MonoBehaviour)).OfType<MonoBehaviour>().First(m => Get(m, "nowHpOfEmpty") != null);
	}

	public static int Hp(GameObject enemy) { return (int)Get(Script(enemy), "nowHpOfEmpty"); }

	/// <summary>A private field of a script, or null.</summary>
	public static object Get(object script, string field) {
		FieldInfo f = script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
		return f == null ? null : f.GetValue(script);
	}

	/// <summary>A blow of the fighter on the enemy: a box from the fighter's pool, as its combos spawn them.</summary>
	public static void Hit(GameObject enemy) {
		AllControl.playerHitBoxGamePool.SpawnGameObject(enemy.transform.position + new Vector3(0, 1, 0), Vector3.forward, 1, new Vector3(1, 2, 1), Vector3.zero, 0);
	}

	/// <summary>
	/// Runs up to frames frames, or until done says so, slaying the live enemies one at a time as a fighter would:
	/// a blow that kills, then the next enemy once the last one has gone back to its pool.
	/// </summary>
	public static bool Slay(int frames, Func<bool> done) {
		battle.getBattle().setHurtTimes(100000);
		GameObject target = null;
		for (int i = 0; i < frames && !done(); i++) {
			if (target == null || !target.active) target = Live().FirstOrDefault();
			if (target != null && Hp(target) > 0 && i % 10 == 0) Hit(target);
			Engine.Frame();
		}
		return done();
	}
}

/// <summary>On the fighter: counts the enemies' blows that reach it.</summary>
public class Struck : MonoBehaviour {
	public int blows;
	void OnTriggerEnter(Collider other) { if (other.tag == "NPChitbox") blows++; }
}
