// The host's part: builds the one scene that holds every script, runs frames and takes typed taps.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scene {

	/// <summary>
	/// X position of the next object Make places; each call adds 10 first, so the first object sits
	/// at x 10, the next at x 20, and so on.
	/// </summary>
	private static float nextX;

	// The scene as the scene file would hold it; its first frame has not run yet.
	public static void Build(int width, int height) {
		// Reset empties Engine's objects, coroutines, requests and time, and nextX goes back to 0,
		// so each build puts the same objects at the same positions.
		Engine.Reset();
		nextX = 0;
		Screen.width = width;
		Screen.height = height;
		Application.loadedLevelName = "main menu";

		Script<CameraAspectRatio>("camera").gameObject.AddComponent<Camera>();
		Make("admob").AddComponent<Admob>();

		ButtonClick click = Script<ButtonClick>("navigation");
		click.button = new[] {
			new ButtonClick.Buttons { nama = "button_play", scene = "select menu" },
			new ButtonClick.Buttons { nama = "button_promo", scene = "cross-promo" }
		};
		click.previousScene = "select menu";
		// Objects join Engine.objects in the order they are made here, which is also the order
		// Engine.Frame runs their scripts in each frame.
		foreach (string name in new[] { "button_play", "button_promo", "button_corner_exit", "button_corner_back", "button_corner_facebook",
				"button_corner_googleplay", "button_corner_rate", "button_close_promo", "cross-promo" }) {
			Button(name);
		}

		ButtonNextPrev pages = Script<ButtonNextPrev>("pages");
		pages.maximumPage = 3;
		pages.gameobjectNamePrefix = "page";
		Make("page1");
		Make("page2");
		Make("page3");
		pages.button = new[] {
			new ButtonNextPrev.Buttons { sprite = SpriteOf(Button("buttonNext")) },
			new ButtonNextPrev.Buttons { sprite = SpriteOf(Button("buttonPrev")) }
		};
		pages.modes = new[] { new ButtonNextPrev.Modes { mode = SpriteOf(Button("button_mode_page3")), page = 3 } };

		DressUpController costumes = Script<DressUpController>("menu_costumes");
		costumes.removable = true;
		costumes.objectToChange = Target("costume_target");
		Button("costume_hat");
		Button("costume_cape");
		Button("menu_close");

		DressUpControllerMultiimage shirts = Script<DressUpControllerMultiimage>("menu_shirts");
		shirts.removable = true;
		shirts.myObjectToChange = new[] {
			new DressUpControllerMultiimage.MyObjectToChange { objects = Target("body_target"), index = 1 },
			new DressUpControllerMultiimage.MyObjectToChange { objects = Target("sleeve_target"), index = 2 }
		};
		shirts.myObjectNew = new[] { Set("shirt_red"), Set("shirt_blue") };

		Script<DressUpButton>("dressup").buttonLeftList = new[] {
			new DressUpButton.ButtonLeft { buttonObject = Button("button_dressup_costumes"), menuObject = costumes.gameObject },
			new DressUpButton.ButtonLeft { buttonObject = Button("button_dressup_shirts"), menuObject = shirts.gameObject }
		};
		// The menus are switched off only after their objects are listed above; Engine.Frame skips
		// inactive objects, so these scripts get Start on the first frame they are active.
		costumes.gameObject.SetActive(false);
		shirts.gameObject.SetActive(false);

		ButtonScreenshot share = Script<ButtonScreenshot>("button_share");
		Button(share.gameObject);
		// GameObject.Find only sees active objects, so both buttons must already exist and be
		// active here.
		share.objectToHide = new[] { GameObject.Find("button_corner_facebook"), GameObject.Find("button_corner_rate") };
		share.objectToShow = new[] { Make("watermark") };
		share.objectToShow[0].SetActive(false);
		share.packageName = "com.example.dressup";
	}

	// Pointer on the object, the button down for a frame and up the next, then frames until the coroutines are done.
	public static bool Tap(string name, float seconds = 10) {
		// List.Find, unlike GameObject.Find, also finds inactive objects; an unknown name gives
		// false with no frame run.
		GameObject target = Engine.objects.Find(o => o.name == name);
		if (target == null) {
			return false;
		}
		Input.mousePosition = target.transform.position;
		Input.mouseDown = true;
		Engine.Frame();
		// Engine.Frame clears mouseDown after the first frame, so mouseUp is seen alone on the
		// first frame of Settle.
		Input.mouseUp = true;
		Settle(seconds);
		return true;
	}

	// Escape for one frame with the pointer where no object is.
	public static void Escape() {
		// Make starts at x 10, y 100, so with unscaled unit boxes no collider holds the origin.
		Input.mousePosition = Vector3.zero;
		Input.keyDown = KeyCode.Escape;
		Settle(10);
	}

	// Runs frames while coroutines are left, for at most that much game time.
	public static void Settle(float seconds = 10) {
		// Frame runs before the time test, so at least one frame runs even for 0 seconds; at 0.02
		// each, 10 seconds allow about 500 frames.
		for (float t = 0; Engine.Frame() && t < seconds; t += Time.deltaTime) {
		}
	}

	private static GameObject Make(string name) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(nextX += 10, 100, 0);
		return o;
	}

	private static GameObject Button(string name) {
		return Button(Make(name));
	}

	// A tapped object: a collider and a sprite named like the object.
	private static GameObject Button(GameObject o) {
		o.AddComponent<Collider2D>();
		// The sprite is named like the object so State prints that name; SpriteOf hands scripts
		// this same instance.
		o.AddComponent<SpriteRenderer>().sprite = new Sprite { name = o.name };
		return o;
	}

	private static Sprite SpriteOf(GameObject o) {
		return o.GetComponent<SpriteRenderer>().sprite;
	}

	private static GameObject Target(string name) {
		GameObject o = Make(name);
		o.AddComponent<SpriteRenderer>();
		return o;
	}

	// A shirt button, the first sprite of its set of three.
	private static DressUpControllerMultiimage.MyObjectNew Set(string name) {
		// Element 0 is the button's own sprite; elements 1 and 2 are named _body and _sleeve,
		// matching the indexes 1 and 2 given to the body and sleeve targets in Build.
		return new DressUpControllerMultiimage.MyObjectNew {
			objects = new[] { SpriteOf(Button(name)), new Sprite { name = name + "_body" }, new Sprite { name = name + "_sleeve" } }
		};
	}

	// A script's object, with an AudioSource and a short clip.
	private static T Script<T>(string name) where T : MonoBehaviour, new() {
		GameObject o = Make(name);
		// AudioSource.isPlaying stays true for 0.3 seconds of game time after Play, 15 frames at
		// 0.02 each.
		o.AddComponent<AudioSource>().clip = new AudioClip { length = 0.3f };
		return o.AddComponent<T>();
	}
}

