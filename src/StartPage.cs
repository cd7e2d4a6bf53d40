/*
 * Title screen controller. On Start it finds the audio, Google Play Games and analytics objects
 * and locks the endless-mode button until the story is finished. It also places the setup button
 * according to the remove-ads flag. Its button handlers log the chosen mode, load the matching
 * scene and switch the music.
 */
using UnityEngine;
using UnityEngine.UI;


public class StartPage : MonoBehaviour
{
    private BGMControl BGM;
    private SEControl SE;
    public Button Endless_Btn;
    public GPGManager GPG_Manager;
    public UnityAnalytics Unity_Analytics;
    public RectTransform SetupBtn;

    public void Start()
    {
        BGM = FindObjectOfType<BGMControl>();
        SE = FindObjectOfType<SEControl>();
        GPG_Manager = FindObjectOfType<GPGManager>();
        Unity_Analytics = FindObjectOfType<UnityAnalytics>();

        //鎖定無盡模式按鈕
        if(PlayerPrefs.GetInt("StoryOver") == 0)
        {
            Endless_Btn.interactable = false;
        }

        // Only a Remove_Ads value of exactly 1 moves the button up to y -80; every other value
        // leaves it 110 units lower at -190.
        if(PlayerPrefs.GetInt("Remove_Ads") == 1)
        {
            SetupBtn.anchoredPosition = new Vector2(-60.0f, -80.0f);
        }
        else
        {
            SetupBtn.anchoredPosition = new Vector2(-60.0f, -190.0f);
        }

    }

    public void SinginGPG()
    {
        GPG_Manager.Singin();
    }

    public void ShowRank()
    {
        GPG_Manager.ShowLeaderBoard();
    }


    public void ChangeToStory() //Go To Story Mode
    {
        Unity_Analytics.PlayStoryMode();
        Application.LoadLevel("StartStory");
        BGM.SetBGM("Start");
        SE.PlayAudio("Button"); //Button Audio
    }
    public void ChangeToEndless() //Go To Endless Mode
    {
        Unity_Analytics.PlayEndlessMode();
        Application.LoadLevel("Play_Endless");
        BGM.ChangeGamePlayBGM();
        SE.PlayAudio("Button"); //Button Audio
    }

}
