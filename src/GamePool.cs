using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pool of copies of one prefab, placed in the scene under the name its users look up. It fills
/// in Start, or when first asked if that comes sooner; each copy wakes when it is made and starts
/// when it is first handed out. An empty pool grows. A copy goes back when its owner kills it.
/// </summary>
public class GamePool : MonoBehaviour {
	public GameObject prefab;
	public int count = 10;

	List<GameObject> copies;

	void Start () {
		Fill();
	}

	void Fill () {
		if (copies != null) {
			return;
		}
		copies = new List<GameObject>();
		for (int i = 0; i < count; i++) {
			Make();
		}
	}

	GameObject Make () {
		GameObject copy = (GameObject)Instantiate(prefab);
		copy.active = false;
		copies.Add(copy);
		return copy;
	}

	// A free copy at the place, turned as asked, and active.
	GameObject Place (Vector3 position, Quaternion rotation) {
		Fill();
		GameObject copy = copies.Find(c => c && !c.active) ?? Make();
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		copy.active = true;
		return copy;
	}

	// Facing along a direction; a zero direction keeps no particular facing.
	static Quaternion Facing (Vector3 forward) {
		return forward == Vector3.zero ? Quaternion.identity : Quaternion.LookRotation(forward);
	}

	/// <summary>
	/// An enemy. The level is the caller's to set on the enemy's script.
	/// </summary>
	public GameObject SpawnGameObject (Vector3 position, Vector3 eulerAngles, int level) {
		return Place(position, Quaternion.Euler(eulerAngles));
	}

	public GameObject SpawnGameObject (Vector3 position, Vector3 forward) {
		return Place(position, Facing(forward));
	}

	/// <summary>
	/// A hit box facing forward: its box has this size, its centre in box units (so a centre of
	/// (0,0,0.5) starts the box at position), and it carries the blow's kind and level.
	/// </summary>
	public GameObject SpawnGameObject (Vector3 position, Vector3 forward, int id, Vector3 size, Vector3 center, int level) {
		GameObject box = Place(position, Facing(forward));
		box.transform.localScale = size;
		box.GetComponent<BoxCollider>().center = center;
		PlayerHitBox hitBox = box.GetComponent<PlayerHitBox>();
		hitBox.SetID(id);
		hitBox.SetLevel(level);
		return box;
	}

	/// <summary>
	/// An effect or a floating number, facing along forward (the camera's).
	/// </summary>
	public GameObject MagicByHitGameObject (Vector3 position, Vector3 forward) {
		return Place(position, Facing(forward));
	}

	public GameObject CoinSpawnGameObject (Vector3 position, Vector3 eulerAngles, Vector3 scale) {
		GameObject coin = Place(position, Quaternion.Euler(eulerAngles));
		coin.transform.localScale = scale;
		return coin;
	}

	/// <summary>
	/// Takes a copy back at once; a copy already back, or none, is left as it is.
	/// </summary>
	public void KillTorpedo (GameObject copy) {
		if (copy) {
			copy.active = false;
		}
	}
}
