/*
 * Drives a first-person handgun. Each frame it eases the camera field of view toward an aim or
 * rest value and moves the slide along its local z axis on F input. On left click it either
 * raycasts from the camera to pick up keys and open doors, or, when aimed, raycasts from the
 * barrel to hit zombie parts and hinges. A shot clears the chamber, ejects a casing, kicks the
 * recoil controller and briefly enables a trigger sphere on the "Bang" object. Re-chambering goes
 * through the magazine controller's Feed and Look calls. Other scripts can disable input through
 * setInUse and lower the gun through dodge.
 */
using UnityEngine;
using UnityEngine.UI;

//Controller for the pistol's slide & player input
public class slideController : MonoBehaviour
{
    /// <summary>
    /// Trigger clears chambered, and Release sets it from the magazine's Feed result. When inUse is
    /// false, Update does nothing at all.
    /// </summary>
    public bool chambered, inUse;
    /// <summary>
    /// back holds the slide open after a shot when mag.Look() is true, and while it is set an F
    /// press is ignored. sliding asks the next Update to move the slide forward one step.
    /// </summary>
    private bool back, sliding;
    private magController mag;
    public GameObject magObj, barrel, bang;
    public float slideDist, waitTime, grabDist;
    private AudioSource audio;        //Audio source of the gun.
    private casingEject ce;
    public GameObject eject;
    public Transform restingPos, readyPos;
    public GameObject gunAct, recoilObj;
    /// <summary>
    /// ready is the aim state toggled by right click, and it decides whether left click fires or
    /// interacts.
    /// </summary>
    private bool ready;
    private PlayerMovement pm;
    private playerInventory pi;
    private recoilController rc;
    /// <summary>
    /// fireWait counts down seconds until the next shot is allowed. Firing needs it to equal
    /// exactly zero, which is why Update clamps the countdown at zero.
    /// </summary>
    private float fireWait;
    public GameObject flash;
    private MeshRenderer mr;
    public Light lite, muzzleFlash;
    private SphereCollider bangColl;
    public Camera cam;
    public float aimFOV, restFOV, aimTran;
    public Canvas canvas;
    public Text t2;
    private Text t;
    /// <summary>
    /// bangbool lets the bang collider stay enabled for one extra Update before it is switched off.
    /// </summary>
    private bool bangbool;

    //Audio clips 
    public AudioClip firegun;
    public AudioClip slideback, slideforward;
    public AudioClip pickupsfx;
    public AudioClip doorsfx;
    public AudioClip dryfire;
    public AudioClip aimsfx;

    // Start is called before the first frame update
    void Start()
    {
        // If any of these named objects is missing, Find returns null and the GetComponent call
        // that follows throws.
        var player = GameObject.Find("Player");
        bang = GameObject.Find("Bang");
        cam = GameObject.Find("Camera").GetComponent<Camera>();
        canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        pm = player.GetComponent<PlayerMovement>();
        pi = player.GetComponent<playerInventory>();
        rc = recoilObj.GetComponent<recoilController>();
        bangColl = bang.GetComponent<SphereCollider>();
        audio = barrel.GetComponent<AudioSource>();

        ready = false;
        gunAct.transform.rotation = restingPos.rotation;
        chambered = true;
        back = false;
        mag = magObj.GetComponent<magController>();

        ce = eject.GetComponent<casingEject>();
        fireWait = 0;

        mr = flash.GetComponent<MeshRenderer>();
        cam.fieldOfView = restFOV;
        muzzleFlash.enabled = false;
        sliding = false;
        bangColl.enabled = false;
        bangColl.isTrigger = true;
        inUse = true;
        bangbool = false;
    }

    //Run before the first frame update
    private void Awake()
    {
        // Awake runs the same setup as Start, so the references exist before any other script's
        // Start can call dodge or setInUse. Start then repeats it and resets the state again.
        var player = GameObject.Find("Player");
        bang = GameObject.Find("Bang");
        cam = GameObject.Find("Camera").GetComponent<Camera>();
        canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        pm = player.GetComponent<PlayerMovement>();
        pi = player.GetComponent<playerInventory>();
        rc = recoilObj.GetComponent<recoilController>();
        bangColl = bang.GetComponent<SphereCollider>();
        audio = barrel.GetComponent<AudioSource>();

        ready = false;
        gunAct.transform.rotation = restingPos.rotation;
        chambered = true;
        back = false;
        mag = magObj.GetComponent<magController>();

        ce = eject.GetComponent<casingEject>();
        fireWait = 0;

        mr = flash.GetComponent<MeshRenderer>();
        cam.fieldOfView = restFOV;
        muzzleFlash.enabled = false;
        sliding = false;
        bangColl.enabled = false;
        bangColl.isTrigger = true;
        inUse = true;
        bangbool = false;
    }

    //Update is called once per frame
    void Update()
    {
        if (inUse)
        {
            //FOV system when aiming
            if (ready)
            {
                // The fixed fraction aimTran moves the field of view a share of the remaining gap
                // each frame. For example, with aimTran 0.1, going from 60 toward 40 gives 58,
                // then 56.2, and so on, so the speed depends on frame rate.
                cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, aimFOV, aimTran);
            }
            else
            {
                cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, restFOV, aimTran);
            }
            //Disable muzzle flash:
            if (muzzleFlash.enabled)
            {
                // Trigger turns the light on after this check within the same Update, so the flash
                // lasts until the next frame's Update.
                muzzleFlash.enabled = false;
            }
            //Slide processing stuff
            if (sliding)
            {
                // This returns the slide forward one frame after fireBack pulled it back, when it
                // did not lock open.
                transform.Translate(0, 0, slideDist);
                sliding = false;
            }
            if (bangColl.enabled)
            {
                // fireBack enables the collider. The next Update sets bangbool, and the one after
                // that disables the collider.
                if (bangbool)
                {
                    bangColl.enabled = false;
                    bangbool = false;
                }
                else
                {
                    bangbool = true;
                }
            }

