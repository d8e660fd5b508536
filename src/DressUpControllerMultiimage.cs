/*
 * Multi-part dress-up: each MyObjectNew is a set of sprites keyed by its first sprite's name. A
 * release over a "shirt" object with that name gives every target in myObjectToChange the set's
 * sprite at the target's index. With removable set, releasing on the active shirt again clears all
 * targets. As in the single-sprite version, Animate ends each tap by deactivating this object
 * after the sound.
 */
using UnityEngine;
using System.Collections;

public class DressUpControllerMultiimage : MonoBehaviour {
	
	public MyObjectNew[] myObjectNew;
	public MyObjectToChange[] myObjectToChange;
	public bool removable;
	
	[System.Serializable]
	public class MyObjectNew{
		/// <summary>
		/// objects[0]'s name is what a tapped shirt's name is compared with.
		/// </summary>
		public Sprite[] objects;
	}
	
	[System.Serializable]
	public class MyObjectToChange{
		public GameObject objects;
		/// <summary>
		/// Index into the chosen set; a target with index 2 receives objects[2], so each set needs
		/// more entries than the largest index.
		/// </summary>
		public int index;
	}
	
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
					if (hit.collider.gameObject.name.Contains ("shirt")) {

						Debug.Log("hit "+hit.collider.gameObject.GetComponent<SpriteRenderer>().name);
						// Reads myObjectToChange[0], so at least one target must be set.
						Debug.Log("obj "+myObjectToChange[0].objects.GetComponent<SpriteRenderer>().name);
						// A component's name is its game object's name, so this compares the
						// tapped object's name with the stored one.
						if(removable && shirtActived != null && hit.collider.gameObject.GetComponent<SpriteRenderer>().name.Equals(shirtActived)){
							for(int i=0;i<myObjectToChange.Length;i++){
								myObjectToChange[i].objects.GetComponent<SpriteRenderer> ().sprite = null;
							}
							shirtActived = null;
						}else{
							for(int i=0;i<myObjectNew.Length;i++){
								// If no set matches, the targets and shirtActived keep their
								// values.
								if(hit.collider.gameObject.name.Equals(myObjectNew[i].objects[0].name)){
									for(int j=0;j<myObjectToChange.Length;j++){
										int index = myObjectToChange[j].index;
										myObjectToChange[j].objects.GetComponent<SpriteRenderer> ().sprite = myObjectNew[i].objects [index];
									}
									shirtActived = hit.collider.gameObject.GetComponent<SpriteRenderer> ().name;
								}
							}
						}
						StartCoroutine (Animate (hit.collider.gameObject.GetComponent<SpriteRenderer> ().transform, 0.1f, 0.15f));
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
		gameObject.SetActive (false);
	}
}
