using UnityEngine;

public class casingEject : MonoBehaviour
{

	public Rigidbody casing;
	public float speed;
	// Start is called before the first frame update
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		
	}

	public void doEject(){
		Quaternion rot = gameObject.transform.rotation;
		Vector3 vect = gameObject.transform.position;
		Rigidbody cas = Object.Instantiate(casing, vect, rot);
		// Velocity is along this object's local right axis, so casings always leave sideways from
		// the gun at speed.
		cas.velocity = transform.TransformDirection(Vector3.right * speed);
	}
}
