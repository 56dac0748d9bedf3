/*
 * Handles UI buttons: it switches between the main and how-to-play panels, quits the application,
 * or loads scenes, with index 1 for the game and index 0 for the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menuController : MonoBehaviour
{
    public GameObject htppanel, mainpanel;
    public bool mainon;
    // Start is called before the first frame update
    void Start()
    {
        // Start forces the main panel only when mainon is set; otherwise both panels keep their
        // scene state.
        if(mainon)
        {
            htppanel.SetActive(false);
            mainpanel.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void showTips()
    {
        htppanel.SetActive(true);
        mainpanel.SetActive(false);
    }

    public void showMain()
    {
        htppanel.SetActive(false);
        mainpanel.SetActive(true);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void StartGame()
    {
        // The cursor is hidden before the game scene loads.
        Cursor.visible = false;
        SceneManager.LoadScene(1);
    }

    public void returntomain()
    {
        SceneManager.LoadScene(0);
    }

}
