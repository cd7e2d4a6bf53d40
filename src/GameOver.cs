/*
 * Shows the game-over panel and drives what follows it. ShowGameOver fills the score texts and
 * picks the button layout, ShowAds and Revival resume the current run, and PlayAgain starts a new
 * one. IsFirst and IsAds carry state between these calls, so the ad button is offered at most once
 * per run until PlayAgain clears IsFirst. ShowGameOver must run before PlayAgain, because it looks
 * up the analytics and music objects that PlayAgain uses.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameOver : MonoBehaviour {

	/// <summary>
	/// GPG管理
	/// </summary>
	public GPGManager GPG_Manager;
	/// <summary>
	/// Box控制
	/// </summary>
	public BoxControl Box_Control;
	/// <summary>
	/// 開始計時
	/// </summary>
	public StartTimer Start_Timer;
	/// <summary>
	/// 計時器顯示
	/// </summary>
	public TimerDisplay Timer_Display;
	/// <summary>
	/// HP控制
	/// </summary>
	public HPControl HP_Control;
	/// <summary>
	/// 玩家控制
	/// </summary>
	public PlayerControl Player_Control;
	/// <summary>
	/// Ads控制
	/// </summary>
	private AdsControl Ads_Control;
	/// <summary>
	/// 是否是第一次
	/// </summary>
	public bool IsFirst;
	/// <summary>
	/// 分數文字
	/// </summary>
	public Text Score_txt;
	/// <summary>
	/// 最佳文字
	/// </summary>
	public Text Best_txt;
	/// <summary>
	/// 總計時文字
	/// </summary>
	public Text TotalTimer_Txt;
	/// <summary>
	/// 廣告按鈕
	/// </summary>
	public GameObject Ads_Btn;
	/// <summary>
	/// 再玩按鈕
	/// </summary>
	public GameObject Again_Btn;
	/// <summary>
	/// 背景音樂
	/// </summary>
	private BGMControl BGM_Control;

	private UnityAnalytics Unity_Analytics;

	public bool IsAds;
	/// <summary>
	/// 當開始時
	/// </summary>
	public void Start()
	{
	}

	/// <summary>
	/// 顯示遊戲結束
	/// </summary>
	public void ShowGameOver()
	{
		Score_txt.text = Box_Control.Level_txt.Txt.text;
		Best_txt.text = PlayerPrefs.GetInt("BestLevel").ToString();
		// The four lookups run together on the first call only, keyed on Ads_Control, and they
		// replace any GPG_Manager set in the inspector.
		if (Ads_Control == null)
		{
			GPG_Manager = FindObjectOfType<GPGManager>();
			Unity_Analytics = FindObjectOfType<UnityAnalytics>();
			Ads_Control = FindObjectOfType<AdsControl>();
			BGM_Control = FindObjectOfType<BGMControl>();
		}
		// With no rewarded ad available, the panel goes straight to a single centered Again
		// button.
		if (!Ads_Control.GetRewardAds())
		{
			IsFirst = true;
		}
		//當廣告沒有被領取
		if (IsFirst)
		{
			if (IsAds)
			{
				// Reached when ShowAds revived this run: the earlier game over set IsFirst, so
				// this one lands here and shows the rewarded ad.
				Ads_Control.ShowRewardedAd(null);
			}
			Ads_Btn.gameObject.SetActive(false);
			if (Box_Control.IsStory)
			{
				Again_Btn.transform.position = new Vector3(0, -0.2f, -1);
			}
			else
			{
				Again_Btn.transform.position = new Vector3(0, -0.8f, -1);
			}
		}
		else
		{
			// Offering the ad button marks it as used for this run, so the next game over takes
			// the branch above.
			IsFirst = true;
			Ads_Btn.gameObject.SetActive(true);
			if (Box_Control.IsStory)
			{
				Again_Btn.transform.position = new Vector3(-0.6f, -0.2f, -1);
			}
			else
			{
				Again_Btn.transform.position = new Vector3(-0.6f, -0.8f, -1);
			}
		}
		if (!Box_Control.IsStory)
		{
			GPG_Manager.AddScoreToLeaderboard(Box_Control.Level);
			// The "#" format rounds to a whole number and gives an empty string for zero.
			TotalTimer_Txt.text = Timer_Display.TotalTimer.ToString("#");	
		}
		gameObject.SetActive(true);
	}

	public void ShowAds()
	{
		IsAds = true;
		Revival();
	}

	/// <summary>
	/// Unlike PlayAgain, this keeps the level, box list and total timer, so play resumes where it
	/// stopped.
	/// </summary>
	public void Revival()
	{
		Player_Control.Revival();
		HP_Control.ResetHP();
		Box_Control.Target.SetBox(0);
		Box_Control.IsOver = false;
		Start_Timer.StartPlayTimer();
		Timer_Display.ResetTimer();
		gameObject.SetActive(false);
	}
	/// <summary>
	/// 再玩一次
	/// </summary>
	public void PlayAgain()
	{
		string gameMode = Box_Control.IsStory ? "Story" : "Endless";
		Unity_Analytics.OnGameOver(Box_Control.Level, IsAds, gameMode);
		HP_Control.ResetHP();
		Box_Control.ResetBoxList(0);
		Box_Control.Target.SetBox(0);
		Box_Control.IsOver = false;
		Start_Timer.StartPlayTimer();
		Player_Control.ResetPos();
		Timer_Display.ResetTimer();
		Timer_Display.ResetTotalTimer();
		if (Box_Control.IsStory)
		{
			Player_Control.ResetSkin();
		}
		else
		{
			Player_Control.Reset();
		}
		IsFirst = false;
		gameObject.SetActive(false);
		IsAds = false;
		BGM_Control.ChangeGamePlayBGM();
	}
}
