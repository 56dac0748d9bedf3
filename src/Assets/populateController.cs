using UnityEngine;

public class populateController : MonoBehaviour
{
    enterEncounter pop;
    public GameObject zom;
    bool used;

    // Start is called before the first frame update
    void Start()
    {
        pop = GameObject.Find("EncTrigger").GetComponent<enterEncounter>();
        used = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Spawns one zombie as a child of this object, on the first frame after the encounter
        // triggers. used stops any repeat.
        if (pop.set && !used)
        {
            Instantiate(zom, this.gameObject.transform);
            used = true;
        }
    }

}
