using UnityEngine;

/// <summary>
/// Carries the damage a fighter took to its floating number: the fighter sets it when the number
/// is spawned, and MyBloodNum shows it.
/// </summary>
public class MyBloodNumTransform : MonoBehaviour {
	int myNum;

	public void SetMyNum (int num) {
		myNum = num;
	}

	public int GetMyNum () {
		return myNum;
	}
}
