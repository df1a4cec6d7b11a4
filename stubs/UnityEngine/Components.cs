// Stand-in for the Unity engine (not Unity itself): the components that the game's scripts use.
// Nothing is drawn or heard: what a player would see or hear is printed as one line, and the
// rest holds its values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("sound: " + name);
		}

		public void Stop()
		{
			isPlaying = false;
			Console.WriteLine("sound stopped: " + name);
		}
	}

	public class Animator : Behaviour
	{
		public Dictionary<string, string> events = new Dictionary<string, string>();
		public Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void Play(string stateName)
		{
			Played(this, stateName, events);
		}

		public void SetBool(string parameter, bool value)
		{
			parameters[parameter] = value;
		}

		public void SetFloat(string parameter, float value)
		{
			parameters[parameter] = value;
		}

		public void SetTrigger(string parameter)
		{
			parameters[parameter] = true;
		}

		/// <summary>
		/// Fires a clip's mapped event as soon as it is played, unlike Unity, which runs an
		/// animation event at its set time in the clip.
		/// </summary>
		internal static void Played(Component c, string clip, Dictionary<string, string> events)
		{
			Console.WriteLine("animation: " + c.name + " " + clip);
			string message;
			if (events.TryGetValue(clip, out message))
				c.gameObject.SendMessage(message);
		}
	}

	public class Animation : Behaviour
	{
		public string clip;
		public Dictionary<string, string> events = new Dictionary<string, string>();
		private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string clipName]
		{
			get
			{
				if (!states.ContainsKey(clipName))
					states[clipName] = new AnimationState();
				return states[clipName];
			}
		}

		public void Play()
		{
			Animator.Played(this, clip, events);
		}
	}

	public class AnimationState
	{
		public float speed = 1;
		public float normalizedTime;
	}

	public class ParticleSystem : Component
	{
		public void Play()
		{
			Console.WriteLine("particles: " + name);
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Sprite : Object
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Material
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class GUITexture : Behaviour
	{
		public Color color;
		public Rect pixelInset;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go ? go.GetComponent<Camera>() : null;
			}
		}

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		/// <summary>
		/// Assumes a view 10 units high centred on the camera and ignores its size and projection,
		/// unlike Unity. Viewport x 1 at aspect 16:9 gives camera x + 8.89.
		/// </summary>
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - 0.5f) * 10 * aspect, c.y + (position.y - 0.5f) * 10, position.z);
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool fixedAngle;
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public class CircleCollider2D : Collider2D
	{
	}

	public class Collision2D
	{
		public Collider2D collider;

		public Collision2D(Collider2D collider)
		{
			this.collider = collider;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public float fillAmount;
	}
}