public static class Program {

	public static void Main(string[] args) {
		// Width and height are parsed only when both are given; one argument falls back to 1280 x
		// 800, and a non-number makes int.Parse throw.
		Scene.Build(args.Length > 1 ? int.Parse(args[0]) : 1280, args.Length > 1 ? int.Parse(args[1]) : 800);
		// One frame runs Start on every active script before the camera rect is read.
		Engine.Frame();
		GUIScale.ResizeGUI();
		Rect rect = Camera.main.rect;
		Console.WriteLine("camera rect: x " + rect.x + ", y " + rect.y + ", width " + rect.width + ", height " + rect.height);
		Console.WriteLine("GUI scale: " + GUI.matrix[0, 0] + " x " + GUI.matrix[1, 1]);
		// A snapshot of each object's state, so that after a command only the objects that changed
		// are printed.
		Dictionary<GameObject, string> seen = Engine.objects.ToDictionary(o => o, State);
		string line;
		while (!Engine.asked.Contains("quit") && (line = Console.ReadLine()) != null) {
			int asked = Engine.asked.Count;
			// Only an exact "escape" or a case-sensitive "tap " prefix is a command; anything
			// else, or a name not in the scene, is reported and prints no changes.
			if (line.Trim() == "escape") {
				Scene.Escape();
			} else if (!line.StartsWith("tap ") || !Scene.Tap(line.Substring(4).Trim())) {
				Console.WriteLine("not in the scene: " + line);
				continue;
			}
			foreach (string request in Engine.asked.Skip(asked)) {
				Console.WriteLine("  " + request);
			}
			foreach (GameObject o in Engine.objects.Where(o => seen[o] != State(o))) {
				seen[o] = State(o);
				Console.WriteLine("  " + o.name + ": " + seen[o]);
			}
		}
	}

	/// <summary>
	/// Activity, position, scale and, for objects with a SpriteRenderer, the sprite's name or none.
	/// </summary>
	private static string State(GameObject o) {
		SpriteRenderer renderer = o.GetComponent<SpriteRenderer>();
		return (o.activeSelf ? "active" : "inactive") + ", position " + o.transform.position + ", scale " + o.transform.localScale
			+ (renderer != null ? ", sprite " + (renderer.sprite != null ? renderer.sprite.name : "none") : "");
	}
}
