/*
 * Loads the Main1 scene whenever BackGame is invoked, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BackButton1 : MonoBehaviour
{

    public void BackGame()
    {
        SceneManager.LoadScene("Main1");
    }
}
