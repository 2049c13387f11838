/*
 * Main menu button handlers. Play loads the scene named Level1, and Quit calls Application.Quit,
 * which has no effect inside the editor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuMngr : MonoBehaviour
{
    public void OnPlayBtn()
    {
        SceneManager.LoadScene("Level1");
    }

    // On Quit Btn
    public void OnQuitBtn()
    {
        Debug.Log("Quitting");
        Application.Quit();
    }
}
