using UnityEngine;

public class gunController : MonoBehaviour
{
	casingEject ce;
	public GameObject eject;
	public int curMag;
	public int ammo;
	public int magSize;


	// Start is called before the first frame update
	void Start()
	{
		ce = eject.GetComponent<casingEject>();
		curMag = magSize;
	}

	// Update is called once per frame
	void Update()
	{
		
	}

	public void fire(){
		ce.doEject();
		Physics.Raycast(transform.position, transform.forward);
		curMag--;
	}

	public void reload(){
		// Tops the magazine up from reserve; e.g. 3 in reserve with 5 missing puts all 3 in and
		// leaves 0.
		if(ammo >= magSize - curMag){
			int reloadSize = magSize - curMag;
			curMag = magSize;
			ammo -= reloadSize;
		} else{
			curMag += ammo;
			ammo = 0;
		}
	}
}
