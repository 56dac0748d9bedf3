using UnityEngine;

public class zombieSpawner : MonoBehaviour
{
    public float limit, speed;
    public GameObject zombie;
    private float timex;
    Vector3 offset;
    public GameObject target;

    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.FindWithTag("Player");
        timex = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Using the spawner's own height keeps the turn to the vertical axis only.
        offset = new Vector3(target.transform.position.x, transform.position.y, target.transform.position.z);

        //spawner looks at player's X, Z coords
        transform.LookAt(offset);

        // The spawner drifts toward the player at speed units per second.
        transform.position += transform.forward * Time.deltaTime * speed;

        timex += Time.deltaTime;
        
        // One zombie appears every limit seconds at the spawner's current position and facing. The
        // timer restarts at 0, so any overshoot past limit is dropped.
        if(timex >= limit)
        {
            Quaternion rot = gameObject.transform.rotation;
            Vector3 pos = gameObject.transform.position;
            Instantiate(zombie, pos, rot);
            timex = 0;
        }
    }
}
