/*
 * Handles the flashlight while it is switched in. Left click raycasts from the Camera object to
 * pick keys, open doors the inventory allows, swing doors or punch a close zombie head, and F
 * toggles the light. switchitup sets the light, the mesh and the input gate together. Needs scene
 * objects named Player and Camera.
 */
using UnityEngine;

public class flashlightController : MonoBehaviour
{
	MeshRenderer mr;	
	public Light lite;

	AudioSource audio;

	GameObject cam;

	playerInventory pi;

	public int grabDist;


	public AudioClip doorsfx;
	public AudioClip pickfx;
	public AudioClip switchsfx;

	void Start()
	{
		pi = GameObject.Find("Player").GetComponent<playerInventory>();
		cam = GameObject.Find("Camera");
		audio = gameObject.GetComponent<AudioSource>();
		
		mr = gameObject.GetComponent<MeshRenderer>();
	}

    /// <summary>
    /// Awake runs before Start, so the cached references already exist if switchitup is called
    /// before this object's Start.
    /// </summary>
    void Awake()
    {
		pi = GameObject.Find("Player").GetComponent<playerInventory>();
		cam = GameObject.Find("Camera");
		audio = gameObject.GetComponent<AudioSource>();
		
		mr = gameObject.GetComponent<MeshRenderer>();
    }

    private bool act;

	private bool lsw;

	void Update()
	{

        // act is set only through switchitup, so clicks and F do nothing until the flashlight is
        // switched in.
        if (act == true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                activate();
            }
            if (Input.GetKeyDown(KeyCode.F))
            {
                lightswitch();
            }
        }

	}
	public void switchitup(bool set)
	{
		lite.enabled = set;
		if (mr != null)
		{
			mr.enabled = set;
		}
		act = set;
		lsw = set;
	}

    void activate()
    {
        float dist = 0.0f;

        Transform pivotShot = cam.transform;
        RaycastHit hit;


        if (Physics.Raycast(pivotShot.position, pivotShot.forward, out hit))
        {

            // Distance is to the hit object's origin, not the hit point, so a large object can be
            // out of reach even when its surface is close.
            dist = Vector3.Distance(pivotShot.position, hit.transform.position);

            keyController kO = hit.collider.GetComponent<keyController>();
            if (kO != null && dist <= grabDist)
            {
                kO.pick();
                audio.clip = pickfx;
                audio.Play();
                Debug.Log("*grab*");
            }

            doorController dO = hit.collider.GetComponent<doorController>();
            // A door opens only when the inventory's check approves the door's objName.
            if (dO != null && dist <= grabDist && pi.check(dO.objName) == true)
            {
                dO.Open();
                audio.clip = doorsfx;
                audio.Play();

            }

            doorSwingController dsO = hit.collider.GetComponent<doorSwingController>();
            if (dsO != null && dist <= grabDist)
            {
                dsO.swing();
            }

            zombieHead zhO = hit.collider.GetComponent<zombieHead>();
            // Punching uses a fixed reach of 1.5 instead of grabDist, and turns the light off
            // first if it is on.
            if (zhO != null && dist <= 1.5)
            {
                if (lsw)
                {
                    lightswitch();
                }
                zhO.getPunched();
            }
        }
    }

    void lightswitch()
    {
        
        // lsw mirrors whether the light is on; switchitup sets both to the same value.
        lsw = !lsw;
        lite.enabled = lsw;
        audio.clip = switchsfx;
        audio.Play();
    }
}
