using UnityEngine;

/// <summary>
/// Sits on the object named "LoadingObject": shows the loading page and loads the named scene.
/// </summary>
public class loadingManager : MonoBehaviour
{
    public GameObject loadingUI;

    public void LoadNextLevelWithName(string levelName)
    {
        if (loadingUI)
        {
            loadingUI.SetActive(true);
        }
        Application.LoadLevel(levelName);
    }
}
