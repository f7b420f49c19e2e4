using UnityEngine;

/// <summary>
/// An effect that removes its own object a set time after it comes alive, as the ones ABMagic
/// leaves along its path.
/// </summary>
public class destroyThisTimed : MonoBehaviour {
	public float destroyTime = 1.0f;
	float endTime;

	void Start () {
		endTime = Time.time + destroyTime;
	}

	void Update () {
		if (Time.time >= endTime) {
			Destroy(gameObject);
		}
	}
}
