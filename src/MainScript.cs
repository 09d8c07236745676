/*
 * Controls the level's timer and end screens. Every frame, the touch controls and player
 * controller are turned off while any overlay screen is open. TargetTime counts down only while no
 * overlay is open and is shown as mm:ss. When time runs out, or GameManager reports that the last
 * bullet has been used, PlayerDisable waits half a second. It then shows the success or fail
 * screen, plays an interstitial and freezes time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainScript : MonoBehaviour
{

    FPSInputControllerMobile _player;

    public bool IsGameEnd;
    

    public GameObject PauseScreen;
    public GameObject ObjFail;
    public GameObject ObjSuccess;
    public GameObject Controls;
    public GameObject ObjectiveScreen;

    
    public float TargetTime;

    public Text TimeText;
    public Text ObjectiveText;
   

    void Start()
    {
        Time.timeScale = 1;
        _player = GameObject.Find("Player").GetComponent<FPSInputControllerMobile>();

    }

    void Update()
    {
        if (PauseScreen.activeInHierarchy ||
            ObjFail.activeInHierarchy ||
            ObjSuccess.activeInHierarchy || ObjectiveScreen.activeInHierarchy)
        {
            Controls.SetActive(false);
            _player.enabled = false;
        }
        else
      if (!PauseScreen.activeInHierarchy ||
            !ObjFail.activeInHierarchy ||
            !ObjSuccess.activeInHierarchy || 
            ObjectiveScreen.activeInHierarchy)
        {
            Controls.SetActive(true);
            _player.enabled = true;
        }
        

        if (!PauseScreen.activeInHierarchy &&
            !ObjFail.activeInHierarchy &&
            !ObjSuccess.activeInHierarchy && 
            !ObjectiveScreen.activeInHierarchy)
        {
            // Time doesn't count down while the objective, pause or end screens are open.
            TargetTime -= Time.deltaTime;
        }

        // The countdown is clamped at zero so the clock never shows a negative time.
        TimeText.text = ToClockText(System.Math.Max(TargetTime, 0));
        // IsGameEnd makes the timeout trigger the fail screen only once.
        if (TargetTime <=0 && !IsGameEnd)
        {
            IsGameEnd = true;
            Invoke("ShowObjFail",.5f);
        }

    }

   

    public void ShowObjFail()
    {
        StartCoroutine(PlayerDisable(false));

    }

    public void WaitForSuccess()
    {
        StartCoroutine(PlayerDisable(true));

    }

    IEnumerator PlayerDisable(bool success)
    {
        yield return new WaitForSeconds(.5f);
        Controls.SetActive(false);
        _player.gameObject.GetComponentInChildren<GunMecanim>().enabled = false;
        if (success)
        {
            ObjSuccess.SetActive(true);
        }
        else
        {
            ObjFail.SetActive(true);

        }
        PanoramaMonetization.Instance.ShowInterstitial();
        // Freezing time also stops the countdown. Start sets timeScale back to 1 when the scene is
        // loaded again.
        Time.timeScale = 0;
    }

    string ToClockText(float seconds)
    {
        // Example: 125.7 seconds gives 2 minutes and 5.7 seconds, shown as "02:05".
        var secondsMod = seconds%60;
        var minutes = (int)seconds/60;
        
        return ToDualDigit(minutes) + ":" + ToDualDigit((int)secondsMod) ;
    }


    string ToMinutesSeconds(float seconds)
    {
        var secondsMod = seconds % 60;
        var minutes = (int)seconds / 60;

        // Example: 120 seconds gives "02Minutes", and 125 seconds gives "02Min, 05Sec".
        if (!ToDualDigit((int)secondsMod).Equals("00"))
        {
            return ToDualDigit(minutes) + "Min, " + ToDualDigit((int)secondsMod) + "Sec";
        }
        return ToDualDigit(minutes) + "Minutes";
    }

    string ToDualDigit(int value)
    {
        // Only values below 10 get a leading zero, so 100 or more minutes print three digits.
        if (value < 10)
        {
            return "0" + value;
        }
        return "" + value;
    }
}
