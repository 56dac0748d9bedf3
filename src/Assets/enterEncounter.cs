using UnityEngine;

public class enterEncounter : MonoBehaviour
{
    public GameObject door;
    AudioSource audio;
    public bool set;

    // Start is called before the first frame update
    void Start()
    {
        // The door stays hidden until the player first enters the trigger.
        door.SetActive(false);
        audio = this.gameObject.GetComponent<AudioSource>();
        set = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Fires once. After that, set stays true, and populateController polls it to spawn its zombie.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if(other.name.Equals("Player") && !set)
        {
            door.SetActive(true);
            audio.Play();
            set = true;
        }
    }

}
