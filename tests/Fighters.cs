using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The fighters' prefabs as AllControl instantiates them: the fighter's script, the joystick movement, a character
/// body and its clips, tagged "Player"; every inspector field a blank child (sounds, the slash sprite, the aura,
/// weapon models, suits) or a blank texture.
/// </summary>
static class Fighters {
	public static GameObject One() { return Fighter<PlayerOneScript>("PlayerOne"); }
	public static GameObject Two() { return Fighter<PlayerTwoScript>("PlayerTwo"); }

	static GameObject Fighter<T>(string name) where T : MonoBehaviour {
		GameObject f = StageScene.Prefab(name, typeof(CharacterController), typeof(Animation));
		f.tag = "Player";
		T script = f.AddComponent<T>();
		f.AddComponent<CameraAndJoystick>();
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (field.GetValue(script) != null) continue;
			if (field.FieldType == typeof(Texture2D)) { field.SetValue(script, new Texture2D(1, 1)); continue; }
			GameObject child = StageScene.Prefab(field.Name, typeof(MeshRenderer));
			child.transform.parent = f.transform;
			if (field.FieldType == typeof(GameObject)) field.SetValue(script, child);
			else if (field.FieldType == typeof(Transform)) field.SetValue(script, child.transform);
			else if (typeof(Component).IsAssignableFrom(field.FieldType)) field.SetValue(script, child.AddComponent(field.FieldType));
		}
		return f;
	}

	/// <summary>A stage (index 2) with fighter 1 or 2 selected, past its intro, the pad and buttons showing.</summary>
	public static AllControl Stage(int fighter) {
		PlayerDataManager.getPlayer().setType(fighter);
		PlayerDataManager.getPlayer().initPlayer();
		AllControl c = StageScene.Start(StageScene.Build(2));
		for (int i = 0; i < 300 && !c.timeBar.active; i++) Engine.Frame();
		return c;
	}

	/// <summary>Taps A (1) or B (2) for one frame each, each tap followed by the given frames.</summary>
	public static void Taps(int gap, params int[] buttons) {
		foreach (int b in buttons) {
			Vector2 at = b == 1 ? A : B;
			Input.SetTouches(new Touch(0, at, TouchPhase.Began));
			Engine.Frame();
			Input.SetTouches(new Touch(0, at, TouchPhase.Ended));
			Engine.Run(gap);
		}
		Input.SetTouches();
	}

	// Points inside Right_A only and Right_B only; the pad's centre.
	public static readonly Vector2 A = new Vector2(700, 100), B = new Vector2(900, 280), Pad = new Vector2(170, 140);

	/// <summary>An enemy-tagged body in front of the fighter that takes the blows of the fighters' boxes.</summary>
	public static Target TargetAt(Vector3 at) {
		GameObject t = StageScene.Obj("Target", typeof(CharacterController));
		t.tag = "enemy";
		t.transform.position = at;
		CharacterController body = t.GetComponent<CharacterController>();
		body.radius = 2;
		body.height = 5;
		body.center = new Vector3(0, 2.5f, 0);
		return t.AddComponent<Target>();
	}
}

/// <summary>What an enemy does with a blow of the fighter's box: battle takes it off its blood.</summary>
class Target : MonoBehaviour {
	public emptyManager empty = new emptyManager();
	public readonly List<int> damage = new List<int>();

	void Awake() { empty.setLevel(5); }

	void OnTriggerEnter(Collider other) {
		if (other.CompareTag("playerHitBox")) damage.Add(battle.getBattle().getHurtByPerson(empty)[1]);
	}
}
