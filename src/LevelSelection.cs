/*
 * Runs the main menu scene by switching which UI panels are active, unlocking level buttons from
 * saved progress, and saving the chosen level and control scheme in PlayerPrefs. Picking a level
 * loads GamePlay after a fixed wait. Awake reads the static PlayUI.IsNextLevel flag, which is set
 * during gameplay, to open directly on the level list, and then clears it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
	public static LevelSelection Instance{ get; set;}
	public GameObject MainPanel, SettingPanel, LevelPanel, QuitPanel,TruckSelectPanel,LoadingPanel;
    public GameObject MonsterTruck1, MonsterTruck2, MonsterTruck3, MonsterTruck4;
    public  Button[] b;
    public GameObject Steering,Touch,Tilt,NextButton;
    public GameObject Lock;
    public Text CashText;
    void Awake()
    {
        // PlayUI's pause sets the time scale to 0.001 and the volume to 0, and its home button
        // restores only the time scale, so both are reset here.
        Time.timeScale = 1;
        AudioListener.volume = 1;
        if (PlayUI.IsNextLevel)
        {
            MainPanel.SetActive(false);
            LevelPanel.SetActive(true);
            PlayUI.IsNextLevel = false;
        }

        // On a fresh save MissionCheck reads as 0, so it becomes 1 here; with 1 the loop below
        // still unlocks no button.
        if (PlayerPrefs.GetInt("Level")==1 && PlayerPrefs.GetInt("MissionCheck")==0)
        {
            PlayerPrefs.SetInt("MissionCheck", 1);
		}
		
		// Button 0 is never touched and keeps its editor state. Button i unlocks when i <
		// MissionCheck; for example, MissionCheck 3 unlocks b[1] and b[2] and disables b[3]
		// onward.
		for (int i = 1; i < b.Length; i++) {

			if(i < PlayerPrefs.GetInt("MissionCheck"))
			{
				b[i].transform.Find ("lockimage").gameObject.SetActive(false);
				b[i].interactable=true;
			}
			else
			{
				b[i].interactable=false;
			}
		}
    }
    

    public void OnClicPlay()
    {
        MainPanel.SetActive(false);
        LevelPanel.SetActive(true);
        AdsManager.Instance.nativeadddestroy();
        AdsManager.Instance.ShowBannerAtTop();
    }
    public void OnClickLevelBack()
    {
        LevelPanel.SetActive(false);
        MainPanel.SetActive(true);
        AdsManager.Instance.nativeadd();
        AdsManager.Instance.HideBanner();

    }
    public void OnClickSettings()
    {
        MainPanel.SetActive(false);
        SettingPanel.SetActive(true);
    }
    /// <summary>
    /// The level number is stored under "Level" before loading. The coroutine is started by its
    /// name string, so renaming Loadding needs this string changed too.
    /// </summary>
    public void OnLevelSelect(int l)
    {
        PlayerPrefs.SetInt("Level", l);
        StartCoroutine("Loadding");
        
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, which Awake set to 1, so the loading panel stays for six
    /// seconds before GamePlay loads.
    /// </summary>
    IEnumerator Loadding()
    {
        LevelPanel.SetActive(false);
        LoadingPanel.SetActive(true);
        AdsManager.Instance.HideBanner();
        AdsManager.Instance.nativeadd();
        yield return new WaitForSeconds(6);
        AdsManager.Instance. ShowInterstitial();
        AdsManager.Instance.nativeadddestroy();
        SceneManager.LoadScene("GamePlay");

    }

   
    public void onExit()
    {
        LevelPanel.SetActive(false);
        LoadingPanel.SetActive(false);
        MainPanel.SetActive(false);
        SettingPanel.SetActive(false);
        QuitPanel.SetActive(true);
        AdsManager.Instance.ShowInterstitial();
    }
    public void OnClickYes()
    {
        Application.Quit();
    }

    public void OnClickNo()
    {
        QuitPanel.SetActive(false);
        MainPanel.SetActive(true);
    }

    public void MoreUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
    }

    public void OnOk()
    {
        ControlChange();
        SettingPanel.SetActive(false);
        MainPanel.SetActive(true);
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so whichever of the three is active decides the
    /// saved value (0, 1 or 2, read by PlayUI). If none is found, Control keeps its old value.
    /// </summary>
    void ControlChange()
    {
        if (GameObject.Find("Steering"))
        {
            PlayerPrefs.SetInt("Control", 0);
        }
        else if (GameObject.Find("Touch"))
        {
            PlayerPrefs.SetInt("Control", 1);
        }
        else if (GameObject.Find("Tilt"))
        {
            PlayerPrefs.SetInt("Control", 2);
        }
    }

    /// <summary>
    /// Advances the cycle Steering, Touch, Tilt, then back to Steering by hiding the active option
    /// and showing the next one; it relies on Find seeing only active objects.
    /// </summary>
    public void OnControlSelect()
    {
        if(GameObject.Find("Steering"))
        {
            Steering.SetActive(false);
            Touch.SetActive(true);
        }
        else if (GameObject.Find("Touch"))
        {
            Touch.SetActive(false);
            Tilt.SetActive(true);
        }
        else if (GameObject.Find("Tilt"))
        {
            Tilt.SetActive(false);
            Steering.SetActive(true);
        }
        
    }
}
