/*
 * Holds the player's ammunition, heals, EMP charges, weapon ownership and list of keys, and
 * redraws its HUD texts every frame. Pickups arrive as strings through pickUp: known names change
 * counters or unlock weapons, and any other name is stored as a key that check and remove work on
 * later. Number keys 1 to 3 select the flashlight, pistol or bolt gun by passing true to one
 * switchitup and false to the other two. The one-time tip text in t4 is cleared after objLasts
 * seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class playerInventory : MonoBehaviour
{

    public bool gotBoltGun, boltGunEq;
    public bool pistolEq, gotPistol;
    public bool gotFl, flEq;
    public List<string> inventory;
    public int maxBullets, maxBolts, startBullets, startBolts, caseSize, boltSize;
    public int currBullets, currBolts, currHeals, maxHeals, startHeals, currFlashes;
    public Text t, t2, t3, t4;
    public GameObject pistol, boltGun, pistolPos, boltGunPos;
    PlayerMovement pm;
    public pistolMaster pisMas;
    public boltGunMaster bgMas;
    public flashlightController fc;
    AudioSource audio;

    public AudioClip swapweapom, healsfx, hurtsfx, empsfx;

    bool objOn;
    float objTextTimer;
    public float objLasts;

    // Start is called before the first frame update
    void Start()
    {
        pm = this.gameObject.GetComponent<PlayerMovement>();
        audio = this.gameObject.GetComponent<AudioSource>();

        currBullets = startBullets;
        currBolts = startBolts;
        currHeals = startHeals;
        boltGunEq = false;
        pistolEq = false;
        fc.switchitup(true);
        pisMas.switchitup(false);
        bgMas.switchitup(false);
        // With no EMP charges at start, the stun prompt in PlayerMovement and the EMP counter stay
        // hidden until one is picked up.
        currFlashes = 0;
        // The opening tip stays on screen for objLasts seconds.
        objOn = true;
        objTextTimer = 0;
        t4.text = "Escape";
    }

    // Update is called once per frame
    void Update()
    {

        t.text = "Heals: " + currHeals;

        // The key list is rebuilt each frame. For example, keys A and B produce "Keys:\nA\nB\n",
        // and an empty list produces "Keys:\nNone".
        string items = "Keys:" + "\n";
        foreach (string s in inventory)
        {
            items = items + s + "\n";
        }
        if(inventory.Count == 0)
        {
            items += "None";
        }
        t2.text = items ;

        if(CheckFlashes())
        {
            t3.text = "EMPs: " + currFlashes;
        } else
        {
            t3.text = " ";
        }

        if(objOn)
        {
            objTextTimer += Time.deltaTime;
            if(objTextTimer >= objLasts)
            {
                objOn = false;
                t4.text = "";
                objTextTimer = 0;
            }
        }

        // Each key is ignored while its item is already equipped, so the swap sound does not
        // replay; keys 2 and 3 also require the weapon to be owned.
        if (Input.GetKeyDown("1") && !flEq)
        {
            flEq = true;
            boltGunEq = false;
            pistolEq = false;
            fc.switchitup(true);
            pisMas.switchitup(false);
            bgMas.switchitup(false);
            audio.clip = swapweapom;
            audio.pitch = 1;
            audio.Play();
        }

        if (Input.GetKeyDown("2") && gotPistol && !pistolEq)
        {
            boltGunEq = false;
            pistolEq = true;
            flEq = false;
            fc.switchitup(false);
            pisMas.switchitup(true);
            bgMas.switchitup(false);
            audio.clip = swapweapom;
            audio.pitch = 1;
            audio.Play();
        }

        if (Input.GetKeyDown("3") && gotBoltGun && !boltGunEq)
        {
            boltGunEq = true;
            pistolEq = false;
            flEq = false;
            fc.switchitup(false);
            pisMas.switchitup(false);
            bgMas.switchitup(true);
            audio.clip = swapweapom;
            audio.pitch = 1;
            audio.Play();
        }
    }

    public void pickUp(string item)
    {
        // Matching is exact and case-sensitive, so any unrecognised name, including a misspelt
        // resource, falls to the final branch and is stored as a key. A repeated name is added
        // again.
        if(item == "Bullets")
        {
            dropBullets(caseSize);
        } else if(item == "Health")
        {
            currHeals++;
            // The heal tip appears only on the pickup that takes heals from zero to one.
            if(currHeals == 1)
            {
                t4.text = "Press C to heal";
                objOn = true;
            }
        } else if (item == "Bolts")
        {
            // Bolts are added with no upper limit, unlike bullets.
            currBolts += boltSize;
        } else if (item == "BoltGun")
        {
            gotBoltGun = true;
            t4.text = "Press 3 to equip";
            objOn = true;
        } else if (item == "Pistol")
        {
            gotPistol = true;
            t4.text = "Press 2 to equip";
            objOn = true;
        } else if (item == "EMP Charge")
        {
            currFlashes++;
        } else
        {
            inventory.Add(item);
        }

    }

    public bool check(string item)
    {
        if(inventory.Contains(item))
        {
            return true;
        } else
        {
            return false;
        }
    }

    public void remove(string item)
    {
        inventory.Remove(item);
    }

    /// <summary>
    /// Hands out at most one magazine of 7 rounds. With 10 left it returns 7 and leaves 3; with 3
    /// left it returns 3 and leaves 0.
    /// </summary>
    public int pullBullets()
    {
        if(currBullets >= 7)
        {
            currBullets -= 7;
            return 7;
        } else
        {
            int x = currBullets;
            currBullets = 0;
            return x;
        }
    }

    public void dropBullets(int drop)
    {
        // The total is capped at maxBullets; for example, 25 held with a maximum of 30 and a drop
        // of 7 ends at 30.
        currBullets += drop;
        if(currBullets > maxBullets)
        {
            currBullets = maxBullets;
        }
    }

    public void useHeal()
    {
        // The count is decremented with no check, so callers must confirm a heal is available
        // first.
        currHeals--;
        audio.clip = healsfx;
        audio.pitch = 1;
        audio.Play();
    }

    public void UseFlash()
    {
        // PlayerMovement calls this only after CheckFlashes returns true.
        currFlashes--;
        audio.clip = empsfx;
        audio.pitch = 1;
        audio.Play();
    }

    public bool CheckFlashes()
    {
        if(currFlashes > 0)
        {
            return true;
        } else
        {
            return false;
        }

    }

    /// <summary>
    /// Swaps the held weapon object. It toggles boltGunEq, destroys the other weapon found by name,
    /// spawns the chosen prefab under its mount, and has PlayerMovement re-find the matching
    /// controller.
    /// </summary>
    void switchitup()
    {
        boltGunEq = !boltGunEq;
        if (boltGunEq)
        {
            Destroy(GameObject.Find("Pistol"));
            Instantiate(boltGun, boltGunPos.transform);
            pm.switchGuns(1);
        }
        else
        {
            Destroy(GameObject.Find("BoltGun"));
            Instantiate(pistol, pistolPos.transform);
            pm.switchGuns(0);
        }
    }

    /// <summary>
    /// Plays only the hurt sound; health itself is changed elsewhere.
    /// </summary>
    public void takeDam()
    {
        audio.clip = hurtsfx;
        audio.pitch = 1;
        audio.Play();
    }

}
