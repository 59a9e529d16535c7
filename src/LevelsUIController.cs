/*
 * Level picker panel that, once a level is chosen, opens login or registration and hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsUIController : MonoBehaviour {

    public GameObject registerUI;
    public GameObject loginUI;
    public GameObject botUI;
    public InputField usernameLoginInput;
    public InputField passwordLoginInput;

    // Use this for initialization
    void Start () {
	
	}
	
    /// <summary>
    /// Stores the level index in myBacktory, then shows login prefilled with the saved username and
    /// password when registered, or registration otherwise; botUI is shown in both cases.
    /// </summary>
    public void OpenLevelUI(int levelIndex)
    {
        myBacktory.gameLevelIndex = levelIndex;
        if (PlayerPrefs.GetInt("registered") == 1)
        {
            loginUI.SetActive(true);
            if (!string.IsNullOrEmpty(PlayerPrefs.GetString("myUsername")))
            {
                usernameLoginInput.text = PlayerPrefs.GetString("myUsername");
                passwordLoginInput.text = PlayerPrefs.GetString("myPass");
            }
        }
        else
        {
            registerUI.SetActive(true);
        }

        botUI.SetActive(true);
        this.gameObject.SetActive(false);
    }
}
