/*
 * On Start, fits the camera viewport to 16:9 with bars. On 4:3 the scale is 0.75, so the height is
 * 0.75 at y 0.125. On 2:1 the width is about 0.889 at x about 0.056.
 */
using UnityEngine;

public class CameraAspectRatio : MonoBehaviour {

    private void Start()
    {
		const float targetaspect = 1.7777778f;
		float windowaspect = (float)Screen.width / Screen.height;
		float scaleheight = windowaspect / targetaspect;
		
		Camera camera = GetComponent<Camera>();
		
		if (scaleheight < 1.0f)
		{
			Rect rect = camera.rect;
			
			rect.width = 1.0f;
			rect.height = scaleheight;
			rect.x = 0;
			rect.y = (1.0f - scaleheight) / 2.0f;

			camera.rect = rect;
		}
		else
		{
			float scalewidth = 1.0f / scaleheight;
			
			Rect rect = camera.rect;
			
			rect.width = scalewidth;
			rect.height = 1.0f;
			rect.x = (1.0f - scalewidth) / 2.0f;
			rect.y = 0;
			
			camera.rect = rect;
		}
	}
}
