/*
 * Letterboxes or pillarboxes the camera once at start so its viewport keeps a centered 4:3 shape.
 */
using UnityEngine;

public class ratioForcer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        float desiredRatio = 4f / 3f;
        // On 1920x1080 this is 1.778/1.333 = 1.333, so the else branch sets width 0.75 and x
        // 0.125; a value below 1 means the screen is narrower than 4:3.
        float prospRatio = (float)Screen.width / Screen.height / desiredRatio;
        Camera cam = GetComponent<Camera>();
        Rect rect;

		if(prospRatio < 1f){
			rect = cam.rect;

            rect.width = 1f;
            rect.height = prospRatio;
            rect.x = 0;
            rect.y = (1f - prospRatio)/2f;

            cam.rect = rect;

		} else{
			float scaleVal = 1f/prospRatio;
            Rect rect2 = cam.rect;

            rect2.width = scaleVal;
            rect2.height = 1f;
            rect2.x = (1f - scaleVal)/2f;
            rect2.y = 0;

            cam.rect = rect2;
		}
    }

    // Update is called once per frame
    void Update()
    {
        
    }


}
