// Stand-in for the Unity engine, not Unity itself: renderer, particles and sound keep the values the scripts give them; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine {

	public struct Color {

		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r; this.g = g; this.b = b; this.a = a;
		}
	}

	public class Material : Object {

		private Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void SetColor(string name, Color color) {
			colors[name] = color;
		}

		public Color GetColor(string name) {
			colors.TryGetValue(name, out Color color);
			return color;
		}
	}

	public class MeshRenderer : Component {

		private Material ownMaterial;

		// its own material, made on first use
		public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } }
	}

	public class ParticleSystem : Component {

		public Color startColor;
		public float startSize;

		public int particleCount { get; private set; }

		public void Emit(int count) {
			particleCount += count;
		}
	}

	// a blank placeholder: the clip's name and no sound
	public class AudioClip : Object {
	}

	public class AudioSource : Component {

		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}
	}
}
