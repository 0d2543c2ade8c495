// Stand-in for the Unity engine's renderer, animation, audio, camera and UI parts, and its
// attributes: they keep what the scripts set; nothing is drawn or played, sounds are logged.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Sprite : Object { }
	public class Texture2D : Object { }
	public class AudioClip : Object { }
	public class AsyncOperation { }

	public class Material {
		public Color color = Color.white;
	}

	public class SpriteRenderer : Behaviour {
		public Sprite sprite;
		public Material material = new Material();
		public string sortingLayerName = "Default";
		internal override void OnCopied() { material = new Material { color = material.color }; }
	}

	/// <summary>Keeps its parameters; no animation is played.</summary>
	public class Animator : Behaviour {
		Dictionary<string, object> values = new Dictionary<string, object>();
		internal override void OnCopied() { values = new Dictionary<string, object>(values); }

		public void SetBool(string name, bool value) { values[name] = value; }
		public bool GetBool(string name) => values.TryGetValue(name, out object v) && (bool)v;
		public void SetFloat(string name, float value) { values[name] = value; }
		public void SetTrigger(string name) { values[name] = true; }
		public void ResetTrigger(string name) { values[name] = false; }
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot(AudioClip clip) {
			if (enabled && gameObject.activeInHierarchy) Debug.Log("Sound: " + clip.name);
		}
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.Log("Sound: " + clip.name + " at " + position); }
	}

	public class ParticleSystem : Component {
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}

	/// <summary>An orthographic camera: viewport (0,0) to (1,1) spans the view around its position.</summary>
	public class Camera : Behaviour {
		/// <summary>
		/// These are fixed at 7.5 and 16:9, and the mapping below is always orthographic. Unity's
		/// camera instead takes its aspect from the screen and can be perspective.
		/// </summary>
		public float orthographicSize = 7.5f;
		public float aspect = 16f / 9f;

		public Vector3 WorldToViewportPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
		}
	}

	public class GUIText : Behaviour {
		public string text = "";
	}

	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}
}
