/*
 * Prepares the level-select screen. Each button is named after its 1-based position, and the saved
 * unlocked-level count is set to 1 if it doesn't exist yet. That many buttons are then unlocked
 * from the front. Clicking a level only stores it in StaticVariables.LevelNumber; a separate call
 * loads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{

    public Button[] LevelButtons;
    public Text LeveLNumberText;

    public GameObject LoadingScreen;
    // Use this for initialization
    void Start ()
    {
        for (int i = 0; i < LevelButtons.Length; i++)
        {
            LevelButtons[i].name = (i + 1).ToString();
        }
        if (!PlayerPrefs.HasKey(StaticVariables.LevelPref))
        {
            PlayerPrefs.SetInt(StaticVariables.LevelPref, 1);
        }

        LeveLNumberText.text = "Selected Level : "+StaticVariables.LevelNumber;

        EnableLevel(PlayerPrefs.GetInt(StaticVariables.LevelPref));
    }

    void EnableLevel(int num)
    {
        for (int i = 0; i < num; i++)
        {
            // Unlocking hides each button's child 1 (its lock overlay) and makes the button
            // clickable. If num were larger than LevelButtons.Length, this would index past the
            // array; GameManager caps the saved count at 20.
            LevelButtons[i].gameObject.transform.GetChild(1).gameObject.SetActive(false);
            LevelButtons[i].interactable = true;
        }
    }

    public void LevelLoad(int levelNumber)
    {
        SceneManager.LoadScene(levelNumber);
        LoadingScreen.SetActive(true);

    }

    public void LevelButtonClickListner(int number)
    {
        StaticVariables.LevelNumber=number;
        LeveLNumberText.text = "Selected Level : " + StaticVariables.LevelNumber;
    }
}
