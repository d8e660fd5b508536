/*
 * Dresses objectToChange: a release over an object whose name contains "costume" copies its sprite
 * over. With removable set, releasing on the active costume again clears it. A release on a name
 * containing "close" only pulses that object; "close" is checked first, so it wins if a name holds
 * both. Animate ends every tap by playing the sound and then deactivating this controller's own
 * object.
 */
using UnityEngine;
using System.Collections;

public class DressUpController : MonoBehaviour {

	public GameObject objectToChange;
	public bool removable;

	/// <summary>
	/// Name of the costume now shown, or null while objectToChange has no sprite.
	/// </summary>
	private string shirtActived = null;

	// Update is called once per frame
	void Update () {
		RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
		if (hit.collider != null) {
			if (Input.GetMouseButtonUp (0) || (Input.touchCount > 0 &&
			                                   Input.GetTouch (0).phase == TouchPhase.Ended)) {
				if (hit.collider.gameObject.name.Contains ("close")) {
					StartCoroutine (Animate (hit.collider.gameObject.GetComponent<SpriteRenderer>().transform, 0.1f, 0.15f));
				} else {
					if (hit.collider.gameObject.name.Contains ("costume")) {

						// When removable is set, a second tap on the same costume clears the
						// sprite. A third tap puts it back, because the clearing tap forgets
						// shirtActived.
						if(removable && hit.collider.gameObject.name.Equals(shirtActived)){
							objectToChange.GetComponent<SpriteRenderer> ().sprite = null;
						}else{
							objectToChange.GetComponent<SpriteRenderer> ().sprite = hit.collider.gameObject.GetComponent<SpriteRenderer> ().sprite;
						}
						StartCoroutine (Animate (hit.collider.gameObject.GetComponent<SpriteRenderer> ().transform, 0.1f, 0.15f));
						// Derived from the sprite after the change, so a costume with no sprite
						// also leaves this null.
						shirtActived = objectToChange.GetComponent<SpriteRenderer> ().sprite == null ? null : hit.collider.gameObject.name;
					}
				}
			}
		}
	}

	// animate function
	private IEnumerator Animate (Transform button, float scaleFactor, float time)
	{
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
		GetComponent<AudioSource>().Play ();
		yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
		// Runs after costume taps as well as close taps, so choosing a costume also hides this
		// object once the clip ends.
		gameObject.SetActive (false);
	}
}
