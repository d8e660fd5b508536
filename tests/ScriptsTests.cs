// Each test builds the example's scene afresh and drives it with the example's taps, one test at a time.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScriptsTests {

	/// <summary>
	/// Unlike GameObject.Find, this also finds inactive objects, which the tests need to check
	/// activeSelf false.
	/// </summary>
	private static GameObject Find(string name) {
		return Engine.objects.Find(o => o.name == name);
	}

	private static Sprite SpriteOn(string name) {
		return Find(name).GetComponent<SpriteRenderer>().sprite;
	}

	private static Vector3 Scale(string name) {
		return Find(name).transform.localScale;
	}

	[Fact]
	public void SceneButtonLoadsItsSceneOnceTheClipHasPlayed() {
		Scene.Build(1280, 800);
		// 0.2 seconds is about 10 frames at 0.02, fewer than the 15 frames of the 0.3-second clip,
		// so the level has not changed yet; Settle then lets the rest run.
		Scene.Tap("button_play", 0.2f);
		Assert.Equal("main menu", Application.loadedLevelName);
		Scene.Settle();
		Assert.Equal("select menu", Application.loadedLevelName);
		Scene.Tap("button_close_promo");
		Assert.Equal("main menu", Application.loadedLevelName);
	}

	[Fact]
	public void BackShowsAnInterstitialOnlyTowardsSelectMenuAndExitQuits() {
		Scene.Build(1280, 800);
		Scene.Tap("button_corner_back");
		// The exact list pins the order: the interstitial is asked before the level loads.
		Assert.Equal(new[] { "interstitial shown", "level loaded: select menu" }, Engine.asked);

		// The corner buttons don't depend on the scene buttons.
		Scene.Build(1280, 800);
		ButtonClick click = Find("navigation").GetComponent<ButtonClick>();
		click.previousScene = "level one";
		// Set before the first frame, so the scripts never run with the built values.
		click.button = new ButtonClick.Buttons[0];
		Scene.Tap("button_corner_back");
		Assert.Equal(new[] { "level loaded: level one" }, Engine.asked);
		Scene.Tap("button_corner_exit");
		Assert.Equal(new[] { "level loaded: level one", "quit" }, Engine.asked);
	}

	[Fact]
	public void EscapeOverNothingQuitsOnMainMenuAndGoesBackElsewhere() {
		Scene.Build(1280, 800);
		Scene.Escape();
		// Escape reaches the scripts on Settle's first frame; on main menu a quit is expected.
		Assert.Contains("quit", Engine.asked);

		Scene.Build(1280, 800);
		// Any level other than main menu; here escape is expected to go to select menu instead of
		// quitting.
		Application.loadedLevelName = "level one";
		Scene.Escape();
		Assert.Equal("select menu", Application.loadedLevelName);
		Assert.DoesNotContain("quit", Engine.asked);
	}

	[Fact]
	public void LinkButtonsOpenTheirOwnUrls() {
		Scene.Build(1280, 800);
		foreach (string link in new[] { "button_corner_facebook", "button_corner_googleplay", "button_corner_rate", "cross-promo" }) {
			Scene.Tap(link);
		}
		// Exactly four requests and four distinct https URLs: each link asks once and no two share
		// a URL.
		Assert.Equal(4, Engine.asked.Count);
		Assert.Equal(4, Engine.asked.Where(a => a.StartsWith("URL opened: https://")).Distinct().Count());
	}

	[Fact]
	public void BannerHidesOnCrossPromoAndShowsElsewhere() {
		Scene.Build(1280, 800);
		Scene.Tap("button_promo");
		Assert.Equal("cross-promo", Application.loadedLevelName);
		Assert.False(Admob.bannerShowing);
		Scene.Tap("button_close_promo");
		Assert.True(Admob.bannerShowing);
		// The filter drops other requests, so only the order of banner changes is checked.
		Assert.Equal(new[] { "banner hidden", "banner shown" }, Engine.asked.Where(a => a.StartsWith("banner")));
	}

	[Fact]
	public void NextPrevAndModeButtonsOpenTheirPage() {
		Scene.Build(1280, 800);
		// Home positions are read before any frame runs; after each tap the shown page is expected
		// at home and every other page at (-200, 0, 0).
		Vector3[] home = { Find("page1").transform.position, Find("page2").transform.position, Find("page3").transform.position };
		foreach (var (tap, page) in new[] { ("buttonNext", 2), ("buttonPrev", 1), ("button_mode_page3", 3) }) {
			Scene.Tap(tap);
			for (int i = 1; i <= 3; i++) {
				Assert.Equal(i == page ? home[i - 1] : new Vector3(-200, 0, 0), Find("page" + i).transform.position);
			}
		}
	}

	[Fact]
	public void ArrowsHideAtTheEndsAndOnePageKeepsNextShown() {
		Scene.Build(1280, 800);
		// One frame runs Start, so the arrows' first state is checked before any tap; a scale x of
		// 0 is how a hidden arrow is told apart.
		Engine.Frame();
		Assert.Equal(0, Scale("buttonPrev").x);
		Scene.Tap("buttonNext");
		Assert.NotEqual(0, Scale("buttonPrev").x);
		Assert.NotEqual(0, Scale("buttonNext").x);
		Scene.Tap("buttonNext");
		Assert.Equal(0, Scale("buttonNext").x);
		Assert.NotEqual(0, Scale("buttonPrev").x);

		Scene.Build(1280, 800);
		// Set after Build but before the first frame, so the script starts with a single page.
		Find("pages").GetComponent<ButtonNextPrev>().maximumPage = 1;
		Vector3 home = Find("page1").transform.position;
		Scene.Tap("buttonNext");
		Assert.NotEqual(0, Scale("buttonNext").x);
		Assert.Equal(home, Find("page1").transform.position);
	}

	[Fact]
	public void ScreenshotIsCapturedWithObjectsAndBannerHiddenThenShared() {
		Scene.Build(1280, 800);
		// 1.5 seconds of frames stops partway, while the objects are still switched for the
		// capture; the Settle after it runs the rest.
		Scene.Tap("button_share", 1.5f);
		Assert.False(Find("button_corner_facebook").activeSelf);
		Assert.True(Find("watermark").activeSelf);
		Assert.False(Admob.bannerShowing);

		Scene.Settle();
		Assert.True(Find("button_corner_facebook").activeSelf);
		Assert.False(Find("watermark").activeSelf);
		Assert.True(Admob.bannerShowing);
		// 20 is the length of "screenshot written: ", so what is left is the path.
		string file = Engine.asked.Single(a => a.StartsWith("screenshot written: ")).Substring(20);
		Assert.Equal(Application.persistentDataPath, Path.GetDirectoryName(file));
		Assert.True(File.Exists(file));
		// AndroidJavaObject.ToString writes the class, its arguments and then each call made on
		// it, so the intent's setup steps appear inside the startActivity request in call order.
		string intent = Engine.asked.Single(a => a.StartsWith("android.app.Activity.startActivity(android.content.Intent()"));
		Assert.Contains(".setAction(ACTION_SEND)", intent);
		Assert.Contains(".putExtra(EXTRA_STREAM, android.net.Uri(file://" + file + "))", intent);
		Assert.Contains("details?id=com.example.dressup)", intent);
		Assert.Contains(".putExtra(EXTRA_SUBJECT, ", intent);
		Assert.EndsWith(".setType(image/jpeg))", intent);
	}

	[Fact]
	public void CameraIsLetterboxedOnNarrowScreensAndPillarboxedOnWideOnes() {
		Scene.Build(1024, 768);
		Engine.Frame();
		Rect rect = Camera.main.rect;
		// The expected values match a 16:9 view: 4:3 divided by 16:9 is 0.75 of the height,
		// leaving 0.125 above and below.
		Assert.Equal(new[] { 0, 0.125f, 1, 0.75f }, new[] { rect.x, rect.y, rect.width, rect.height });

		Scene.Build(2560, 1080);
		Engine.Frame();
		rect = Camera.main.rect;
		// 2560 x 1080 is about 2.37:1, and 16:9 divided by that is 0.75 of the width, with 0.125
		// on each side.
		Assert.Equal(new[] { 0.125f, 0, 0.75f, 1 }, new[] { rect.x, rect.y, rect.width, rect.height });
	}

	[Fact]
	public void GuiScalesWithTheScreen() {
		Scene.Build(1920, 1080);
		GUIScale.ResizeGUI();
		// The expected values are 1920 / 1280 = 1.5 and 1080 / 800 = 1.35.
		Assert.Equal(1.5f, GUI.matrix[0, 0]);
		Assert.Equal(1.35f, GUI.matrix[1, 1]);
	}

	[Fact]
	public void DressUpButtonOpensItsMenuAndClosesTheOther() {
		Scene.Build(1280, 800);
		Scene.Tap("button_dressup_costumes");
		Assert.True(Find("menu_costumes").activeSelf);
		Scene.Tap("button_dressup_shirts");
		Assert.True(Find("menu_shirts").activeSelf);
		Assert.False(Find("menu_costumes").activeSelf);
	}

	[Fact]
	public void CostumeGoesOnTheTargetAndClosesTheMenu() {
		Scene.Build(1280, 800);
		Scene.Tap("button_dressup_costumes");
		Scene.Tap("costume_hat");
		Assert.Equal(SpriteOn("costume_hat"), SpriteOn("costume_target"));
		Assert.False(Find("menu_costumes").activeSelf);
		Scene.Tap("button_dressup_costumes");
		Scene.Tap("menu_close");
		Assert.False(Find("menu_costumes").activeSelf);
		Assert.Equal(SpriteOn("costume_hat"), SpriteOn("costume_target"));
	}

	[Fact]
	public void RemovableCostumeTogglesAndFixedOneStays() {
		foreach (bool removable in new[] { true, false }) {
			Scene.Build(1280, 800);
			Find("menu_costumes").GetComponent<DressUpController>().removable = removable;
			// The expected wear after each of three taps: removable gives worn, off, worn; fixed
			// gives worn each time.
			foreach (bool worn in new[] { true, !removable, true }) {
				Scene.Tap("button_dressup_costumes");
				Scene.Tap("costume_cape");
				Assert.Equal(worn ? SpriteOn("costume_cape") : null, SpriteOn("costume_target"));
			}
		}
	}

	[Fact]
	public void ShirtPutsEachTargetsSpriteOfItsSetASecondTapClearsThemAndAThirdPutsThemBack() {
		Scene.Build(1280, 800);
		// Index 1 is the blue set, made second in Build; its elements 1 and 2 are the body and
		// sleeve sprites.
		Sprite[] set = Find("menu_shirts").GetComponent<DressUpControllerMultiimage>().myObjectNew[1].objects;
		Scene.Tap("button_dressup_shirts");
		Scene.Tap("shirt_blue");
		Assert.Equal(set[1], SpriteOn("body_target"));
		Assert.Equal(set[2], SpriteOn("sleeve_target"));
		Assert.False(Find("menu_shirts").activeSelf);
		Scene.Tap("button_dressup_shirts");
		Scene.Tap("shirt_blue");
		Assert.Null(SpriteOn("body_target"));
		Assert.Null(SpriteOn("sleeve_target"));
		Scene.Tap("button_dressup_shirts");
		Scene.Tap("shirt_blue");
		Assert.Equal(set[1], SpriteOn("body_target"));
	}

	[Fact]
	public void ShirtMatchingNoSetChangesNothing() {
		Scene.Build(1280, 800);
		DressUpControllerMultiimage shirts = Find("menu_shirts").GetComponent<DressUpControllerMultiimage>();
		// Only the red set is left, so the blue button's sprite matches no set.
		shirts.myObjectNew = shirts.myObjectNew.Take(1).ToArray();
		Scene.Tap("button_dressup_shirts");
		Scene.Tap("shirt_blue");
		Assert.Null(SpriteOn("body_target"));
		Assert.False(Find("menu_shirts").activeSelf);
	}

	[Fact]
	public void ButtonClickIgnoresTapsWithoutClipAndEscapeOverAnObjectAndTakesAnEndedTouch() {
		Scene.Build(1280, 800);
		// Without a clip, AudioSource.isPlaying is always false, and the tap is expected to load
		// nothing.
		Find("navigation").GetComponent<AudioSource>().clip = null;
		Scene.Tap("button_play");
		Assert.Equal("main menu", Application.loadedLevelName);

		Scene.Build(1280, 800);
		Input.mousePosition = Find("button_play").transform.position;
		// Escape with the pointer over a button is expected to ask nothing at all, not even quit.
		Input.keyDown = KeyCode.Escape;
		Scene.Settle();
		Assert.Empty(Engine.asked);

		Scene.Build(1280, 800);
		Input.mousePosition = Find("button_play").transform.position;
		// An ended touch with no mouse buttons; Settle's first frame sees it and Frame then clears
		// it.
		Input.touches = new[] { new Touch { phase = TouchPhase.Ended } };
		Scene.Settle();
		Assert.Equal("select menu", Application.loadedLevelName);
	}
}
