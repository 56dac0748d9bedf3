/*
 * Swings a parent object between 0 and 90 degrees about one local axis, and drives an optional
 * light and sound from the motion. swing toggles the target angle, and Update moves leanVal toward
 * it at leanInt degrees per second and writes the rotation. While the door is between its ends the
 * light flashes red and white every half second; at rest it settles to red when open and white
 * when closed. checkOpen reports whether the door is resting at either end.
 */
using UnityEngine;

public class doorSwingController : MonoBehaviour
{

    bool opened;
    bool flashing, stopflash;
    private float leanVal;
    private float flashcount;

    public float leanInt;
    public GameObject par;
    public bool forward, up, right;
    public AudioSource audio;
    public Light lite;

    public bool loopsfx;

    // Start is called before the first frame update
    void Start()
    {
        flashing = false;
        stopflash = true;
    }

    // Update is called once per frame
    void Update()
    {

        if(opened)
        {
            // MoveTowardsAngle never overshoots, so leanVal lands exactly on 0 or 90, which the
            // equality tests below depend on.
            leanVal = Mathf.MoveTowardsAngle(leanVal, 90, leanInt * Time.deltaTime);
        } else
        {
            leanVal = Mathf.MoveTowardsAngle(leanVal, 0, leanInt * Time.deltaTime);
        }

        // If more than one axis flag is set, the last assignment replaces the earlier rotations,
        // so right wins over up and up wins over forward.
        if (forward)
        {
            par.transform.localRotation = Quaternion.AngleAxis(leanVal, Vector3.forward);
        } 
        
        if(up)
        {
            par.transform.localRotation = Quaternion.AngleAxis(leanVal, Vector3.up);
        }
        
        if(right)
        {
            par.transform.localRotation = Quaternion.AngleAxis(leanVal, Vector3.right);
        }

        // A looping sound is restarted whenever it stops while the door is still between its ends.
        if (leanVal != 90 && leanVal != 0 && audio != null && !audio.isPlaying && loopsfx)
        {
            audio.Play();
        }

        // Reaching either end ends the alarm, so the else branch below sets the steady colour.
        if(leanVal == 0 || leanVal == 90)
        {
            stopflash = true;
        }


        if (!stopflash)
        {
            flashcount += Time.deltaTime;
            // alarm toggles the colour every 0.5 s, so a full red and white cycle takes one
            // second.
            if(flashcount >= 0.5f)
            {
                flashcount = 0;
                alarm();
            }
        } else
        {
            if(lite != null)
            {
                if(opened)
                {
                    lite.color = Color.red;
                } else
                {
                    lite.color = Color.white;
                }
            }
        }

    }

    public void swing()
    {
        opened = !opened;
        flashcount = 0;
        stopflash = false;
        if (!loopsfx)
        {
            audio.Play();
        }
    }

    /// <summary>
    /// Returns true at either end, so it means the door is at rest, not that it is opened.
    /// </summary>
    public bool checkOpen()
    {
        if(leanVal == 90 || leanVal == 0)
        {
            return true;
        } else
        {
            return false;
        }
    }

    void alarm()
    {

        flashing = !flashing;

        if(lite != null)
        {
            if(flashing)
            {
                lite.color = Color.red;
            } else
            {
                lite.color = Color.white;
            }
        }

    }

}
