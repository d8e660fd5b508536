/*
 * ResizeGUI scales later IMGUI drawing from a 1280x800 layout; 1920x1200 gives 1.5 on both axes.
 */
using UnityEngine;


public class GUIScale : MonoBehaviour {


	public static void ResizeGUI()
	{
		Vector2 ratio = new Vector2((float)Screen.width/1280, (float)Screen.height/800);

		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(ratio.x, ratio.y, 1));
	}

}
