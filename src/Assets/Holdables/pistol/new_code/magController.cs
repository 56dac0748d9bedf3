/*
 * Tracks the pistol magazine. R alternates between dropping the loaded mag, whose rounds go back
 * through pi.dropBullets, and inserting a spare held in hand, which takes pi.pullBullets rounds. Q
 * toggles holding the spare, X toggles whether the flash should show, and both recompute
 * slideController.setFlash so the flash stays off while a spare is in hand. Other code takes
 * rounds through Feed and tests for empty through Look.
 */
using UnityEngine;

public class magController : MonoBehaviour
{
	public bool loaded;
	public bool holdingAmmo;
	public GameObject handMag;
	public int magSize;
	public int currMag;
	MeshRenderer mr;
	public MeshRenderer mr2;

	public int ammoPool;

	public GameObject slide;
	public GameObject inven;
	slideController sc;
	playerInventory pi;

	public bool inUse;

	public AudioClip magup;
	public AudioClip magdown;
	public AudioClip ammograb;
	public AudioClip flSFX;

	AudioSource audio;

	bool carryFlash;


	// Start is called before the first frame update
	void Start()
	{
		audio = gameObject.GetComponent<AudioSource>();

		slide = GameObject.Find("Slide");

		inven = GameObject.Find("Player");
		
		mr = gameObject.GetComponent<MeshRenderer>();

		mr2 = handMag.GetComponent<MeshRenderer>();

		sc = slide.GetComponent<slideController>();

		pi = inven.GetComponent<playerInventory>();

		loaded = true;
		currMag = 0;

		holdingAmmo = false;
		mr2.enabled = false;

		inUse = true;

		carryFlash = true;
	}

    /// <summary>
    /// Awake runs before Start and sets the same state, so references and starting flags are ready
    /// before other objects use this one.
    /// </summary>
    void Awake()
    {
		audio = gameObject.GetComponent<AudioSource>();

		slide = GameObject.Find("Slide");

		inven = GameObject.Find("Player");
		
		mr = gameObject.GetComponent<MeshRenderer>();

		mr2 = handMag.GetComponent<MeshRenderer>();

		sc = slide.GetComponent<slideController>();

		pi = inven.GetComponent<playerInventory>();

		loaded = true;
		currMag = 0;

		holdingAmmo = false;
		mr2.enabled = false;

		inUse = true;

		carryFlash = true;
    }

    // Update is called once per frame
    void Update()
	{
		// ammoPool is copied from the inventory every frame.
		ammoPool = pi.currBullets;
		if(inUse == true){
			if (Input.GetKeyDown(KeyCode.R)){
				// A loaded mag always drops first; a new one goes in only on a later press, and
				// only while a spare is held.
				if(loaded == true){
					pi.dropBullets(currMag);
					currMag = 0;
					loaded = false;
					mr.enabled = false;

					audio.clip = magdown;
					audio.Play();
				} else if(loaded == false && holdingAmmo == true){
					currMag = pi.pullBullets();
					holdingAmmo = false;
					mr2.enabled = false;
					loaded = true;
					mr.enabled = true;

					audio.clip = magup;
					audio.Play();

					// After a reload the flash comes back only if carry is on.
					if(carryFlash == true){
						sc.setFlash(true);
					}
				}
			}
			if(Input.GetKeyDown(KeyCode.X)){
				carryFlash = !carryFlash;

				audio.clip = flSFX;
				audio.Play();

				// The flash shows only with carry on and no spare in hand.
				if(carryFlash == true && holdingAmmo == false){
					sc.setFlash(true);
				} else{
					sc.setFlash(false);
				}
			}
			if(Input.GetKeyDown(KeyCode.Q)){
				holdingAmmo = !holdingAmmo;
				mr2.enabled = holdingAmmo;

				audio.clip = ammograb;
				audio.Play();

				
				if(holdingAmmo == true){
					sc.setFlash(false);
				} else if(holdingAmmo == false && carryFlash == true){
					sc.setFlash(true);
				} else {
					sc.setFlash(false);
				}
			}
		}
	}

	void ejectMag(){
		ammoPool += currMag;
		currMag = 0;
		loaded = false;
		mr.enabled = false;
	}

	void loadMag(){
		if(ammoPool >= magSize){
			currMag = magSize;
			ammoPool -= magSize;
		} else{
			currMag = ammoPool;
			ammoPool = 0;
		}
		loaded = true;
		mr.enabled = true;
	}

	/// <summary>
	/// Spends one round only when a mag is in and not empty; false means nothing was fed.
	/// </summary>
	public bool Feed(){
		if(loaded == true && currMag != 0){
			currMag -= 1;
			return true;
		}
		return false;
	}

	public bool Look(){
		// Also true with no mag in, because dropping a mag zeroes currMag.
		if(currMag == 0){
			return true;
		}
		return false;
	}

	public void setInUse(bool set){
		inUse = set;
	}

	public void SetCarry(bool set){
		carryFlash = set;
	}
}
