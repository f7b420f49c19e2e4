using UnityEngine;

/// <summary>
/// The trigger box of one blow, from the fighters' pool ("playerHitBox") or the enemies'
/// ("NPChitbox"). It carries the blow's kind, the attacker's level and, for a fire blow, its
/// owner. Nobody hands a box back, so it leaves by itself once the blow is over.
/// </summary>
public class PlayerHitBox : MonoBehaviour {
	int id;
	int level;
	GameObject enemy;
	float endTime;
	// A blow's box stays long enough for the targets it reaches to feel it.
	float lifeTime = 0.2f;

	public void SetID (int m_id) {
		id = m_id;
	}

	/// <summary>
	/// Set at each spawn, so it also starts the box's time.
	/// </summary>
	public void SetLevel (int m_level) {
		level = m_level;
		endTime = Time.time + lifeTime;
	}

	public void SetEnemy (GameObject owner) {
		enemy = owner;
	}

	public int GetMyLevel () {
		return level;
	}

	void Update () {
		if (Time.time > endTime) {
			gameObject.active = false;
		}
	}
}
