/*
 * Letterboxes or pillarboxes a camera to 16:9 by setting its normalized viewport rect.
 */
using UnityEngine;

public class setScreenSize : MonoBehaviour {

	// Use this for initialization
	void Start () {
        setScreen(this.gameObject);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public static void setScreen(GameObject gameObject)
    {
        float targetaspect = 16.0f / 9.0f;

        float windowaspect = (float)Screen.width / (float)Screen.height;

        // Example: a 4:3 screen gives 1.333/1.778 = 0.75, so the view gets full width, 0.75 height
        // and 0.125 at top and bottom; a wider screen gets the inverse width, centred.
        float scaleheight = windowaspect / targetaspect;

        // The passed object must carry a Camera.
        Camera camera = gameObject.GetComponent<Camera>();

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
