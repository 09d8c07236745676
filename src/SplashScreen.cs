/*
 * Turns off screen sleep for the rest of the app, then loads the scene at build index 1 after one
 * second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        StartCoroutine(SceneLoad());

    }

    IEnumerator SceneLoad()
    {
        yield return new WaitForSeconds(1.0f);
        SceneManager.LoadScene(1);
    }

}
