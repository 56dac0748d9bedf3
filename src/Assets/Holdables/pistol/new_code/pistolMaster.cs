/*
 * Shows or hides every pistol part at once when it is equipped or put away, and passes the state
 * on to the slide and magazine controllers.
 */
using UnityEngine;

public class pistolMaster : MonoBehaviour
{

	public slideController sc;
	public magController mc;
	public MeshRenderer slide;
	public MeshRenderer mag;
	public MeshRenderer barrel;
	public MeshRenderer addMag;
	public MeshRenderer flash;
	public MeshRenderer recv;
	public LineRenderer lr;
	public Light light;

	// Start is called before the first frame update
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		
	}

	/// <summary>
	/// dodge runs before the in-use flags change. The mag mesh shows only when equipping with a mag
	/// loaded, and any spare in hand is dropped on every switch.
	/// </summary>
	public void switchitup(bool set){
		sc.dodge();

		sc.setInUse(set);
		mc.setInUse(set);
		mc.SetCarry(set);

		slide.enabled = set;

		if(set == true && mc.loaded == true){
			mag.enabled = true;
		} else{
			mag.enabled = false;
		}

		
		barrel.enabled = set;
		mc.holdingAmmo = false;
		mc.mr2.enabled = false;

		addMag.enabled = false;

		flash.enabled = set;
		light.enabled = set;
		recv.enabled = set;
		lr.enabled = set;
	}
}
