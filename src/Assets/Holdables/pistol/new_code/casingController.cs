using UnityEngine;

public class casingController : MonoBehaviour
{

	float timer;
	public float limit;
	Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
		timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
		timer = timer + Time.deltaTime;
		// Removes the whole casing object once it has existed limit seconds.
		if(timer >= limit){
			Object.Destroy(this.gameObject);
		}
    }
}
