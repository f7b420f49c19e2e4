using UnityEngine;

/// <summary>
/// The pool of the fighters' damage numbers, which they find as "MyBloodNumGamePool".
/// </summary>
public static class NAll {
	public static GamePool bodyBloodNumGamePool {
		get { return GameObject.Find("MyBloodNumGamePool").GetComponent<GamePool>(); }
	}
}
