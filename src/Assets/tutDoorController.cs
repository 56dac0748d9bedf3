using UnityEngine;

public class tutDoorController : MonoBehaviour
{

    /// <summary>
    /// Two hits destroy the door, one from each hinge.
    /// </summary>
    int health = 2;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void takeDamage()
    {
        health--;
        if(health <= 0)
        {
            Destroy(this.gameObject);
        }
    }

}
