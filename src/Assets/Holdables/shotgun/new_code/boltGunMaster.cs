/*
 * Starts the bolt gun put away, with its barrelController off and every mesh, line and light
 * hidden. switchitup shows or hides barrel, stock, line and light together, and hides the loose
 * and chambered bolt meshes on every switch.
 */
using UnityEngine;

public class boltGunMaster : MonoBehaviour
{

    public barrelController bc;

    public MeshRenderer barrel;
    public MeshRenderer stock;
    public MeshRenderer addBolt;
    public MeshRenderer bolt1;
    public MeshRenderer bolt2;
    public LineRenderer lr;
    public Light light;

    // Start is called before the first frame update
    void Start()
    {
        bc.setInUse(false);
        barrel.enabled = false;
        stock.enabled = false;
        addBolt.enabled = false;
        bolt1.enabled = false;
        bolt2.enabled = false;
        lr.enabled = false;
        light.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void switchitup(bool set){
        // dodge runs before input is turned off, so any active aim is cancelled and PlayerMovement
        // is told.
        bc.dodge();

        bc.setInUse(set);
        barrel.enabled = set;
        stock.enabled = set;
        addBolt.enabled = false;
        bolt1.enabled = false;
        bolt2.enabled = false;
        lr.enabled = set;
        light.enabled = set;
    }
}
