// Stand-in for the engine's application, screen, input, time and GUI: what the scripts ask of the host is recorded in Engine.asked.
using System;
using System.IO;

namespace UnityEngine {

	public static class Application {
		public const bool isEditor = false;
		public static string loadedLevelName = "";
		public static readonly string persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dressup")).FullName;

		// Scenes are not built: the named one only becomes the loaded level.
		public static void LoadLevel(string name) {
			loadedLevelName = name;
			Engine.Ask("level loaded: " + name);
		}

		public static void Quit() {
			Engine.Ask("quit");
		}

		public static void OpenURL(string url) {
			Engine.Ask("URL opened: " + url);
		}

		// No renderer: the capture is a blank 1x1 PNG placeholder.
		public static void CaptureScreenshot(string filename) {
			string path = persistentDataPath + "/" + filename;
			File.WriteAllBytes(path, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC"));
			Engine.Ask("screenshot written: " + path);
		}
	}

	public static class Screen {
		public static int width = 1280, height = 800;
	}

	public static class GUI {
		public static Matrix4x4 matrix;
	}

	public enum TouchPhase { Ended }

	public enum KeyCode { Escape }

	public struct Touch {
		public TouchPhase phase;
	}

	// Set by the host: the pointer stays, the buttons, the key and the touches last one frame.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseUp;
		public static KeyCode? keyDown;
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) {
			return touches[index];
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && mouseUp;
		}

		public static bool GetKeyDown(KeyCode key) {
			return keyDown == key;
		}
	}

	public static class Time {
		public const float deltaTime = 0.02f;
	}

	public class WaitForSeconds {
		public readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame {
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}
}
