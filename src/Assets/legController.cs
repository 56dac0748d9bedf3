/*
 * Tracks damage to one zombie leg. Each hit counts down health and slows and recenters the body
 * through zombieBody. When health runs out or a bolt hits, the parent capsule is lowered to crawl
 * height, the body's speed becomes crawlSpeed and the leg object is destroyed.
 */
using UnityEngine;

public class legController : MonoBehaviour
{
    public int health;
    public float crawlSpeed;
    CapsuleCollider cc;
    zombieBody zbod;

    // Start is called before the first frame update
    void Start()
    {
        cc = gameObject.GetComponentInParent<CapsuleCollider>();
        zbod = gameObject.GetComponentInParent<zombieBody>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void getShot()
    {
        health--;
        zbod.recenter(true);
        zbod.getShot();
        if (health <= 0)
        {
            die();
        }
        Debug.Log("my knees!");
    }

    void die()
    {
        // Shortens the parent capsule so the body moves at crawl height.
        cc.height = 0.9f;
        cc.center = new Vector3(0, 0.1f, 0);
        zbod.speed = crawlSpeed;
        Destroy(this.gameObject);
    }

    public void getBolted()
    {
        zbod.recenter(true);
        zbod.speed = crawlSpeed;
        die();
    }

}
