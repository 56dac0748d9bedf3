using UnityEngine;

public class doorController : MonoBehaviour
{
    public string objName;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Opening removes the door object. objName is the key name shown in the "Requires" label.
    /// </summary>
    public void Open()
    {
        Destroy(this.gameObject);
    }

}
