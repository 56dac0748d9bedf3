/*
 * Runs the two-chamber bolt gun while inUse. F opens or closes the barrel, Q takes a bolt into
 * hand, R with the barrel open chambers the held bolt, right click toggles aim (camera zoom and
 * boltAct pose), and left click fires when aiming or otherwise interacts with keys and doors.
 * Firing raycasts from exitPos, notifies zombie parts, kicks the barrel back and enables the Bang
 * collider for one frame.
 */
using UnityEngine;

public class barrelController : MonoBehaviour
{
    public bool broken;
    public bool holding;
    public bool chambered1;
    public bool chambered2;
    public bool aim;
    public bool sliding;
    public int ammoPool;
    public int actAmmo;

    public Transform closedPos;
    public Transform brokenPos;
    public Transform exitPos;
    public Transform aimPos;
    public Transform holdPos;
    PlayerMovement pm;

    public GameObject bolt1;
    public GameObject bolt2;
    public GameObject addBolt;
    public GameObject boltAct;

    MeshRenderer mr1;
    MeshRenderer mr2;
    MeshRenderer mr3;

    public Camera cam;
    public float aimFOV;
    public float restFOV;
    public float grabDist;
    public float slideDist;
    public float aimTran;

    playerInventory pi;

    bool inUse;

    public GameObject bang;
    SphereCollider bangColl;

    AudioSource audio;
    public AudioClip firesfx;
    public AudioClip grabboltsfx;
    public AudioClip reloadsfx;
    public AudioClip breaksfx;
    public AudioClip doorsfx;
    public AudioClip aimsfx;
    public AudioClip picksfx;

    void Start()
    {
        // Start replaces any inspector-set cam with the object named Camera, and needs objects
        // named Bang and Player.
        cam = GameObject.Find("Camera").GetComponent<Camera>();

        audio = gameObject.GetComponent<AudioSource>();

        bang = GameObject.Find("Bang");
        bangColl = bang.GetComponent<SphereCollider>();

        GameObject plyr = GameObject.Find("Player");

        pm = plyr.GetComponent<PlayerMovement>();
        pi = plyr.GetComponent<playerInventory>();

        mr1 = bolt1.GetComponent<MeshRenderer>();
        mr2 = bolt2.GetComponent<MeshRenderer>();
        mr3 = addBolt.GetComponent<MeshRenderer>();

        broken = false;
        holding = false;
        aim = false;

        boltAct.transform.position = holdPos.position;
        boltAct.transform.rotation = holdPos.rotation;

        mr1.enabled = false;
        mr2.enabled = false;
        mr3.enabled = false;

        cam.fieldOfView = restFOV;
        inUse = false;
    }

    void Update()
    {
        // Refreshed every frame so grabAmmo sees the current inventory bolt count.
        actAmmo = pi.currBolts;
        
        if(inUse){
            if(aim){
                // The lerp factor is per frame, not per second: with aimTran 0.2 each frame closes
                // a fifth of the remaining FOV gap.
                cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, aimFOV, aimTran);
            } else{
                cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, restFOV, aimTran);
            }

            // fire enables the collider after this check, so it stays on until the next in-use
            // frame turns it off.
            if(bangColl.enabled){
                bangColl.enabled = false;
            }

            // Undoes the -slideDist kick that fire applied one frame earlier.
            if(sliding){
                transform.Translate(0,0,slideDist);
                sliding = false;
            }
        
            if(Input.GetKeyDown(KeyCode.F)){
                breakBarrel();
            }
            if(Input.GetKeyDown(KeyCode.Q)){
                grabAmmo();
            }

            if(broken){
                gameObject.transform.rotation = brokenPos.rotation;
                // Loading needs the barrel open, a bolt in hand and chamber 2 empty; chamber 2
                // filled means both chambers are full.
                if(Input.GetKeyDown(KeyCode.R) && holding && !chambered2){
                    reload();
                }
            } else{
                gameObject.transform.rotation = closedPos.rotation;
            }

            if(Input.GetMouseButtonDown(1)){
                doAim();
            }

