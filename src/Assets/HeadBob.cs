/*
 * Bobs the attached transform up and down in a sine wave while the PlayerMovement reports movement
 * above bobCutOff, and plays a step sound once per wave cycle. Each frame Update reads
 * pm.RetMove(); while moving it advances a phase timer and offsets local Y from the height
 * captured in Start, otherwise it resets the phase and eases Y back to that height.
 */
using UnityEngine;

public class HeadBob : MonoBehaviour
{

    public float walkingBobbingSpeed = 14f;
    public float bobbingAmount = 0.05f;
    public float bobCutOff = 0.05f;
    private float lastTemp;
    public PlayerMovement pm;
    public AudioClip step;
    public AudioSource source;

    private float defaultPosY = 0f;
    private float timer = 0f;

    // Use this for initialization
    void Start()
    {
        // Baseline for every bob offset; the sine is added to this rather than to the current Y,
        // so repeated frames cannot drift.
        defaultPosY = transform.localPosition.y;
    }

    // Update is called once per frame
    void Update()
    {
        // Handles Head Bob based on how far the player is moving
        if (Mathf.Abs(pm.RetMove()) > bobCutOff)
        {
            if(!pm.aim)
            {
                // timer is the sine phase in radians; at 14 per second one full cycle (2π) takes
                // about 0.45 s.
                timer += Time.deltaTime * (walkingBobbingSpeed);
            } else
            {
                // Aiming slows the bob to 60% of the walking rate.
                timer += Time.deltaTime * (walkingBobbingSpeed * 0.6f);
            }
            float temp = Mathf.Sin(timer);
            transform.localPosition = new Vector3(transform.localPosition.x, defaultPosY + temp * bobbingAmount,
            transform.localPosition.z);

            //audio
            if(temp < 0 && lastTemp > 0 && !source.isPlaying)
            {
    
                // Reached only on the frame the sine crosses from positive to negative, which is
                // once per cycle, and only when the previous step sound has finished.
                source.clip = step;
                source.pitch = Random.Range(0.2f, 0.25f);
                source.Play();
            }
            lastTemp = temp;

        }
        else
        {
            // Resets when play stops moving
            timer = 0f;
            lastTemp = 0.1f;
            // The lerp factor deltaTime*14 is about 0.23 at 60 fps, so roughly a quarter of the
            // remaining gap closes each frame.
            transform.localPosition = new Vector3(transform.localPosition.x,
            Mathf.Lerp(transform.localPosition.y, defaultPosY,
                Time.deltaTime * (walkingBobbingSpeed)),
            transform.localPosition.z);
        }
    }
}
