/*
 * Letterboxes or pillarboxes the camera to a centred 16:9 viewport: at 4:3 the ratio 0.75 gives
 * height 0.75 and y 0.125; at 21:9 the width becomes about 0.76 with x about 0.12.
 */
using UnityEngine;
 
public class fitScreen : MonoBehaviour {
	void Start () {
		float targetaspect = 16.0f / 9.0f;
		float windowaspect = (float)Screen.width / Screen.height;
		float scaleheight = windowaspect / targetaspect;
		
		Camera camera = GetComponent<Camera>();
		
		if (scaleheight < 1.0f) {
			Rect rect = camera.rect;
			rect.width = 1.0f;
			rect.height = scaleheight;
			rect.x = 0;
			rect.y = (1.0f - scaleheight) / 2.0f;
			camera.rect = rect;
		} else {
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
