// Stand-in for the EZ GUI / SpriteManager 2 plug-in: text sprites, progress bars, animated sprites and list containers, kept as values. Nothing is drawn.
using UnityEngine;

public class SpriteText : MonoBehaviour {
	public string Text = "";
}

/// <summary>A bar between 0 and 1.</summary>
public class UIProgressBar : MonoBehaviour {
	float value;
	public float Value {
		get { return value; }
		set { this.value = Mathf.Clamp01(value); }
	}
	public float GetValue() { return Value; }
	public void SetValue(float v) { Value = v; }
}

/// <summary>Plays one of its animations by index; asking again for the one that runs does not restart it.</summary>
public class SuperSprite : MonoBehaviour {
	public int playing = -1;
	public int starts;
	public void DoAnim(int index) {
		if (playing == index) return;
		playing = index;
		starts++;
	}
}

/// <summary>A list row: its items are its children.</summary>
public class UIListItemContainer : MonoBehaviour {
	public void AddChild(GameObject item) { item.transform.parent = transform; }
	public void RemoveChild(GameObject item) {
		if (item.transform.parent == transform) item.transform.parent = null;
	}
}
