/*
 * Provides the gameplay UI. At start it maps the saved Control value onto the RCC steering
 * settings, and its buttons pause, resume, retry, go home or go on to the next level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayUI : MonoBehaviour
{
    public GameObject LevelCompletePanel, LevelPausePanel, LevelFailedPanel;
    public GameObject MainCanvas;
    /// <summary>
    /// Static, so it keeps its value when MainMenu loads; LevelSelection.Awake reads it and then
    /// resets it.
    /// </summary>
    public static bool IsNextLevel = false;
    void Start()
    {
        ChangeCont();
    }

    /// <summary>
    /// 0 means steering wheel, 1 means neither wheel nor accelerometer, and 2 means accelerometer;
    /// any other value leaves the RCC settings unchanged.
    /// </summary>
    void ChangeCont()
    {
        if (PlayerPrefs.GetInt("Control")==0)
        {
            RCC_Settings.Instance.useSteeringWheelForSteering = true;
            RCC_Settings.Instance.useAccelerometerForSteering = false;
        }
        else if(PlayerPrefs.GetInt("Control")==1)
        {
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            RCC_Settings.Instance.useAccelerometerForSteering = false;
        }
        else if (PlayerPrefs.GetInt("Control") == 2)
        {
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            RCC_Settings.Instance.useAccelerometerForSteering = true;
        }
    }

    public void OnClickNext()
    {
        IsNextLevel = true;
        SceneManager.LoadScene("MainMenu");
        AdsManager.Instance.nativeadddestroy();
		AdsManager.Instance.ShowBannerAtTop();
    }

    public void OnRetryButton()
    {
        Time.timeScale = 1;
		AdsManager.Instance.ShowBannerAtTop();
        SceneManager.LoadScene("GamePlay");
    }
    public void OnPauseButton()
    {
        // Pause slows time, hides the PlayUI child of MainCanvas and mutes audio; OnResumeButton
        // reverses all three.
        Time.timeScale = 0.001f;  
        LevelPausePanel.SetActive(true);
        MainCanvas.transform.Find("PlayUI").gameObject.SetActive(false);
        AudioListener.volume = 0;

    }
    public void OnResumeButton()
    {
        LevelPausePanel.SetActive(false);
        MainCanvas.transform.Find("PlayUI").gameObject.SetActive(true);
        Time.timeScale = 1;
		AdsManager.Instance.ShowBannerAtTop();
        AudioListener.volume = 1;
    }
    /// <summary>
    /// Only the time scale is restored here, not the volume, and the route goes through the Loading
    /// scene, which then loads MainMenu.
    /// </summary>
    public void OnHomeButton()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Loading");
    }

   

}
