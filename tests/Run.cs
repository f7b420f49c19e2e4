using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one static scene, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh run: an empty scene, no time gone, and its own save folder.</summary>
static class Run {
	public static string New() {
		string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Application.persistentDataPath = dir;
		Application.dataPath = AppContext.BaseDirectory;
		Engine.frameTime = 1f / 30;
		Restart();
		Services.calls.Clear();
		return dir;
	}

	/// <summary>The same device started again: the scene, time and the game's singletons start over, the save folder stays.</summary>
	public static void Restart() {
		Engine.Reset();
		foreach (Type t in new[] { typeof(ItemManager), typeof(PlayerDataManager), typeof(battle), typeof(dbAccess) })
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				if (f.FieldType == t) f.SetValue(null, null);
	}

	/// <summary>A finger down on a screen pixel for one frame, lifted the next.</summary>
	public static void Touch(float x, float y) {
		Input.SetTouches(new UnityEngine.Touch(0, new Vector2(x, y), TouchPhase.Began));
		Engine.Frame();
		Input.SetTouches(new UnityEngine.Touch(0, new Vector2(x, y), TouchPhase.Ended));
		Engine.Frame();
		Input.SetTouches();
	}
}