            // loaded checks only chamber 1; chambered2 is never set without chambered1, so this
            // means at least one bolt is in.
            if(Input.GetMouseButtonDown(0) && aim == true && loaded() == true){
                fire();
            }
            if(Input.GetMouseButtonDown(0) && aim == false){
                Debug.Log("Meh");
                activate();
            }
        }
    }

    void breakBarrel() {
        broken = !broken;
        audio.clip = breaksfx;
        audio.Play();

        if(broken){
            boltAct.transform.position = holdPos.position;
            boltAct.transform.rotation = holdPos.rotation;
        }

        // Opening the barrel while aiming drops aim and tells PlayerMovement.
        if(aim && broken){
            pm.aiming();
            aim = false;
            dodge();
        }

        if(chambered1){
            mr1.enabled = true;
        }
        if(chambered2){
            mr2.enabled = true;
        }
    }

    void reload() {
        // Fills chamber 1 first, then chamber 2, and spends both the held bolt and one inventory
        // bolt.
        if(chambered1 == true){
            chambered2 = true;
            mr2.enabled = true;
        }else if(chambered1 != true){
            chambered1 = true;
            mr1.enabled = true;
        }
        holding = false;
        mr3.enabled = false;

        pi.currBolts -= 1;

        audio.clip = reloadsfx;
        audio.Play();
    }

    bool loaded() {
        if(chambered1 == true){
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// The sound plays even when no bolt can be taken; putting a held bolt back leaves the
    /// inventory count unchanged.
    /// </summary>
    void grabAmmo() {
        audio.clip = grabboltsfx;
        audio.Play();

        if(holding == false){
            if(actAmmo > 0){
                holding = true;
                mr3.enabled = true;
                Debug.Log("Ammo Up");
            }
        } else{
            holding = false;
            mr3.enabled = false;
            Debug.Log("Ammo down");
        }
    }

    void doAim(){
        aim = !aim;
        // PlayerMovement is told on every aim flip; breakBarrel and dodge also go through this
        // pairing.
        pm.aiming();

        audio.clip = aimsfx;
        audio.Play();
        if(aim){
            boltAct.transform.position = aimPos.position;
            boltAct.transform.rotation = aimPos.rotation;
        } else {
            boltAct.transform.position = holdPos.position;
            boltAct.transform.rotation = holdPos.rotation;
        }
    }

    void fire(){
        Transform pivotShot = exitPos.transform;
        RaycastHit hit;
        if (Physics.Raycast(pivotShot.position, pivotShot.forward, out hit))
        {
            zombieHead zhO = hit.collider.GetComponent<zombieHead>();
            if(zhO != null){
                zhO.getBolted();
            }

            legController lcO = hit.collider.GetComponent<legController>();
            if(lcO != null){
                lcO.getBolted();
            }

            zombieBody zbO = hit.collider.GetComponent<zombieBody>();
            if(zbO != null){
                zbO.getShot();
            }


        }

        // Empties chamber 2 first: with both loaded, the first shot clears 2 and the second clears
        // 1, after which loaded is false.
        if(chambered2 == true){
            chambered2 = false;
            mr2.enabled = false;
        }else if(chambered2 != true){
            chambered1 = false;
            mr1.enabled = false;
        }
        // Kicks the barrel back along its local Z; Update moves it forward again next frame.
        transform.Translate(0,0,-slideDist);
        sliding = true;

        bangColl.enabled = true;

        audio.clip = firesfx;
        audio.Play();

        Debug.Log("BANG");
    }

    public void dodge(){
        // Cancels aim through doAim so the camera and PlayerMovement stay in step, then parks
        // boltAct at the hold pose.
        if(aim){
            doAim();
        }

        boltAct.transform.position = holdPos.position;
        boltAct.transform.rotation = holdPos.rotation;
    }

    public void setInUse(bool set){
        inUse = set;
    }

    void activate(){
        float dist = 0.0f;

        Transform pivotShot = cam.transform;
        RaycastHit hit;
        if (Physics.Raycast(pivotShot.position, pivotShot.forward, out hit))
        {
            Debug.Log(hit.collider.name);
            // Reach is measured to the hit object's origin, not the hit point; doors also need
            // pi.check to approve objName.
            dist = Vector3.Distance(pivotShot.position, hit.transform.position);

            keyController kO = hit.collider.GetComponent<keyController>();
            if(kO != null && dist <= grabDist){
                kO.pick();
                audio.clip = picksfx;
                audio.Play(); 
                Debug.Log("*grab*");
            }

            doorController dO = hit.collider.GetComponent<doorController>();
            if(dO != null && dist <= grabDist && pi.check(dO.objName) == true){
                dO.Open();
                audio.clip = doorsfx;
                audio.Play();

            }

            doorSwingController dsO = hit.collider.GetComponent<doorSwingController>();
            if(dsO != null && dist <= grabDist){
                dsO.swing();
            }
        }
    }
}
