/*
 * Handles menu buttons: Play1 loads the School scene, ExitButton quits the application, and the
 * main and controls panels are swapped by toggling which is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MainGameMenu : MonoBehaviour
{
    public GameObject mainMenu;
    public GameObject controlsMenu;

    public void ExitButton()
    {
        Application.Quit();
        Debug.Log("Game Closed!");
    }

    public void ShowControlsMenu()
    {
        mainMenu.SetActive(false);
        controlsMenu.SetActive(true);
    }
    public void Play1()
    {
        SceneManager.LoadScene("School");
    }

    public void BackToMainMenu()
    {
        controlsMenu.SetActive(false);
        mainMenu.SetActive(true);
    }
}
