/*
 * Drives the HUD from what the attached transform faces and which weapon the inventory has
 * equipped. Each frame a forward raycast labels keys, locked doors and resting swing doors within
 * 2 units. Then the ammo line and a single action prompt are built from the pistol's magazine and
 * slide, or from the bolt gun's barrel state. The prompt branches return as soon as one applies,
 * so their order sets priority.
 */
using UnityEngine;
using UnityEngine.UI;

public class readController : MonoBehaviour
{

    float dist;
    Text t1;
    Text t2, t3, t4;
    public magController mag;
    public slideController sc;
    public barrelController bc;
    public playerInventory pi;

    private void Awake()
    {
        t1 = GameObject.Find("ItemText").GetComponent<Text>();
        t2 = GameObject.Find("Canvas").GetComponent<Text>();
        t3 = GameObject.Find("actionText").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        t1.text = "";

        RaycastHit hit;
        string message;

        if (Physics.Raycast(transform.position, transform.forward, out hit))
        {
            // The distance is measured to the hit object's origin, not the hit point, so a large
            // object can be out of range even when its surface is close.
            dist = Vector3.Distance(transform.position, hit.transform.position);

            keyController key = hit.collider.GetComponent<keyController>();
            if (key != null && dist <= 2)
            {
                t1.text = key.objname;
            }

            // The checks run in order and a later match overwrites the label.
            doorController door = hit.collider.GetComponent<doorController>();
            if (door != null && dist <= 2)
            {
                t1.text = "Locked: Requires " + door.objName;
            }

            doorSwingController dsc = hit.collider.GetComponent<doorSwingController>();
            // A swing door shows "Unlocked" only while resting at either end.
            if (dsc != null && dist <= 2 && dsc.checkOpen())
            {
                t1.text = "Unlocked";
            }
        }


        if(!pi.boltGunEq && pi.pistolEq)
        {
            message = "Ammo: " + mag.currMag + "/" + mag.ammoPool;
            // A chambered round shows as +1; for example, 6 in the magazine, one chambered and 20
            // in the pool reads "Ammo: 6+1/20".
            if (sc.chambered)
            {
                message = "Ammo: " + mag.currMag + "+1/" + mag.ammoPool;
            }
        } else if(!pi.pistolEq && pi.boltGunEq)
        {
            // chambered2 alone means two bolts, whatever chambered1 holds; one bolt needs
            // chambered1 without chambered2.
            if(!bc.chambered2 && bc.chambered1)
            {
                message = "Bolts: 1/" + pi.currBolts;
            } else if(bc.chambered2)
            {
                message = "Bolts: 2/" + pi.currBolts;
            } else
            {
                message = "Bolts: 0/" + pi.currBolts;
            }
        } else
        {
            message = "";
        }

        t2.text = message;


        if(!pi.boltGunEq && pi.pistolEq)
        {
            // The prompts follow the reload sequence: chamber while rounds remain, drop an empty
            // loaded magazine, grab a magazine if none is held, then load it.
            if(!sc.chambered && mag.currMag != 0)
            {
                t3.text = "F to chamber";
                return;
            } else if(mag.currMag == 0 && mag.loaded)
            {
                t3.text = "R to drop mag";
                return;
            } else if(!mag.loaded && !mag.holdingAmmo)
            {
                t3.text = "Q to grab mag";
                return;
            } else if(!mag.loaded)
            {
                t3.text = "R to load mag";
                return;
            }
            t3.text = "";
        } else if(!pi.pistolEq && pi.boltGunEq)
        {
            // The bolt gun sequence is break open, grab a bolt, load it, then close once the
            // second chamber is filled.
            if(!bc.chambered2 && !bc.broken)
            {
                t3.text = "F to break open";
                return;
            } else if (bc.broken && !bc.holding && !bc.chambered2)
            {
                t3.text = "Q to grab bolt";
                return;
            }
            else if (bc.broken && bc.holding)
            {
                t3.text = "R to load bolt";
                return;
            }
            else if (bc.broken && bc.chambered2)
            {
                t3.text = "F to close";
                return;
            }
            t3.text = "";
        } else
        {
            t3.text  = "";
        }

    }

}
