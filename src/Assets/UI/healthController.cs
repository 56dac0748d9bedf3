/*
 * Shows health on the Text each frame and lets C spend one inventory heal when below max. hurt
 * subtracts damage, tells PlayerMovement, and at zero or below frees the cursor and loads scene
 * index 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class healthController : MonoBehaviour
{
	public int maxhealth;
	public int currhealth;
	public int healVal;
	public Text t;
	playerInventory pi;
	PlayerMovement pm;
	void Start()
	{
		currhealth = maxhealth;
		pi = gameObject.GetComponent<playerInventory>();
		pm = gameObject.GetComponent<PlayerMovement>();
	}

	// Update is called once per frame
	void Update()
	{
		t.text = "Health: " + currhealth;
		if(Input.GetKeyDown(KeyCode.C)){
			if(pi.currHeals != 0 && currhealth != maxhealth){
				heal(healVal);
				pi.useHeal();
			}
		}
	}

	public void hurt(int damage){
		currhealth -= damage;
		pm.GetBit();
		if(currhealth <= 0){
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
			SceneManager.LoadScene(2);
		}
	}


	public void heal(int boost){
		currhealth += boost;
		// With maxhealth 100, currhealth 90 and boost 25 the result is 100, not 115.
		if(currhealth > maxhealth){
			currhealth = maxhealth;
		}
	}
}
