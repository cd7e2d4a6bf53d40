using UnityEngine;

/// <summary>
/// Hides the player and cross-fades from skin Level - 1 to skin Level, so Level must be between 1
/// and Skin_Arr.Length - 1. Phase one brightens A from 0.5 to 1 over one second at Speed 1. Then B
/// is swapped in and dims from 1 to 0.5. At the end the player is restored and OnEvolutionOver
/// runs.
/// </summary>
public class EvolutionControl : MonoBehaviour {

	/// <summary>
	/// 玩家
	/// </summary>
	public PlayerControl Player;
	/// <summary>
	/// 皮膚陣列
	/// </summary>
	public Sprite[] Skin_Arr;
	/// <summary>
	/// 圖片A
	/// </summary>
	public SpriteRenderer A;
	/// <summary>
	/// 圖片B
	/// </summary>
	public SpriteRenderer B;
	/// <summary>
	/// 目標
	/// </summary>
	private SpriteRenderer Target;
	/// <summary>
	/// 值
	/// </summary>
	private float Value;
	/// <summary>
	/// 開始值
	/// </summary>
	private float StartValue;
	/// <summary>
	/// 結束值
	/// </summary>
	private float EndValue;
	/// <summary>
	/// 計時器
	/// </summary>
	private float Timer;
	/// <summary>
	/// 速度
	/// </summary>
	private float Speed = 1.0f;
	/// <summary>
	/// 索引
	/// </summary>
	private int Index;
	/// <summary>
	/// 特效
	/// </summary>
	public ParticleSystem Effect;
	/// <summary>
	/// 加載時
	/// </summary>
	private void Start () {
	}
	/// <summary>
	/// 設置進化
	/// </summary>
	/// <param name="Level">等級</param>
	public void SetEvloution(int Level)
	{
		//列印等級
		print("Level:" + Level);
		//啟動自己
		gameObject.SetActive(true);
		//關閉玩家
		Player.gameObject.SetActive(false);
		//位置
		transform.position = Player.transform.position;
		//縮放
		transform.localScale = Player.transform.localScale;
		//A的圖片
		A.sprite = Skin_Arr[Level - 1];
		//B的圖片
		B.sprite = Skin_Arr[Level];
		//A顏色 為 全顯示
		A.color = new Color(1, 1, 1, 1);
		//B顏色為 全不顯示
		B.color = new Color(1, 1, 1, 0);
		//目標 為 A
		Target = A;
		//值 為 0.5
		Value = 0.5f;
		//開始值 為 0.5
		StartValue = 0.5f;
		//結束值 為 1
		EndValue = 1.0f;
		//啟動自己
		enabled = true;
		//計時器 為 0
		Timer = 0.0f;
		//索引 為 0
		Index = 0;
	}
	/// <summary>
	/// 更新時
	/// </summary>
	private void Update ()
	{
		//計時
		Timer += Time.deltaTime * Speed;
		//值 取得
		Value = Mathf.Lerp(StartValue, EndValue, Timer);
		//目標的材質亮度
		Target.material.SetFloat("_Brightness",Value);
		//假如計時器大於1
		if (Timer >= 1.0f)
		{
			//假如索引為0
			if (Index == 0)
			{
				//索引 + 1
				Index += 1;
				//計時器歸0
				Timer = 0;
				//目標為B
				Target = B;
				//開始值為1
				StartValue = 1.0f;
				//結束值為0.5
				EndValue = 0.5f;
				//A顏色全透明
				A.color = new Color(1, 1, 1, 0);
				//B顏色全顯示
				B.color = new Color(1, 1, 1, 1);
			}
			else
			{
				//關閉自己
				enabled = false;
				//玩家啟動
				Player.gameObject.SetActive(true);
				//結束時
				Player.OnEvolutionOver();
				//關閉自己
				gameObject.SetActive(false);
				//播放特效
				Effect.Play();
			}
		}
	}
}
