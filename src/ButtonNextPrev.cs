/*
 * Pages through objects named gameobjectNamePrefix plus 1 to maximumPage by moving every page but
 * the current one to x = -200. The current page goes to the position it had at Start. Start
 * records those positions before the first openPage, so all pages must be in their shown positions
 * when the scene starts. Update turns releases on "buttonNext" or "buttonPrev" into a step clamped
 * to 1..maximumPage, and releases on a mode sprite into a jump to that mode's page. Each page
 * change is shown only after the AudioSource clip has played.
 */
using UnityEngine;
using System.Collections;

public class ButtonNextPrev : MonoBehaviour {

	/// <summary>
	/// Only the sprite names matter; they decide which collider names count as nav buttons.
	/// </summary>
	public Buttons[] button;
	public Modes[] modes;
	public int maximumPage;
	public Camera mainCamera;
	/// <summary>
	/// One-based page; it changes at once on a tap, while the view follows after the sound.
	/// </summary>
	public int currentPage = 1;
	public string gameobjectNamePrefix;
	private GameObject gameObjectTemp = null;
	private Vector3[] vectorTransformPosition = null;

	[System.Serializable]
	public class Buttons {
		public Sprite sprite;
	}

	[System.Serializable]
	public class Modes {
		public Sprite mode;
		public int page;
	}

	// Use this for initialization
	void Start () {
		getGameObjectPosition ();
		openPage (currentPage);
	}

	// Update is called once per frame
	void Update () {
		RaycastHit2D hit =  Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
		if (hit.collider != null) {

			for (int i = 0; i < button.Length; i++) {
				// Collider objects must carry their sprite's name to be matched.
				if (hit.collider.gameObject.name == button[i].sprite.name) {

					if (Input.GetMouseButtonUp (0) || (Input.touchCount > 0 &&
					   Input.GetTouch (0).phase == TouchPhase.Ended)) {
						if (hit.collider.gameObject.name.Equals ("buttonNext")) {

							// With maximumPage 3 on page 3, Next leaves the page at 3 but still
							// plays the sound and reopens page 3.
							if (currentPage < maximumPage) {
								currentPage += 1;
							}
							
						} else if (hit.collider.gameObject.name.Equals ("buttonPrev")) {

							if (currentPage > 1) {
								currentPage -= 1;
							}
						}
						StartCoroutine (playSoundThenOpenPage (currentPage));
					}

				}
			}

			for(int j=0;j<modes.Length;j++){
				if(hit.collider.gameObject.name == modes[j].mode.name){

					// Without a release this frame, continue moves on to the next mode.
					if (!Input.GetMouseButtonUp (0)) {
						if (Input.touchCount <= 0) {
							continue;
						}
						if (Input.GetTouch (0).phase != TouchPhase.Ended) {
							continue;
						}
					}
					currentPage = modes[j].page;
					StartCoroutine (playSoundThenOpenPage (currentPage));
				}
			}
		}
	}
	
	// open page with certain index
	private void openPage(int index){
		// GameObject.Find returns only active objects, which is why pages are parked off-screen
		// rather than deactivated.
		for (int i = 1; i <= maximumPage; i++) {
			gameObjectTemp = GameObject.Find(gameobjectNamePrefix + i);
			if(i != index){
				gameObjectTemp.transform.position = new Vector3(-200, 0, 0);
			}else{
				gameObjectTemp.transform.position = vectorTransformPosition[index-1];
			}
			// Page 1 hides Prev by zero scale, the last page hides Next, and middle pages show
			// both; with maximumPage 1 the page-1 branch wins, so Next stays visible.
			if(index == 1){
				GameObject.Find("buttonPrev").transform.localScale = Vector3.zero;
				GameObject.Find("buttonNext").transform.localScale = new Vector3(0.496836f, 0.496836f, 0);
			}else if(index == maximumPage){
				GameObject.Find("buttonNext").transform.localScale = Vector3.zero;
				GameObject.Find("buttonPrev").transform.localScale = new Vector3(0.496836f, 0.496836f, 0);
			}else{
				GameObject.Find("buttonNext").transform.localScale = new Vector3(0.496836f, 0.496836f, 0);
				GameObject.Find("buttonPrev").transform.localScale = new Vector3(0.496836f, 0.496836f, 0);
			}
		}
	}

	// get all gameobject with prefix in a var with maximumPage size
	// with postion of each object
	private void getGameObjectPosition(){
		// Index i holds the position of the object named prefix plus (i + 1), so page index reads
		// slot index - 1.
		vectorTransformPosition = new Vector3[maximumPage];
		for (int i = 0; i < maximumPage; i++) {
			gameObjectTemp = GameObject.Find(gameobjectNamePrefix + (i+1));
			vectorTransformPosition[i] = gameObjectTemp.transform.position;
		}
	}

	// playing sound then open page
	private IEnumerator playSoundThenOpenPage(int index){
		GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
		openPage (index);
	}

}
