/*
 * Gives a zombie its senses and attacks. Each frame the head turns toward the player in the
 * horizontal plane and casts a ray up to 25 units to test line of sight. Sight and distance then
 * decide whether the body walks toward the player, stops after losing sight, or grabs. A grab that
 * lasts grabTime holds the player through PlayerMovement.grabbed and deals one damage each time
 * the grab timer reaches hurtTime. Head hits count down actHealth; reaching zero stuns the body,
 * frees the player and may destroy the head by chance.
 */
using UnityEngine;

public class zombieHead : MonoBehaviour
{
    public int health, actHealth;
    public float limit, sense, sense2, grabDist, grabTime, hurtTime, loseTime, deathChance;
    public GameObject bod, torso;
    public GameObject target;
    private float distance;
    private float timex, timeg, timel;
    Vector3 offset;
    RaycastHit hit;
    public bool los, grab, lost;
    zombieBody zb;
    PlayerMovement pm;
    healthController hc;
    public Material mat, mat2;
    AudioSource audio, aud2;
    public AudioClip react, see, headexp;

    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.FindWithTag("Player");
        zb = bod.GetComponent<zombieBody>();
        audio = bod.GetComponent<AudioSource>();
        aud2 = this.gameObject.GetComponent<AudioSource>();
        pm = target.GetComponent<PlayerMovement>();
        hc = target.GetComponent<healthController>();
        mat2 = torso.GetComponent<MeshRenderer>().material;
        timex = 0;
        timeg = 0;
        timel = 0;
        actHealth = health;
        grab = false;
        lost = false;
        mat = GetComponent<MeshRenderer>().material;
    }

    // Update is called once per frame
    void Update()
    {
        //distance varaible stores distance from player
        distance = Vector3.Distance(target.transform.position, transform.position);

        // Using the head's own Y makes LookAt turn only around the vertical axis, so the ray runs
        // level.
        offset = new Vector3(target.transform.position.x, transform.position.y, target.transform.position.z);

        //zombie head looks at player's X, Z coords
        transform.LookAt(offset);

        //raycast radiating forward from head
        Physics.Raycast(gameObject.transform.position, gameObject.transform.forward, out hit, 25f);

        //if line of sight stays on the player...
        if (hit.transform != null && hit.transform.name != null && hit.transform.name == target.name)
        {
            // Sight counts only when the first object the ray hits has the player's name; anything
            // in between blocks it.
            los = true;
        }
        else
        {
            // lost stays set until the chase branch below clears it.
            lost = true;
            los = false;
        }

        timex += Time.deltaTime;


        // The chase needs the player within sense, not freed, in sight, and the body not stunned.
        if (distance < sense && !pm.getStat() && los && !zb.stunned)
        {
            lost = false;
            mat.color = Color.white;
            if (!grab)
            {
                // The body is recentered only while not already grabbing.
                zb.recenter(true);
                timex = 0;
            }
            if(!audio.isPlaying)
            {
                audio.clip = react;
                audio.Play();
            }
        }

        if (lost)
        {
            timel += Time.deltaTime;
            // After loseTime seconds without sight the body stops walking; the timer keeps cycling
            // while lost stays set.
            if(timel >= loseTime)
            {
                timel = 0;
                zb.recenter(false);
            }
        }

        if(pm.getStat())
        {
            // Clearing grab before the grab block keeps a freed player from being held, even
            // though the range check at the end of the frame can set grab again.
            grab = false;
        }

        if (grab)
        {
            timeg += Time.deltaTime;
            mat2.color = Color.blue;
            // For example, with grabTime 1 and hurtTime 2, the player is held from 1 s, takes one
            // damage at 2 s, and the timer restarts at 0.
            if (timeg >= grabTime)
            {
                mat2.color = Color.black;
                pm.grabbed();
                zb.recenter(false);
                // Holding the player clears freed every frame.
                pm.setStat(false);
                Debug.Log("gotcha");

                if (timeg >= hurtTime)
                {
                    hc.hurt(1);
                    timeg = 0;
                    audio.clip = react;
                    audio.Play();
                }
            }

        } else
        {
            mat2.color = Color.white;
        }

        // Grab is decided last, so it takes effect in the next frame's grab block. Leaving range
        // or losing sight resets the grab timer.
        if (distance <= grabDist && los && !zb.stunned)
        {
            if(!grab)
            {
                Debug.Log("grah");
            }
            grab = true;
        } else {
            grab = false;
            if (timeg != 0)
            {
                Debug.Log("whiff");
            }
            timeg = 0;
        }
    }

    public void getShot()
    {
        if (audio.isPlaying && audio.clip == see)
        {
            audio.Stop();
        }
        actHealth--;
        zb.recenter(true);
        zb.headShot();
        lost = false;
        if (actHealth <= 0)
        {
            aud2.Play();
            zb.stun();
            pm.release();
            // Head health refills on each stun.
            actHealth = health;
            stun();
            // Random.Range with ints excludes the upper bound and returns 0 to 98, so a
            // deathChance of 30 matches 30 of the 99 values, about 30%.
            if(Random.Range(0,99) < deathChance)
            {
                audio.clip = headexp;
                audio.Play();
                zb.die();
                Destroy(this.gameObject);
            }
        }
    }

    void correct()
    {
        zb.recenter(los);
    }

    public void stun()
    {
        grab = false;
        mat.color = Color.red;
    }

    public void getBolted()
    {
        pm.release();
        zb.die();
        Destroy(this.gameObject);
        if (audio.isPlaying && audio.clip == see)
        {
            audio.Stop();
        }
    }

    public void getPunched()
    {
        zb.headShot();
    }

    private void OnTriggerEnter(Collider other)
    {
        // The "Bang" sphere collider is enabled by PlayerMovement's dodge. A head it touches,
        // while in sight and with the player not freed, plays its sound and recenters the body.
        if(other.name == "Bang" && !pm.getStat() && los)
        {
            if(!audio.isPlaying)
            {
                audio.Play();
            }
            correct();
        }
    }

}
