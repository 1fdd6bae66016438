// Stand-in for the engine's built-in components (UnityEngine): a small physics step with box
// triggers, renderers and materials, animation, audio and the legacy GUIText/GUITexture. There is
// no renderer and no sound: art, sound and fonts are blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void MovePosition(Vector3 target) { transform.position = target; }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.VelocityChange: velocity += force; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				default: velocity += force * (Time.fixedDeltaTime / mass); break;
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual bool Bounds(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>The box scaled by lossyScale around the object's position; rotation is ignored.</summary>
		internal override bool Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(center, s);
			Vector3 half = Vector3.Scale(size, s) * 0.5f;
			half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
			min = c - half;
			max = c + half;
			return true;
		}
	}

	/// <summary>Keeps its own body and the connected one at the offset they had when connected.</summary>
	public class Joint : Component
	{
		[SerializeField] Rigidbody m_ConnectedBody;
		[SerializeField] Vector3 m_Offset;

		public Rigidbody connectedBody
		{
			get { return m_ConnectedBody; }
			set
			{
				m_ConnectedBody = value;
				if (value != null) m_Offset = value.position - transform.position;
			}
		}

		/// <summary>Moves whichever of the two bodies the physics may move: the connected one first.</summary>
		internal void Hold()
		{
			Rigidbody own = gameObject.GetComponent<Rigidbody>();
			if (own == null || m_ConnectedBody == null || m_ConnectedBody.destroyed) return;
			if (!m_ConnectedBody.isKinematic) m_ConnectedBody.position = own.position + m_Offset;
			else if (!own.isKinematic) own.position = m_ConnectedBody.position - m_Offset;
		}
	}

	/// <summary>
	/// Each fixed step moves rigidbodies that aren't kinematic by their velocity, then lets joints
	/// hold their bodies together, then sends OnTriggerEnter to both
	/// objects of every newly overlapping pair of enabled colliders with a trigger among them, and
	/// OnTriggerStay to pairs that still overlap.
	/// </summary>
	public static class Physics
	{
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		internal static void Reset() { contacts = new HashSet<(Collider, Collider)>(); }

		internal static void Step()
		{
			List<Collider> colliders = new List<Collider>();
			List<Joint> joints = new List<Joint>();
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					Rigidbody body = c as Rigidbody;
					if (body != null && !body.isKinematic && body.velocity != Vector3.zero) body.position = body.position + body.velocity * Time.fixedDeltaTime;
					Collider col = c as Collider;
					if (col != null && col.enabled) colliders.Add(col);
					if (c is Joint) joints.Add((Joint)c);
				}
			}
			foreach (Joint joint in joints) joint.Hold();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b)) now.Add((a, b));
				}
			}
			HashSet<(Collider, Collider)> before = contacts;
			contacts = now;
			foreach ((Collider a, Collider b) in now)
			{
				if (!Live(a) || !Live(b)) continue;
				string message = before.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
				Notify(a, b, message);
				if (Live(a) && Live(b)) Notify(b, a, message);
			}
		}

		static bool Live(Collider c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

		static void Notify(Collider self, Collider other, string message)
		{
			foreach (Component c in self.gameObject.components.ToArray())
			{
				if (c is MonoBehaviour && !c.destroyed && ((MonoBehaviour)c).awakened) Engine.Send(c, message, other);
			}
		}

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 amin, amax, bmin, bmax;
			if (!a.Bounds(out amin, out amax) || !b.Bounds(out bmin, out bmax)) return false;
			return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
		}
	}

	public class Texture : Object
	{
		public int width = 1, height = 1;
	}

	/// <summary>A blank placeholder image of a size.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, name = texture.name };
		}
	}

	public class Font : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Texture mainTexture;

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			colors = new Dictionary<string, Color>(source.colors);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string property, Color value) { colors[property] = value; }
		public Color GetColor(string property)
		{
			Color c;
			return colors.TryGetValue(property, out c) ? c : Color.white;
		}
		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
		public Vector2 GetTextureOffset(string property)
		{
			Vector2 v;
			return offsets.TryGetValue(property, out v) ? v : Vector2.zero;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		[SerializeField] Material m_Material;
		[NonSerialized] bool instanced;

		/// <summary>This renderer's own copy of its material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (!instanced)
				{
					m_Material = m_Material != null ? new Material(m_Material) : new Material();
					instanced = true;
				}
				return m_Material;
			}
			set { m_Material = value; instanced = true; }
		}
	}

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class Animation : Component
	{
		[NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}
	}

	/// <summary>A blank placeholder sound; its length is zero unless given.</summary>
	public class AudioClip : Object
	{
		public float length;
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	/// <summary>Keeps the playing state; no sound is made.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float time;
		public int priority = 128;
		[NonSerialized] bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Pause() { playing = false; }
		public void Stop() { playing = false; time = 0f; }
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		[SerializeField] Material m_Material;
		public Material material
		{
			get { return m_Material ?? (m_Material = new Material()); }
			set { m_Material = value; }
		}
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
	}
}
