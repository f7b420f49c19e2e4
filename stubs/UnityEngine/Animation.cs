// Stand-in for Unity's legacy Animation and AudioSource: states and sounds that run for their length in game time. Nothing is animated or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public sealed class AnimationState {
		public readonly string name;
		public float length;
		public float speed = 1f;
		public WrapMode wrapMode;
		public float time;
		internal bool playing, atEnd;

		internal AnimationState(string name, float length, WrapMode wrapMode) { this.name = name; this.length = length; this.wrapMode = wrapMode; }

		public float normalizedTime {
			get { return length > 0 ? time / length : 1f; }
			set { time = value * length; }
		}
	}

	/// <summary>
	/// A state per clip name; a clip the host did not add is a blank one of 1 s. Play of a playing state does not rewind it;
	/// Play or CrossFade of another stops and rewinds the others. Once shows normalizedTime >= 1 while playing for one frame,
	/// then stops and rewinds; Loop and ClampForever keep playing with time going on past the end.
	/// </summary>
	public sealed class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		WrapMode mode = WrapMode.Default;

		/// <summary>Host: a clip of the given length in seconds.</summary>
		public void AddClip(string name, float length) { this[name].length = length; }

		public AnimationState this[string name] {
			get {
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState(name, 1f, mode);
				return s;
			}
		}

		public WrapMode wrapMode {
			get { return mode; }
			set { mode = value; foreach (AnimationState s in states.Values) s.wrapMode = value; }
		}

		public bool isPlaying { get { return states.Values.Any(s => s.playing); } }
		public bool IsPlaying(string name) { AnimationState s; return states.TryGetValue(name, out s) && s.playing; }

		public bool Play(string name) {
			AnimationState s = this[name];
			if (s.playing) return true;
			Stop();
			s.playing = true;
			return true;
		}
		public void CrossFade(string name) { Play(name); }

		public void Stop() { foreach (AnimationState s in states.Values) Rewind(s); }
		public void Stop(string name) { Rewind(this[name]); }
		static void Rewind(AnimationState s) { s.playing = s.atEnd = false; s.time = 0; }

		internal void Advance(float dt) {
			if (!enabled) return;
			foreach (AnimationState s in states.Values.ToArray()) {
				if (!s.playing) continue;
				WrapMode m = s.wrapMode == WrapMode.Default ? (mode == WrapMode.Default ? WrapMode.Once : mode) : s.wrapMode;
				if (s.atEnd && m == WrapMode.Once) { Rewind(s); continue; }
				s.time += dt * s.speed;
				if (s.time >= s.length) s.atEnd = true;
			}
		}

		internal override Component CloneFor(GameObject owner, Func<object, object> map) {
			Animation a = (Animation)base.CloneFor(owner, map);
			a.states = states.Values.ToDictionary(s => s.name, s => new AnimationState(s.name, s.length, s.wrapMode) { speed = s.speed });
			return a;
		}
	}

	/// <summary>A blank sound: only its length, 1 s unless the host says otherwise.</summary>
	public sealed class AudioClip : Object {
		public float length = 1f;
	}

	public sealed class AudioSource : Behaviour {
		public AudioClip clip = new AudioClip();
		public float volume = 1f;
		public bool playOnAwake = true;
		float left;

		public bool isPlaying { get { return left > 0; } }
		public void Play() { left = clip == null ? 0 : clip.length; }
		public void Stop() { left = 0; }

		internal void Advance(float dt) { if (left > 0) left -= dt; }
	}
}
