/*
 * Moves the zombie forward along its own facing and handles slowdown, stun and delayed removal.
 * Hits from zombieHead and legController drop actSpeed and turn the body to the head's rotation,
 * and Update then raises actSpeed by recover per second back to speed. While stunned, walking is
 * turned off until stuntime passes; after die, the object is destroyed limit seconds later.
 */
using UnityEngine;

public class zombieBody : MonoBehaviour
{
    public bool head, walk, stunned;
    private float timex, timey;
    public float limit, stuntime, speed, actSpeed, recover, stunSpeed, headSpeed;
    public GameObject headobj;

    // Start is called before the first frame update
    void Start()
    {
        head = true;
        walk = false;
        stunned = false;
        timex = 0;
        timey = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(actSpeed < speed)
        {
            // For example, with stunSpeed 0.5, recover 1 and speed 2, full speed returns after 1.5
            // s; the check below trims any overshoot.
            actSpeed += recover * Time.deltaTime;
        }
        if (actSpeed > speed)
        {
            actSpeed = speed;
        }

        if (walk)
        {
            transform.position += transform.forward * Time.deltaTime * actSpeed;
        }

        if (!head)
        {
            timex += Time.deltaTime;
            if (timex >= limit)
            {
                Destroy(this.gameObject);
            }
        }

        if (stunned)
        {
            // walk is forced off every stunned frame, and recenter also refuses to turn it on
            // while stunned.
            walk = false;
            timey += Time.deltaTime;
            if (timey >= stuntime)
            {
                stunned = false;
                timey = 0;
            }
        }
    }

    public void die()
    {
        head = false;
    }

    public void recenter(bool set)
    {
        // Copies the head's rotation, which LookAt keeps turned toward the player, so forward
        // walking heads at the player.
        gameObject.transform.rotation = headobj.transform.rotation;
        if (!stunned)
        {
            walk = set;
        }
    }

    public void getShot()
    {
        actSpeed = stunSpeed;
        recenter(true);
    }

    public void headShot()
    {
        actSpeed = headSpeed;
        recenter(true);
    }

    public void stun()
    {
        stunned = true;
    }

}
