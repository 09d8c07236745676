/*
 * Runs one gameplay level using the shared StaticVariables. On start it clears the round counters,
 * then sizes the round from LevelNumber: one bullet per bird to hunt, and 150 seconds per level on
 * MainScript's countdown. It also enables the chosen environment and opens the objective screen.
 * Buttons call its listeners to pause, resume, restart or leave. TargetManager checks the result
 * of each shot; once bullets reach zero, it has MainScript show the win or fail screen and may
 * raise the saved unlocked-level count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    static GameManager _instance;

    MainScript _mainScriptObject;

    /// <summary>
    /// The component on the object named "GP SCRIPTS" is found on first use and cached. A destroyed
    /// Unity object compares equal to null, so after a scene reload the lookup runs again.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("GP SCRIPTS").GetComponent<GameManager>();
            }
            return _instance;
        }
    }

    public Text BulletText;
    public Text TargetText;

    public GameObject[] EnvironmentGameObjects;
    
    // Use this for initialization

    void Start()
    {
        // MainScript must sit on the same GameObject. Reset runs before LevelManager so hits and
        // bullets from an earlier round don't carry over.
        _mainScriptObject = gameObject.GetComponent<MainScript>();
        StaticVariables.Reset();
        LevelManager();
    }

    public void LevelManager()
    {
        // Example: level 3 gives 450 seconds and 3 bullets, so every bullet has to hit.
        _mainScriptObject.TargetTime = StaticVariables.LevelNumber * 150;

        StaticVariables.Bullets = StaticVariables.LevelNumber;
        BulletText.text = "Bullets : " + StaticVariables.Bullets;

        // EnvirCounter must be a valid index here; the selection screen only produces 0 to 3.
        EnvironmentGameObjects[StaticVariables.EnvirCounter].SetActive(true);

        _mainScriptObject.ObjectiveScreen.SetActive(true);
        
        // The objective text is only written for levels 1 to 20, with singular wording for level
        // 1.
        if (StaticVariables.LevelNumber != 0 && StaticVariables.LevelNumber <= 20)
            
        {
            if (StaticVariables.LevelNumber == 1)
            {
                _mainScriptObject.ObjectiveText.text = "Hunt " + StaticVariables.LevelNumber + " Bird." +
                                                       "You have " + StaticVariables.LevelNumber +
                                                       " Bullet so take aim and then press shoot button";
            }
            else
            {
                _mainScriptObject.ObjectiveText.text = "Hunt " + StaticVariables.LevelNumber + " Birds." +
                                                       "You have " + StaticVariables.LevelNumber +
                                                       " Bullets so take aim and then press shoot button";    
            }
            
            
        }
        
        PanoramaMonetization.Instance.ShowInterstitial();
    }

    public void ObjectiveOkClickListener()
    {
        _mainScriptObject.ObjectiveScreen.SetActive(false);
    }
    public void PauseButtonClickListener()
    {
        PanoramaMonetization.Instance.ShowInterstitial();
        
        _mainScriptObject.PauseScreen.SetActive(true);
    }

    public void HomeClickListener(int loadNumber)
    {
        SceneManager.LoadScene(loadNumber);
    }

    public void RestartClickListener()
    {
        // Reloading by name starts a fresh round at the same level, because LevelNumber is static
        // and Start's Reset leaves it unchanged.
        SceneManager.LoadScene("GamePlay");
    }

    public void ResumeClickListener()
    {
        Time.timeScale = 1;
        _mainScriptObject.PauseScreen.SetActive(false);
    }
    
    public void TargetManager(bool killedBirdSucessfully)
    {
        if (killedBirdSucessfully)
        {
            StaticVariables.Target++;
                TargetText.text = "Target : " + StaticVariables.Target;
        }

        // The outcome is decided only after the last bullet. Example: at level 3, three hits win;
        // two hits fall through to the fail branch below.
        if (StaticVariables.Bullets <= 0 && StaticVariables.Target == StaticVariables.LevelNumber)
        {
            _mainScriptObject.WaitForSuccess();
            // Only winning the highest unlocked level unlocks the next; the count is capped at 20.
            if (PlayerPrefs.GetInt(StaticVariables.LevelPref) < 20 &&
                StaticVariables.LevelNumber == PlayerPrefs.GetInt(StaticVariables.LevelPref))
            {
                PlayerPrefs.SetInt(StaticVariables.LevelPref, PlayerPrefs.GetInt(StaticVariables.LevelPref) + 1);
            }
          
        }

        if (StaticVariables.Bullets <= 0 && StaticVariables.Target != StaticVariables.LevelNumber)
        {
            _mainScriptObject.ShowObjFail();
        }
    }
}
