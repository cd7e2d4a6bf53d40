using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LogoControl : MonoBehaviour {

	/// <summary>
	/// Singleton物件
	/// </summary>
	private SingletonObject Singleton_Object;

    /// <summary>
    /// 遮罩圖
    /// </summary> 
    public Image MaskImage;

	/// <summary>
	/// 背景音樂
	/// </summary>
	public BGMControl BGM;
	/// <summary>
	/// 音源
	/// </summary>
	public SEControl Audio;

	//時間
	private float MaskTimer;

	private float Timer;

	private bool IsFadeOut;

	private float IdleTime = 3.5f;

	/// <summary>
	/// 紙Start時
	/// </summary>
	private void Start ()
    {
		Singleton_Object = FindObjectOfType<SingletonObject>();
		IsFadeOut = false;
	}

	/// <summary>
	/// 每單位影格
	/// </summary>
	private void Update()
    {
        // Fades in from black over 1 s and waits 3.5 s, then fades to black. Timer is not reset,
        // so after the fade-out only MaskTimer and loading gate the change.
        MaskTimer += Time.deltaTime;
        //假如不淡出
		if (IsFadeOut == false)
        {
            //顏色為 黑到空洞
            MaskImage.color = Color.Lerp(Color.black, Color.clear, MaskTimer);
		}
        else
        {
            //顏色為 空洞到黑
            MaskImage.color = Color.Lerp(Color.clear, Color.black, MaskTimer);
		}
        //假如時間大於1
        if (MaskTimer >= 1.0f)
        {
            //時間計時
            Timer += Time.deltaTime;
            //假如時間大於休息
            if(Timer >= IdleTime)
            {
                //假如不淡出
                if (IsFadeOut == false)
                {
                    //淡出 皇
                    IsFadeOut = true;
                    //遮蔽時間歸零
                    MaskTimer = 0;
                }
                else
                { 
                   //假如佔位物 取得 載入結束
                  if(Singleton_Object.IsLoadOver())
                  {
				    // Checked every frame once the fade-out is done, so the scene change waits for
				    // SingletonObject to finish loading.
				    ChangeToMain();
					BGM.SetBGM("Start");
					//關閉自己
					enabled = false;
					}
				}
			}
        }
	}
    public void ChangeToMain()
    {
        Application.LoadLevel("Main");
    }
}
