/*
 * Menu buttons show the loading screen and then load a scene by build index, or open the game's
 * store page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject LoadingScreenGameObject;
	// Use this for initialization
	public void SceneLoad(int levelNumber)
	{
        LoadingScreenGameObject.SetActive(true);
        SceneManager.LoadScene(levelNumber);
    }

	public void OpenURL()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.birdhunting");
	}
}
