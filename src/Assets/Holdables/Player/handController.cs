/*
 * Turns mouse and key presses into calls on the gun's gunController, and each frame places the gun
 * either at the rest point or in front of the head.
 */
using UnityEngine;

public class handController : MonoBehaviour
{

	public GameObject head;
	public GameObject gun;
	public GameObject rest;
	public GameObject arm;
	bool ads;
	gunController gc;
	MeshRenderer mr;

	void Start()
	{
		gc = gun.GetComponent<gunController>();
		mr = arm.GetComponent<MeshRenderer>();
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Mouse0)){
			// Fire is only attempted while the magazine count is above zero.
			if(gc.curMag > 0){
				gc.fire();
			}
		}

		if(Input.GetKeyDown(KeyCode.R)){
			gc.reload();
		}

		if(Input.GetKeyDown(KeyCode.LeftAlt)){
			ads = !ads;
		}

		if(ads == true){
			// The offset is in head-local space, so the aimed gun follows head turns while the arm
			// mesh is hidden.
			gun.transform.position = head.transform.position + head.transform.TransformDirection(0f, -0.3f, 0.73f);
			mr.enabled = false;
		} else{
			gun.transform.position = rest.transform.position;
			mr.enabled = true;
		}
	}
}
