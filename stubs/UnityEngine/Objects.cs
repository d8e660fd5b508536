// Stand-in for the engine's scene objects and components: no renderer, no physics engine, a unit box a collider.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }
	}

	public class Component : Object {
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class GameObject : Object {
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		// The first active object of that name, else null.
		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
		}
	}

	public class Camera : Component {
		public Rect rect = new Rect { width = 1, height = 1 };

		public static Camera main {
			get { return Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		// No renderer: a screen point is the same world point.
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return position;
		}
	}

	public class Collider2D : Component {
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {
		// The collider of the first active object whose box (a unit square times its scale) holds the point.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			foreach (GameObject o in Engine.objects) {
				Collider2D collider = o.GetComponent<Collider2D>();
				Vector3 p = o.transform.position, s = o.transform.localScale;
				if (o.activeSelf && collider != null && System.Math.Abs(origin.x - p.x) * 2 < s.x && System.Math.Abs(origin.y - p.y) * 2 < s.y) {
					return new RaycastHit2D { collider = collider };
				}
			}
			return new RaycastHit2D();
		}
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class AudioClip {
		public float length;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		private float playedAt = float.NegativeInfinity;

		// Playing from Play for the clip's length of game time.
		public bool isPlaying {
			get { return clip != null && Engine.time < playedAt + clip.length; }
		}

		public void Play() {
			playedAt = Engine.time;
		}
	}
}
