using UnityEngine;

/// <summary>
/// What scene 0 ("Begin") holds: the title's scripts, with blank placeholder objects for what their inspector fields
/// reference and for the objects they find by name.
/// </summary>
public static class TitleScene {
	// The title buttons, in screen pixels.
	public static readonly Rect QuitButton = new Rect(880, 560, 64, 64), RateButton = new Rect(40, 40, 128, 64), MoreButton = new Rect(792, 40, 128, 64);

	public static void Build() {
		GameObject camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0, 1, -63.6f);
		GameObject houor = new GameObject("houor");
		GameObject loading = Button("Loading", new Rect(380, 280, 200, 80));
		GameObject pic = new GameObject("Manhua");
		pic.AddComponent<MeshRenderer>();
		GameObject fadeCube = new GameObject("FadeCube");
		fadeCube.AddComponent<MeshRenderer>();
		AudioSource music = new GameObject("Music").AddComponent<AudioSource>();
		for (int i = 1; i <= 27; i++) {
			// An achievement icon, its big picture "d" behind it, and its question-mark marker on the wall.
			GameObject icon = new GameObject("x" + i);
			icon.transform.position = new Vector3(100 + (i - 1) % 9 * 3, 10 - (i - 1) / 9 * 3, 14);
			GameObject d = new GameObject("d" + i);
			d.transform.parent = icon.transform;
			d.transform.localPosition = new Vector3(-0.2f, 0.8f, -0.4f);
			new GameObject("wenhao" + i).transform.position = icon.transform.position;
		}

		BeginControl begin = Script<BeginControl>("BeginControl");
		begin.name1 = Text("name1");
		begin.name2 = Text("name2");
		begin.name3 = Text("name3");
		begin.fadeCube2 = fadeCube;
		begin.cameraTranform = camera.transform;
		begin.houor = houor.transform;
		begin.Loading = loading.GetComponent<GUITexture>();

		BeginSceneLoad fade = Script<BeginSceneLoad>("FadePlane");
		fade.gameObject.AddComponent<MeshRenderer>();
		fade.loading = loading;
		fade.pic = pic;
		fade.backSound = music;

		controlrate buttons = Script<controlrate>("controlrate");
		buttons.chahao = Button("chahao", QuitButton).GetComponent<GUITexture>();
		buttons.rate = Button("rate", RateButton).GetComponent<GUITexture>();
		buttons.more = Button("more", MoreButton).GetComponent<GUITexture>();
		fade.chaohao = buttons.chahao.gameObject;

		web server = Script<web>("web");

		foreach (MonoBehaviour script in new MonoBehaviour[] { begin, fade, buttons, server }) script.gameObject.active = true;
	}

	// A script on an object that wakes only once its fields are set, as a loaded scene's scripts do.
	static T Script<T>(string name) where T : MonoBehaviour {
		GameObject go = new GameObject(name);
		go.active = false;
		return go.AddComponent<T>();
	}

	static SpriteText Text(string name) {
		return new GameObject(name).AddComponent<SpriteText>();
	}

	// A blank picture at a pixel rect of the screen.
	static GameObject Button(string name, Rect pixels) {
		GameObject go = new GameObject(name);
		go.transform.localScale = Vector3.zero;
		go.AddComponent<GUITexture>().pixelInset = pixels;
		return go;
	}
}
