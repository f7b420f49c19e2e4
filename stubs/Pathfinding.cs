// Stand-in for the A* Pathfinding plug-in (Seeker, Path, its callback, Mathfx): with no navigation graph, a path is the straight line from start to end.
using UnityEngine;

public delegate void OnPathDelegate(Path p);

/// <summary>A path found: its points from start to end, or an error.</summary>
public class Path {
	public bool error;
	public Vector3[] vectorPath;
}

/// <summary>
/// Finds paths for its object. A request is answered on a later frame, through its callback, while the object is
/// active; a new request replaces one still waiting, so each request is answered once at most.
/// </summary>
public class Seeker : MonoBehaviour {
	Path waiting;
	OnPathDelegate callback;
	int askedAt;

	public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback) {
		waiting = new Path { vectorPath = new Vector3[] { start, end } };
		this.callback = callback;
		askedAt = Time.frameCount;
		return waiting;
	}

	// The mask picks the graphs searched; the empty scene has one.
	public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback, int graphMask) {
		return StartPath(start, end, callback);
	}

	void Update() {
		if (waiting == null || Time.frameCount <= askedAt) return;
		Path p = waiting;
		OnPathDelegate done = callback;
		waiting = null;
		callback = null;
		if (done != null) done(p);
	}

	// The engine calls these, and the enemies call them themselves, even every frame of a chase: a request made
	// before is still answered, as their search loop needs.
	public void OnDisable() { }
	public void OnEnable() { }
}

namespace Pathfinding {
	public static class Mathfx {
		/// <summary>The distance from p to the nearest point of the segment a-b.</summary>
		public static float DistancePointSegmentStrict(Vector3 a, Vector3 b, Vector3 p) {
			Vector3 ab = b - a;
			float length2 = ab.sqrMagnitude;
			float t = length2 < 1e-10f ? 0 : Mathf.Clamp01(Vector3.Dot(p - a, ab) / length2);
			return Vector3.Distance(p, a + ab * t);
		}
	}
}
