using UnityEngine;

public class keyController : MonoBehaviour
{

    public string objname;
    public GameObject player;
    playerInventory pi;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindWithTag("Player");
        pi = player.GetComponent<playerInventory>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The inventory sorts special names into ammo, heals, EMPs or weapons, and keeps any other
    /// name as a key. The pickup is then removed.
    /// </summary>
    public void pick()
    {
        pi.pickUp(objname);
        Destroy(this.gameObject);
    }

}
