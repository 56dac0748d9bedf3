/*
 * Turns raw mouse motion into accumulated look angles. Input is scaled, eased through smoothV and
 * added to mouseLook, and the vertical angle is capped to ±90° before it pitches waist and yaws
 * toLook.
 */
using UnityEngine;

public class headMouseLook : MonoBehaviour
{
	
    Vector2 mouseLook;
    Vector2 smoothV;
    public float lookSens;
    public float smoothVal;
	float leanVal;
	public float leanInt;
    public float leanMax;
	Quaternion leaning;
	public GameObject toLook;
    public GameObject waist;

    void Start(){
		leanVal = 0;
    }

    void Update()
    {
        Vector2 mouseMove = new Vector2(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y"));
        mouseMove = Vector2.Scale(mouseMove, new Vector2(lookSens * smoothVal, lookSens * smoothVal));
        // Scaling by smoothVal and easing by 1/smoothVal cancel out on the first frame: from rest,
        // smoothV becomes exactly lookSens times the raw input, then keeps trailing later input.
        smoothV.x = Mathf.Lerp(smoothV.x, mouseMove.x, 1f / smoothVal);
        smoothV.y = Mathf.Lerp(smoothV.y, mouseMove.y, 1f / smoothVal);
        mouseLook += smoothV;

        mouseLook.y = Mathf.Clamp(mouseLook.y, -90f, 90f);
        
        waist.transform.localRotation = Quaternion.AngleAxis(-mouseLook.y, Vector3.right);
        toLook.transform.localRotation = Quaternion.AngleAxis(mouseLook.x, toLook.transform.up);
    }
}
