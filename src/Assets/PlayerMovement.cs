/*
 * Moves the player each frame from the keyboard axes, scaled by a speed that depends on the aim
 * and grab state, and stores that frame's displacement in currmove for other components to read
 * through RetMove. Other components change its state through grabbed, release, aiming, setStat and
 * GetBit. While grabbed the player cannot move, and if the inventory holds an EMP charge, E spends
 * one to break free and sets the freed flag, which clears itself after limit seconds. Awake looks
 * up scene objects by name, so those objects must exist when it runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour
{

    public float moveSpeed;
    public float currmove;
    public float runSpeed, aimSpeed;
    public float limit;
    private float timex;
    public float actSpeed, decay;
    public int fight, fightAct;
    CapsuleCollider collider;
    bool crouched;
    public bool running, grab, aim, freed;
    healthController hc;
    slideController sc;
    barrelController bc;
    public Text t;
    public GameObject bang, barrel;
    SphereCollider bangColl;
    playerInventory pi;

    AudioSource audio;

    private void Awake()
    {
        audio = gameObject.GetComponent<AudioSource>();
        pi = GetComponent<playerInventory>();
        GameObject slide = GameObject.Find("Slide");
        bang = GameObject.Find("Bang");
        bangColl = bang.GetComponent<SphereCollider>();
        sc = slide.GetComponent<slideController>();
        bc = barrel.GetComponent<barrelController>();
        hc = this.gameObject.GetComponent<healthController>();
        Cursor.lockState = CursorLockMode.Locked;
        collider = GetComponent<CapsuleCollider>();
        crouched = true;
        running = false;
        grab = false;
        aim = false;
        freed = false;
        fightAct = 0;
        timex = 0;
    }

    // Update is called once per frame
    void Update()
    {

        t.text = "";

        if(freed)
        {
            // freed counts up to limit seconds and then clears itself through setStat(false).
            timex += Time.deltaTime;
            if(timex >= limit)
            {
                timex = 0;
                setStat(false);
            }
        }

        // Any value above moveSpeed is cut back, and any value below it is restored unless the
        // player is grabbed. The overrides that follow decide the final speed: aim sets aimSpeed,
        // then a grab sets zero.
        if(actSpeed > moveSpeed)
        {
            actSpeed = moveSpeed;
        } else if(actSpeed < moveSpeed && !grab)
        {
            actSpeed = moveSpeed;
        }

        if (aim)
        {
            actSpeed = aimSpeed;
        }

        if(grab)
        {
            actSpeed = 0;
            // The stun sets freed after releasing; zombieHead reads freed through getStat and
            // drops its grab while it is set.
            if(pi.CheckFlashes())
            {
                t.text = "E to stun!";
                if(Input.GetKeyDown("e"))
                {
                    release();
                    setStat(true);
                    pi.UseFlash();
                }
            }
        }

        //setting new position of object moveX/moveZ changes over time

        float moveZ = Input.GetAxis("Vertical") * actSpeed * Time.deltaTime;
        float moveX = Input.GetAxis("Horizontal") * actSpeed * Time.deltaTime;

        var movement = new Vector3(moveX, 0, moveZ);
        // currmove is measured before clamping. For example, full forward input at actSpeed 5 and
        // 60 fps gives about 0.083, and HeadBob compares this value with its cut-off.
        currmove = movement.magnitude;

        // ClampMagnitude caps diagonal input at actSpeed*deltaTime; without it, full forward plus
        // sideways input would move about 1.41 times as far.
        transform.Translate(Vector3.ClampMagnitude(movement, actSpeed * Time.deltaTime));

        if (Input.GetKeyDown("escape"))
        {
            if (crouched)
            {
                Cursor.lockState = CursorLockMode.None;
            }
            else
            {
                Cursor.lockState = CursorLockMode.Locked;
            }
            Cursor.visible = true;
            // Escape shows the cursor and loads scene 0.
            SceneManager.LoadScene(0);
        }

    }

    /// <summary>
    /// Called by zombieHead when a grab completes. It cancels aiming and calls dodge on whichever
    /// slide and barrel controllers are currently referenced.
    /// </summary>
    public void grabbed()
    {
        grab = true;
        aim = false;
        sc.dodge();
        bc.dodge();
    }

    public void release()
    {
        grab = false;
    }

    void dodge()
    {
        actSpeed = runSpeed;
        aim = false;
        bangColl.enabled = true;
    }

    public void aiming()
    {
        aim = !aim;
    }

    public bool getStat()
    {
        return freed;
    }

    public void setStat(bool set)
    {
        freed = set;
    }

    /// <summary>
    /// Re-resolves a controller reference after a weapon object is replaced, because the old
    /// reference belongs to the destroyed object. 0 finds the slide, 1 finds the barrel, and any
    /// other value does nothing.
    /// </summary>
    public void switchGuns(int i)
    {
        if(i == 0)
        {
            GameObject slide = GameObject.Find("Slide");
            sc = slide.GetComponent<slideController>();
        } else if(i == 1)
        {
            GameObject b = GameObject.Find("Barrel");
            bc = b.GetComponent<barrelController>();
        }
    }

    public float RetMove()
    {
        return currmove;
    }

    /// <summary>
    /// A bite both frees the player, starting the freed timer, and plays the hurt sound through the
    /// inventory.
    /// </summary>
    public void GetBit()
    {
        release();
        setStat(true);
        pi.takeDam();
    }

}
