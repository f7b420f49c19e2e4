using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: sets the host's settings, builds scene 0 and runs frames on typed input.
///   tap OBJECT METHOD [ARG]  a button: calls METHOD by name on OBJECT's scripts (ARG: an object's name), then one frame
///   touch X Y                a finger down at screen pixel X,Y for one frame, lifted the next
///   run N                    N frames
///   quit
/// Options: --save DIR (persistentDataPath), --data DIR (dataPath), --server ADDRESS=HOST:PORT (where a server address
/// the code names goes instead), --frame SECONDS (time per frame).
/// </summary>
public static class Program {
	public static int Main(string[] args) {
		Application.persistentDataPath = System.IO.Path.GetFullPath("save");
		Application.dataPath = AppContext.BaseDirectory;
		for (int i = 0; i + 1 < args.Length; i += 2) {
			string v = args[i + 1];
			switch (args[i]) {
				case "--save": Application.persistentDataPath = System.IO.Path.GetFullPath(v); break;
				case "--data": Application.dataPath = System.IO.Path.GetFullPath(v); break;
				case "--server": WWW.servers[v.Substring(0, v.IndexOf('='))] = v.Substring(v.IndexOf('=') + 1); break;
				case "--frame": Engine.frameTime = float.Parse(v, CultureInfo.InvariantCulture); break;
				default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
			}
		}
		Engine.sceneBuilder = (index, name) => {
			if (index == 0) TitleScene.Build();
			Console.WriteLine("scene " + name + " loaded (index " + index + ")");
		};
		Application.LoadLevel(0);
		Engine.Frame();

		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
			string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			switch (w[0]) {
				case "tap":
					if (w.Length < 3) { Console.WriteLine("tap OBJECT METHOD [ARG]"); break; }
					Engine.Tap(w[1], w[2], w.Length > 3 ? GameObject.Find(w[3]) : null);
					Engine.Frame();
					break;
				case "touch":
					Vector2 at = new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
					Input.SetTouches(new Touch(0, at, TouchPhase.Began));
					Engine.Frame();
					Input.SetTouches(new Touch(0, at, TouchPhase.Ended));
					Engine.Frame();
					Input.SetTouches();
					break;
				case "run":
					Engine.Run(int.Parse(w[1]));
					break;
				case "quit":
					Application.Quit();
					break;
				default:
					Console.WriteLine("commands: tap OBJECT METHOD [ARG] | touch X Y | run N | quit");
					break;
			}
		}
		if (Application.quitRequested) Console.WriteLine("the game quit");
		return 0;
	}
}
