/*
 * Mutes or unmutes all audio through AudioListener.pause and keeps the button sprite in step. The
 * choice is saved under SoundOnOrOff, with 0 for on and 1 for off.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sound : MonoBehaviour
{
    public Sprite soundOn;
    public Sprite SoundOf;
    public Button soundButton;
    
    void Start()
    {
        AudioListener.pause = false;
        soundButton.GetComponent<Image>().sprite = soundOn;
    }



    void Awake()
    {
        // A missing key reads as 0, so sound starts on.
        if (PlayerPrefs.GetInt("SoundOnOrOff", 0) == 0)
        {
            AudioListener.pause = false;
            soundButton.GetComponent<Image>().sprite = soundOn;

        }
        else
        {
            AudioListener.pause = true;
            soundButton.GetComponent<Image>().sprite = SoundOf;
        }
    }

    /// <summary>
    /// Button handler that flips the current pause state rather than the saved value, then saves
    /// the new state.
    /// </summary>
    public void SoundOnOffSprite()
    {
        if (AudioListener.pause)
        {
            AudioListener.pause = false;
            PlayerPrefs.SetInt("SoundOnOrOff", 0);
            soundButton.GetComponent<Image>().sprite = soundOn;
        }
        else
        {
            PlayerPrefs.SetInt("SoundOnOrOff", 1);
            AudioListener.pause = true;
            soundButton.GetComponent<Image>().sprite = SoundOf;
        }

    }
}
