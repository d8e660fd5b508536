// Stand-in for the engine's player loop and its host side: the scene's objects, the frame, coroutines and game time.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		// What the scripts asked of the host, in the order they asked it.
		public static readonly List<string> asked = new List<string>();
		public static float time;
		private static readonly List<Routine> routines = new List<Routine>();

		private class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;

			// Runs the body up to its next yield; false once it has ended.
			public bool Next() {
				if (!body.MoveNext()) {
					return false;
				}
				WaitForSeconds seconds = body.Current as WaitForSeconds;
				wait = seconds != null ? seconds.seconds : 0;
				return true;
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine routine = new Routine { owner = owner, body = body };
			if (routine.Next()) {
				routines.Add(routine);
			}
		}

		internal static void Ask(string request) {
			asked.Add(request);
		}

		// Starts an empty scene again.
		public static void Reset() {
			objects.Clear();
			routines.Clear();
			asked.Clear();
			time = 0;
		}

		// One frame: Start, Update, OnMouseOver and OnGUI on active objects, then the coroutines that are due.
		// True while coroutines are left.
		public static bool Frame() {
			time += Time.deltaTime;
			Routine[] waiting = routines.ToArray();
			Collider2D over = Physics2D.Raycast(Input.mousePosition, Vector2.zero).collider;
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (!behaviour.gameObject.activeSelf) {
					continue;
				}
				if (!behaviour.started) {
					behaviour.started = true;
					Send(behaviour, "Start");
				}
				Send(behaviour, "Update");
				if (over != null && over.gameObject == behaviour.gameObject) {
					Send(behaviour, "OnMouseOver");
				}
			}
			foreach (Routine routine in waiting) {
				if (routine.owner.gameObject.activeSelf && (routine.wait -= Time.deltaTime) <= 0 && !routine.Next()) {
					routines.Remove(routine);
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (behaviour.gameObject.activeSelf) {
					Send(behaviour, "OnGUI");
				}
			}
			Input.mouseDown = Input.mouseUp = false;
			Input.keyDown = null;
			Input.touches = new Touch[0];
			return routines.Count > 0;
		}

		private static MonoBehaviour[] Behaviours() {
			return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
		}

		private static void Send(MonoBehaviour behaviour, string message) {
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke(behaviour, null);
			}
		}
	}
}
