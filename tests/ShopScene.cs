using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Scene 1 ("shop") after the title: the shop and stage-map scripts, blank placeholders for their inspector fields,
/// and the objects they find by name. The shop view sits right of x 480, the bag left of it, the equip panels above y 123.
/// </summary>
static class ShopScene {
	static Dictionary<string, GameObject> named;

	public static ShopControl Build() {
		// The device went through the title first, which wrote its first-run defaults.
		TitleScene.Build();
		Run.Restart();
		Application.loadedLevel = 1;
		named = new Dictionary<string, GameObject>();
		new GameObject("InitFile").AddComponent<InitFile>();
		named["cameraGameObject"] = named["myCamera"] = new GameObject("Main Camera");
		named["buttonSceneCrile"] = new GameObject("ChoseCircle");
		named["Lock2"] = new GameObject("FighterThreeLock");
		named["AllChoseSceneObject"] = new GameObject("AllChoseScene");
		GameObject view = new GameObject("ShopView");
		view.transform.position = new Vector3(480, 0, 0);
		for (int n = 1; n <= 3; n++) named["zhuangbei" + n] = new GameObject("Zhuangbei" + n);
		for (int n = 1; n <= 3; n++) (named["weaponShop" + n] = new GameObject("Weapon_Shop" + n)).transform.parent = view.transform;
		for (int n = 0; n < 10; n++) {
			GameObject row = new GameObject("BagContain" + n);
			row.transform.position = new Vector3(300, -100 * n, 0);
			row.AddComponent<UIListItemContainer>();
		}
		GameObject shop = new GameObject("ShopControl"), fade = new GameObject("ShopFadeBox");
		shop.active = fade.active = false;
		ShopControl control = shop.AddComponent<ShopControl>();
		ChoseSceneControl stages = shop.AddComponent<ChoseSceneControl>();
		for (int n = 1; n <= 20; n++) {
			if (n > 1) Stage(stages, "Lock" + n, 0, n);
			Stage(stages, "Fight" + n, 1, n);
			for (int k = 1; k <= 3; k++) new GameObject("xunzhang" + n + "_" + k).transform.parent = named["AllChoseSceneObject"].transform;
		}
		for (int f = 1; f <= 2; f++) {
			// Fighter f's skills, weapons and armour in its own shop panel.
			GameObject panel = named["weaponShop" + f];
			Items(panel, f * 10000 + 1, f == 1 ? 3 : 6, true);
			Items(panel, f * 10000 + 101, 20, false);
			Items(panel, f * 10000 + 201, 15, false);
		}
		Items(view, 50301, 20, false);
		Items(view, 50401, 8, false);
		Items(view, 40001, 4, true);
		foreach (int id in new[] { 10002, 10003, 20002, 20003, 20005, 20006 }) new GameObject("lock" + id);

		Fill(control);
		Fill(stages);
		fade.AddComponent<MeshRenderer>();
		Fill(fade.AddComponent<ShopFadeBox>());
		control.halfBox.AddComponent<BoxCollider>();
		foreach (GameObject model in new[] { control.playerOne, control.playerTwo }) {
			model.AddComponent<Animation>();
			model.AddComponent<roundcharacter_shop>().personNum = model == control.playerOne ? 1 : 2;
		}
		// Hints and the achievement banners wait hidden until the scripts show them.
		foreach (KeyValuePair<string, GameObject> p in named)
			if (p.Key.StartsWith("tap") && char.IsDigit(p.Key[3]) || p.Key.StartsWith("jieshao") || p.Key.EndsWith("Achievement")) p.Value.active = false;
		shop.active = fade.active = true;
		return control;
	}

	// A map button: name 0 is the locked face of the stage, 1 the open one.
	static void Stage(ChoseSceneControl stages, string name, int open, int stage) {
		GameObject go = new GameObject(name);
		go.transform.parent = named["AllChoseSceneObject"].transform;
		SceneButtonTransform b = go.AddComponent<SceneButtonTransform>();
		b.choseSceneControlscript = stages;
		b.myname = open;
		b.color = stage;
	}

	// Each id: a tappable shop copy under the panel, a bag copy parked off screen and a big icon; skills and coin packs have a shop copy only.
	static void Items(GameObject panel, int first, int count, bool shopOnly) {
		for (int id = first; id < first + count; id++) {
			GameObject shop = new GameObject(id + "_Shop");
			shop.tag = "shopweapon";
			shop.transform.parent = panel.transform;
			shop.transform.localPosition = new Vector3(10 * (id - first + 1), 0, 0);
			shop.AddComponent<WeaponTransform>();
			if (id < 40000 && id % 1000 < 10) new GameObject("SkillBuy" + id).transform.parent = panel.transform;
			if (shopOnly) continue;
			GameObject bag = new GameObject(id + "_Bag");
			bag.transform.position = new Vector3(-2400, -555, 0);
			bag.AddComponent<WeaponTransform>();
			new GameObject(id + "_d").AddComponent<MeshRenderer>().enabled = false;
		}
	}

	// Every inspector field left empty gets the placeholder of its name, shared by the scripts that name it.
	static T Fill<T>(T script) where T : MonoBehaviour {
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (f.GetValue(script) != null) continue;
			if (f.FieldType == typeof(Texture2D)) { f.SetValue(script, new Texture2D(1, 1)); continue; }
			GameObject go;
			if (!named.TryGetValue(f.Name, out go)) {
				go = named[f.Name] = new GameObject(f.Name);
				go.AddComponent<MeshRenderer>();
			}
			if (f.FieldType == typeof(GameObject)) f.SetValue(script, go);
			else if (f.FieldType == typeof(Transform)) f.SetValue(script, go.transform);
			else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(script, go.GetComponent(f.FieldType) ?? go.AddComponent(f.FieldType));
		}
		return script;
	}
}
