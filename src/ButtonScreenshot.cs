/*
 * When the mouse is pressed over its collider, pulses the button and captures a screenshot with
 * chosen objects swapped and the banner hidden. Outside the editor it then hands the image to the
 * Android share flow. OnMouseOver sets fileName and destination just before starting
 * shareScreenshot, which reads both. shareScreenshot hides objectToHide, shows objectToShow, waits
 * a second and captures. It waits another second, restores everything, and builds an ACTION_SEND
 * intent.
 */
using UnityEngine;
using System.Collections;

using System;

public class ButtonScreenshot : MonoBehaviour {

	private string fileName;
	private string destination;

	public GameObject [] objectToHide;
	public GameObject [] objectToShow;
	
	public string packageName;

	void  OnMouseOver (){
		if(Input.GetMouseButtonDown(0)){
			StartCoroutine(Animate (transform, 0.1f, 0.15f));
			
			// The timestamp has one-second resolution, so two captures in the same second share a
			// name.
			fileName = "PAW_Puppy_" + DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".jpg";
			// On mobile, CaptureScreenshot with a bare file name writes under persistentDataPath,
			// which is the path rebuilt here for the share URI.
			destination = Application.persistentDataPath + "/" + fileName;
			
			StartCoroutine(shareScreenshot());
		}
	}

	// animate function
	private IEnumerator Animate (Transform button, float scaleFactor, float time)
	{
		// This Animate also plays the click sound at the start of the pulse.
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
	}

	IEnumerator shareScreenshot(){
		for(int i=0;i<objectToHide.Length;i++){
			objectToHide[i].SetActive(false);
		}
		
		for(int i=0;i<objectToShow.Length;i++){
			objectToShow[i].SetActive(true);
		}

		if(Admob.bannerView!=null){
			Admob.hideBanner();
		}

		// The one-second wait lets the swapped objects and hidden banner be rendered before
		// capture.
		yield return new WaitForSeconds(1);
		Application.CaptureScreenshot(fileName);

		// A second wait gives the capture time to reach disk before the scene is restored and the
		// file is shared.
		yield return new WaitForSeconds(1);
		
		for(int i=0;i<objectToHide.Length;i++){
			objectToHide[i].SetActive(true);
		}
		
		for(int i=0;i<objectToShow.Length;i++){
			objectToShow[i].SetActive(false);
		}
		
		if(Admob.bannerView!=null){
			Admob.showBanner();
		}
		
		// The Android bridge calls run only outside the editor.
		if(!Application.isEditor){
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			// The share text embeds packageName to form the store link.
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"),"Hi, I just played Paw Puppy Patrol Dress Up Game!\nDownload the game on play store at \nhttps://play.google.com/store/apps/details?id=" + packageName);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"),"PAW Puppy Patrol Game");
			intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");
			
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity", intentObject);
		}
	}
}
