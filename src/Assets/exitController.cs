using UnityEngine;
using UnityEngine.SceneManagement;

public class exitController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Player entry frees and shows the cursor, then loads scene index 3.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (other.name.Equals("Player"))
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            SceneManager.LoadScene(3);
        }
    }
}
