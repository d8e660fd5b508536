/*
 * Turns taps on 2D colliders into scene loads, a back step, quitting the app or opening a web
 * page, each after the attached AudioSource plays. Each frame Update casts a point ray at the
 * pointer and compares the hit object's name with the inspector list button and a fixed set of
 * names. It acts only in a frame where mouse button 0 or the first touch is released. OnGUI and
 * Update share the static Admob.admobBannerHidden flag to hide the banner on the "cross-promo"
 * scene and show it elsewhere. When the pointer is over no collider, Escape quits from "main menu"
 * or loads previousScene.
 */
using UnityEngine;
using System.Collections;

public class ButtonClick : MonoBehaviour {

	public Camera mainCamera;
	/// <summary>
	/// Each entry pairs a collider object name (nama) with the scene loaded when that object is
	/// released on; names must match exactly.
	/// </summary>
	public Buttons[] button;
	
	private static bool promoHasLoaded;
	/// <summary>
	/// When false, the banner is left alone and the back button skips the interstitial.
	/// </summary>
	public bool useAdmobOnThisScene = true;
	
	/// <summary>
	/// Target of the back button and of Escape on any scene but "main menu".
	/// </summary>
	public string previousScene = string.Empty;
	private string clickPosition = string.Empty;
	
	private Admob admob;

	[System.Serializable]
	public class Buttons {
		public string nama;
		public string scene;
	}

	// Use this for initialization
	void Start () {
	}
	