            if (Input.GetKeyDown(KeyCode.F) && !back)
            {
                pullBack();
            }
            // On release the slide always moves forward by slideDist. This undoes either
            // pullBack's move or fireBack's locked-open move, since a press while back was true
            // did not move it again.
            if (Input.GetKeyUp(KeyCode.F))
            {
                Release();
                audio.clip = slideforward;
                audio.Play();
                transform.Translate(0, 0, slideDist);
            }
            if (Input.GetMouseButtonDown(1))
            {
                aim();
            }
            // With aim off, left click interacts instead of firing.
            if (Input.GetMouseButtonDown(0) && !ready)
            {
                activate();
                Debug.Log("meh");
            }
            if (fireWait > 0)
            {
                fireWait -= Time.deltaTime;
                if (fireWait < 0)
                {
                    fireWait = 0;
                }
            } 
            if (Input.GetMouseButtonDown(0) && ready && fireWait == 0)
            {
                Trigger();
                // waitTime is the minimum number of seconds between shots.
                fireWait = waitTime;
            }
        }
    }

    private void aim()
    {
        ready = !ready;
        // PlayerMovement.aiming is called on both toggles, not only when aiming starts.
        pm.aiming();
        audio.clip = aimsfx;
        audio.Play();
        if (ready)
        {
            gunAct.transform.rotation = readyPos.rotation;
        }
        else
        {
            gunAct.transform.rotation = restingPos.rotation;
        }
    }

    //Player action methods
    private void pullBack()
    {
        transform.Translate(0, 0, -slideDist);
        audio.clip = slideback;
        audio.Play();
        if (chambered)
        {
            // A chambered round is ejected here, but chambered stays true until Release replaces
            // it with mag.Feed()'s result.
            ce.doEject();
        }
    }

    private void Release()
    {
        back = false;
        // If Feed returns false, the gun stays unloaded until another slide cycle succeeds.
        if (mag.Feed())
        {
            chambered = true;
        }
        else
        {
            chambered = false;
        }
    }

    private void fireBack()
    {
        transform.Translate(0, 0, -slideDist);
        ce.doEject();
        rc.kick();
        bangColl.enabled = true;
        // When Look returns false, the gun re-chambers at once and the slide goes forward next
        // frame. Otherwise the slide stays back until F is released.
        if (!mag.Look())
        {
            Release();
            sliding = true;
        }
        else
        {
            back = true;
        }
    }

    //Shoot Method
    private void Trigger()
    {
        if (chambered)
        {
            Transform laser = barrel.transform;
            RaycastHit hit;
            // The ray follows the barrel's up axis with no distance limit.
            if (Physics.Raycast(laser.position, laser.up, out hit))
            {
                // Each component type is checked on its own, so a collider carrying several of
                // them receives every matching getShot call.
                zombieHead head = hit.collider.GetComponent<zombieHead>();
                if (head != null)
                {
                    head.getShot();
                }

                legController leg = hit.collider.GetComponent<legController>();
                if (leg != null)
                {
                    leg.getShot();
                }

                zombieBody body = hit.collider.GetComponent<zombieBody>();
                if (body != null)
                {
                    body.getShot();
                }

                hingeController hinge = hit.collider.GetComponent<hingeController>();
                if (hinge != null)
                {
                    hinge.getShot();
                }
            }
            // chambered is cleared before fireBack so that Release inside it can re-chamber from
            // the magazine.
            chambered = false;
            muzzleFlash.enabled = true;
            audio.clip = firegun;
            audio.Play();
            fireBack();
        }
        else
        {
            audio.clip = dryfire;
            audio.Play();
        }
    }

    //Lower the gun and stop aiming
    public void dodge()
    {
        gunAct.transform.rotation = restingPos.rotation;
        ready = false;
        // The null check lets dodge run even before Awake has looked up the player movement
        // script.
        if (pm != null)
        {
            pm.aim = false;
        }
    }

    private void activate()
    {
        float distance = 0;
        Transform player = cam.transform;
        RaycastHit hit;
        if (Physics.Raycast(player.position, player.forward, out hit))
        {
            // Distance is measured to the hit object's pivot, not to hit.point. A large object
            // whose pivot is far away can therefore be out of grabDist even when its surface is
            // close.
            distance = Vector3.Distance(player.position, hit.transform.position);
            keyController key = hit.collider.GetComponent<keyController>();
            if (key != null && distance <= grabDist)
            {
                key.pick();
                audio.clip = pickupsfx;
                audio.Play();
                Debug.Log("*grab*");
            }
            doorController door = hit.collider.GetComponent<doorController>();
            if (door != null && distance <= grabDist)
            {
                // The door opens, with its sound, only if the inventory check for door.objName
                // succeeds. Otherwise the click has no effect.
                if (pi.check(door.objName))
                {
                    door.Open();
                    audio.clip = doorsfx;
                    audio.Play();
                }
            }

            doorSwingController doorSwing = hit.collider.GetComponent<doorSwingController>();
            if (doorSwing != null && distance <= grabDist)
            {
                doorSwing.swing();
            }
        }
    }

    //Set the flash renderer and light
    public void setFlash(bool set)
    {
        mr.enabled = set;
        lite.enabled = set;
    }

    //Set inUse (for alt mouse inputs)
    public void setInUse(bool set)
    {
        inUse = set;
        // The field of view snaps to the rest value so the view does not stay zoomed while input
        // is off. ready itself is left unchanged.
        cam.fieldOfView = restFOV;
    }
}
