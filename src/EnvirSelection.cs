/*
 * Lets the player cycle through four environment choices, showing each one's sprite and publishing
 * the chosen index in StaticVariables.EnvirCounter, which GameManager later uses to enable the
 * matching environment object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EnvirSelection : MonoBehaviour
{

    int _counter;
    public Sprite[] ImageSprites;
    public Image SpriteChangeImage;

    public GameObject LoadingScreen;

    void Start()
    {
        StaticVariables.EnvirCounter = _counter;
        PanoramaMonetization.Instance.ShowInterstitial();
    }

    public void RightClick()
    {
        // Cycles 0→1→2→3→0, so ImageSprites needs at least four entries.
        if (_counter < 3)
        {
            _counter++;

            StaticVariables.EnvirCounter = _counter;

            SpriteChangeImage.overrideSprite = ImageSprites[_counter];
        }
        else
        {
            _counter = 0;
            StaticVariables.EnvirCounter = _counter;
            SpriteChangeImage.overrideSprite = ImageSprites[_counter];
        }
    }

    public void SceneLoad(int levelnumber)
    {
        SceneManager.LoadScene(levelnumber);
        LoadingScreen.SetActive(true);

    }
}
