using UnityEngine;

public class hingeController : MonoBehaviour
{

    public tutDoorController tc;
    Material mat;

    // Start is called before the first frame update
    void Start()
    {
        tc = GameObject.Find("tutDoor").GetComponent<tutDoorController>();
        mat = GetComponent<MeshRenderer>().material;
        // Reading .material gives this renderer its own material copy, so only this hinge turns
        // green.
        mat.color = Color.green;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Each hinge deals one point of damage and then removes itself, so a door with health 2 needs
    /// two hinges shot.
    /// </summary>
    public void getShot()
    {
        tc.takeDamage();
        Destroy(this.gameObject);
    }

}
