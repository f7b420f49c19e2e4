// Stand-in for the standard assets' touch joystick: a GUITexture pad whose position, -1..1 on each axis, follows the finger that began on it.
using UnityEngine;

public class Joystick : MonoBehaviour {
	/// <summary>The finger's offset from the pad's centre over half the pad, each axis clamped to -1..1; zero with no finger.</summary>
	public Vector2 position;
	int finger = -1;

	// The pad's rect in screen pixels, as GUITexture.HitTest places it.
	Boundary Area() {
		GUITexture pad = GetComponent<GUITexture>();
		Vector3 p = transform.position, s = transform.localScale;
		Boundary area = new Boundary();
		area.min = new Vector2(p.x * Screen.width - s.x * Screen.width / 2 + pad.pixelInset.x, p.y * Screen.height - s.y * Screen.height / 2 + pad.pixelInset.y);
		area.max = area.min + new Vector2(s.x * Screen.width + pad.pixelInset.width, s.y * Screen.height + pad.pixelInset.height);
		return area;
	}

	void Update() {
		GUITexture pad = GetComponent<GUITexture>();
		for (int i = 0; i < Input.touchCount; i++) {
			Touch t = Input.GetTouch(i);
			if (finger < 0 && t.phase == TouchPhase.Began && pad.HitTest(t.position)) finger = t.fingerId;
			if (t.fingerId != finger) continue;
			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) break;
			Boundary area = Area();
			float hx = (area.max.x - area.min.x) / 2, hy = (area.max.y - area.min.y) / 2;
			position = new Vector2(Mathf.Clamp((t.position.x - area.min.x - hx) / hx, -1f, 1f), Mathf.Clamp((t.position.y - area.min.y - hy) / hy, -1f, 1f));
			return;
		}
		Release();
	}

	void Release() {
		finger = -1;
		position = Vector2.zero;
	}

	// A hidden pad lets its finger go.
	void OnDisable() { Release(); }

	public void Disable() { gameObject.active = false; }
}
