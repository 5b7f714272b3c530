// Stand-in for Unity's built-in components and assets (UnityEngine and UnityEngine.UI): each only
// holds what is set. Not Unity: nothing is drawn, played or simulated here, apart from the rigidbody
// step that Host runs each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
		public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 v) ? v : new Vector2(0, 0);
	}

	public class Renderer : Component
	{
		Material _material;

		/// <summary>This renderer's own material.</summary>
		public Material material => _material ??= new Material();

		internal override Component CloneFor(GameObject owner)
		{
			Renderer copy = (Renderer)base.CloneFor(owner);
			copy._material = null;
			return copy;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public class Collider : Behaviour { }

	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public Vector3 velocity { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Play marks the source as playing until Pause or Stop, unlike Unity, where a non-looping
		/// clip stops by itself.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Pause() => isPlaying = false;
		public void Stop() => isPlaying = false;
		/// <summary>
		/// PlayOneShot plays nothing in this stub, unlike Unity.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, float> parameters = new Dictionary<string, float>();

		public void SetInteger(string name, int value) => parameters[name] = value;
		public int GetInteger(string name) => parameters.TryGetValue(name, out float v) ? (int)v : 0;
		public void SetFloat(string name, float value) => parameters[name] = value;

		internal override Component CloneFor(GameObject owner)
		{
			Animator copy = (Animator)base.CloneFor(owner);
			copy.parameters = new Dictionary<string, float>(parameters);
			return copy;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
	}

	public class Image : Behaviour
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public float fillAmount { get; set; } = 1f;
	}
}
