/*
 * On a release over a collider whose name contains "button_dressup", pulses it with sound and
 * shows only the menuObject paired with that button, hiding every other listed menu.
 */
using UnityEngine;
using System.Collections;

public class DressUpButton : MonoBehaviour {

	public ButtonLeft[] buttonLeftList;

	[System.Serializable]
	public class ButtonLeft {
		public GameObject buttonObject;
		public GameObject menuObject;
	}
	
	// Update is called once per frame
	void Update () {
		RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
		if(hit.collider != null){

			if (Input.GetMouseButtonUp (0) || (Input.touchCount > 0 &&
			                                   Input.GetTouch (0).phase == TouchPhase.Ended)) {
				for(int i=0;i<buttonLeftList.Length;i++){
					if (hit.collider.gameObject.name.Contains ("button_dressup")) {
						StartCoroutine(Animate (hit.collider.gameObject.GetComponent<SpriteRenderer>().transform, 0.1f, 0.15f));
						// Exact name match picks the menu to show; if the tapped name matches no
						// entry, all listed menus end up hidden.
						if (hit.collider.gameObject.name.Equals (buttonLeftList[i].buttonObject.name)) {
							buttonLeftList [i].menuObject.SetActive (true);
						} else {
							buttonLeftList [i].menuObject.SetActive (false);
						}
					}
				}
			}
		}
	}

	// animate function
	private IEnumerator Animate (Transform button, float scaleFactor, float time)
	{
		// Sound starts with the pulse; the final wait only holds the coroutine for the clip
		// length.
		GetComponent<AudioSource> ().Play();
		Vector3 originalScale = button.localScale;
		float rate = 1 / time;
		float t = 0;
		float d = 0;
		while (t < 1) {
			t += Time.deltaTime * rate;
			button.localScale = originalScale + originalScale * scaleFactor * Mathf.Sin (d * Mathf.Deg2Rad);
			d = 180 * t;
			yield return new WaitForEndOfFrame ();
		}
		button.localScale = originalScale;
		yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
	}
}