	void OnGUI() {
		if (useAdmobOnThisScene) {
			if (Application.loadedLevelName.Equals ("cross-promo")) {
				// The flag makes hideBanner run once on entering the scene instead of on every GUI
				// event.
				if (!Admob.admobBannerHidden) {
					Admob.hideBanner ();
					Admob.admobBannerHidden = true;
				}
			} else {
				if (Admob.admobBannerHidden) {
					Admob.showBanner ();
					Admob.admobBannerHidden = false;
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {
		// Repeats the OnGUI check on the same static flag, so whichever runs first makes the call
		// and the other finds nothing to change.
		if (useAdmobOnThisScene) {
			if (Application.loadedLevelName.Equals ("cross-promo")) {
				if (!Admob.admobBannerHidden) {
					Admob.hideBanner ();
					Admob.admobBannerHidden = true;
				}
			} else {
				if (Admob.admobBannerHidden) {
					Admob.showBanner ();
					Admob.admobBannerHidden = false;
				}
			}
		}
		// A zero direction makes the raycast a point test under the pointer; it uses Camera.main,
		// not the mainCamera field.
		RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
		if (hit.collider != null) {

			// Only the scene buttons are looked up in this loop. The other buttons are checked once
			// after it, so they respond once a tap whatever the length of button.
			for (int i = 0; i < button.Length; i++) {
				if (hit.collider.gameObject.name == button [i].nama) {
					clickPosition = hit.collider.gameObject.name;

					// Holding the button or touch does nothing; only the release frame triggers
					// the scene change.
					if (Input.GetMouseButtonUp (0) || (Input.touchCount > 0 &&
					   Input.GetTouch (0).phase == TouchPhase.Ended)) {
						StartCoroutine (Animate (hit.collider.gameObject.transform, 0.1f, 0.15f));
						gameObject.GetComponent<AudioSource> ().Play ();
						// playSoundThenLoad calls Play again, restarting the clip, so its wait
						// covers the whole clip before loading.
						if (gameObject.GetComponent<AudioSource> ().isPlaying) {
							StartCoroutine (playSoundThenLoad (button [i].scene));
						}
					}
				
				}
			}
			// These fixed names form one else-if chain, so at most one of them acts in a frame.
			if (hit.collider.gameObject.name.Equals ("button_corner_exit")) {

				if (Input.GetMouseButtonUp (0) || (Input.touchCount > 0 &&
				   Input.GetTouch (0).phase == TouchPhase.Ended)) {
					gameObject.GetComponent<AudioSource> ().Play ();
					if (gameObject.GetComponent<AudioSource> ().isPlaying) {
						StartCoroutine (playSoundThenExit ());
					}
				}

			} else if (hit.collider.gameObject.name.Equals ("button_corner_back")) {

				if (Input.GetMouseButtonUp (0) || (Input.touchCount > 0 &&
				   Input.GetTouch (0).phase == TouchPhase.Ended)) {
					StartCoroutine (Animate (hit.collider.gameObject.transform, 0.1f, 0.15f));
					gameObject.GetComponent<AudioSource> ().Play ();
					if (gameObject.GetComponent<AudioSource> ().isPlaying) {
						StartCoroutine (playSoundThenBack ());
					}
				}

			} else if (hit.collider.gameObject.name.Equals ("button_corner_facebook")) {

				if (Input.GetMouseButtonUp (0) || (Input.touchCount > 0 &&
				   Input.GetTouch (0).phase == TouchPhase.Ended)) {
					gameObject.GetComponent<AudioSource> ().Play ();
					if (gameObject.GetComponent<AudioSource> ().isPlaying) {
						StartCoroutine (playSoundThenLoadURL ("https://www.facebook.com/melrovia.studio"));
					}
				}

			} else if (hit.collider.gameObject.name.Equals ("button_corner_googleplay")) {

				if (Input.GetMouseButtonUp (0) || (Input.touchCount > 0 &&
				   Input.GetTouch (0).phase == TouchPhase.Ended)) {
					gameObject.GetComponent<AudioSource> ().Play ();
					if (gameObject.GetComponent<AudioSource> ().isPlaying) {
						StartCoroutine (playSoundThenLoadURL ("https://play.google.com/store/apps/developer?id=MelroVia%20Studio"));
					}
				}

			} else if (hit.collider.gameObject.name.Equals ("button_corner_rate")) {

				if (Input.GetMouseButtonUp (0) || (Input.touchCount > 0 &&
				   Input.GetTouch (0).phase == TouchPhase.Ended)) {
					gameObject.GetComponent<AudioSource> ().Play ();
					if (gameObject.GetComponent<AudioSource> ().isPlaying) {
						StartCoroutine (playSoundThenLoadURL ("https://play.google.com/store/apps/details?id=com.melrovia.belajarmembaca"));
					}
				}

			} else if (hit.collider.gameObject.name.Equals ("button_close_promo")) {

				if (Input.GetMouseButtonUp (0) || (Input.touchCount > 0 &&
				   Input.GetTouch (0).phase == TouchPhase.Ended)) {
					gameObject.GetComponent<AudioSource> ().Play ();
					if (gameObject.GetComponent<AudioSource> ().isPlaying) {
						// Closing the promo returns to "main menu" regardless of previousScene.
						StartCoroutine (playSoundThenLoad ("main menu"));
					}
				}

			} else if (hit.collider.gameObject.name.Equals ("cross-promo")) {

				// Here return ends this frame's handling unless a release happened this frame.
				if (!Input.GetMouseButtonUp (0)) {
					if (Input.touchCount <= 0) {
						return;
					}
					if (Input.GetTouch (0).phase != TouchPhase.Ended) {
						return;
					}
				}
				// Reached only in a frame where the mouse button or first touch was released.
				gameObject.GetComponent<AudioSource> ().Play ();
				if (gameObject.GetComponent<AudioSource> ().isPlaying) {
					StartCoroutine (playSoundThenLoadURL ("https://play.google.com/store/apps/details?id=com.melrovia.belajaralquran"));
				}
			}

		} else {
			// Escape is read only in frames where the pointer is over no collider.
			if (Input.GetKeyDown (KeyCode.Escape)) {
				if (Application.loadedLevelName.Equals ("main menu")) {
					StartCoroutine (playSoundThenExit ());
				} else {
					Application.LoadLevel (previousScene);
				}
			}
		}
	}

	private IEnumerator playSoundThenLoad(string level){
		GetComponent<AudioSource>().Play();
		// WaitForSeconds counts scaled time, so the scene change follows the clip's length in game
		// time.
		yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
		Application.LoadLevel(level);
	}

	private IEnumerator playSoundThenExit(){
		GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
		Application.Quit();
	}

	private IEnumerator playSoundThenBack(){
		GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
		// The interstitial is shown only when going back to a scene whose name contains "select
		// menu" and ads are on for this scene.
		if (previousScene.Contains ("select menu")) {
			if (useAdmobOnThisScene) {
				Admob.ShowInterstitial ();
			}
		}
		Application.LoadLevel(previousScene);
	}

	private IEnumerator playSoundThenLoadURL(string url){
		GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
		Application.OpenURL (url);
	}

	// animate function
	private IEnumerator Animate (Transform button, float scaleFactor, float time)
	{
		// Pulses the scale over about time seconds: d runs from 0 to 180 degrees, so the sine
		// rises to 1 and falls back. With scaleFactor 0.1 the peak is 110% of the original; time
		// 0.15 gives rate about 6.67, roughly 9 frames at 60 fps.
		Vector3 originalScale = button.localScale;
		float rate = 1 / time;
		float t = 0;
		float d = 0;
		while (t < 1) {
			t += Time.deltaTime * rate;
			button.localScale = originalScale + originalScale * scaleFactor * Mathf.Sin (d * Mathf.Deg2Rad);
			// d is set after the scale is applied, so each frame uses the previous frame's t and
			// the first frame scales by sin 0, which is 0.
			d = 180 * t;
			yield return new WaitForEndOfFrame ();
		}
		// Restores the exact original scale, since the last sampled sine is seldom exactly zero.
		button.localScale = originalScale;
	}
}
