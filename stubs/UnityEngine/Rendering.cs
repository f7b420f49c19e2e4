// Stand-in for Unity's rendering pieces as far as the scripts read and write them: renderers and materials, textures, GUITexture, Light. Nothing is drawn.
using System;
using System.Linq;

namespace UnityEngine {

	public class Texture : Object { }

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { }
	}

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
		public int renderQueue = 2000;

		public Material() { name = "Material"; }
		public Material(Material source) {
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			renderQueue = source.renderQueue;
		}
		public void SetTexture(string property, Texture texture) {
			if (property == "_MainTex") mainTexture = texture;
		}
	}

	/// <summary>Material access as in Unity: material and materials give this renderer its own copies on first use.</summary>
	public class Renderer : Component {
		public bool enabled = true;
		Material[] mats = { new Material() };
		bool instanced;
		internal bool wasVisible;

		public Material[] sharedMaterials {
			get { return (Material[])mats.Clone(); }
			set { mats = (Material[])value.Clone(); instanced = false; }
		}
		// This renderer's own copies, made on first use.
		Material[] Own() {
			if (!instanced) {
				mats = mats.Select(m => m == null ? null : new Material(m)).ToArray();
				instanced = true;
			}
			return mats;
		}
		public Material[] materials {
			get { return (Material[])Own().Clone(); }
			set { mats = (Material[])value.Clone(); instanced = true; }
		}
		public Material sharedMaterial {
			get { return mats.Length > 0 ? mats[0] : null; }
			set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
		}
		// An assigned material is copied for this renderer on its next use, as in Unity.
		public Material material {
			get { return Own().Length > 0 ? mats[0] : null; }
			set { sharedMaterial = value; instanced = false; }
		}

		internal override Component CloneFor(GameObject owner, Func<object, object> map) {
			Renderer r = (Renderer)base.CloneFor(owner, map);
			r.instanced = false;
			r.wasVisible = false;
			return r;
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer {
		public bool updateWhenOffscreen;
	}

	public class Light : Behaviour {
		public Color color = Color.white;
	}

	/// <summary>
	/// A picture on the screen: its rect is the object's position in screen fractions, plus its scale in screen fractions,
	/// plus pixelInset in pixels. HitTest answers for a shown texture only.
	/// </summary>
	public class GUITexture : Behaviour {
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition) {
			if (!enabled || !gameObject.activeSelf) return false;
			Vector3 p = transform.position, s = transform.localScale;
			float w = Screen.width, h = Screen.height;
			Rect r = new Rect(p.x * w - s.x * w / 2 + pixelInset.x, p.y * h - s.y * h / 2 + pixelInset.y,
				s.x * w + pixelInset.width, s.y * h + pixelInset.height);
			return r.Contains(screenPosition);
		}
	}
}
