/*
 * kick snaps the pitch to recoilMax, then Update eases it back toward zero at leanInt degrees per
 * second as a local X rotation.
 */
using UnityEngine;

public class recoilController : MonoBehaviour
{
	public float leanVal;
	public float recoilMax;
	public float leanInt;

	void Start()
	{
		leanVal = 0;
	}
	void Update()
	{
		leanVal = Mathf.MoveTowardsAngle(leanVal, 0f, leanInt * Time.deltaTime);
		transform.localRotation = Quaternion.AngleAxis(leanVal, Vector3.right);
	}

	public void kick(){
		leanVal = recoilMax;
	}
}
