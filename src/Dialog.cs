using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Types each story line one character every 0.125 s. A click first completes the line being typed,
/// and a second click moves to the next entry.
/// </summary>
public class Dialog : DialogClass {

	/// <summary>
	/// Player目標
	/// </summary>
	public PlayerControl Player;
	/// <summary>
	/// Box控制
	/// </summary>
	public BoxControl Box_Control;
	/// <summary>
	/// 魔術師
	/// </summary>
	public Magician m_Magician;
	/// <summary>
	/// 目標
	/// </summary>
	private GameObject Target;
	/// <summary>
	/// 下一行
	/// </summary>
	public GameObject NextPoint;
	/// <summary>
	/// 文字屬性
	/// </summary>
	public TextMesh Txt;
	/// <summary>
	/// 目標字串
	/// </summary>
	public string Target_Str;
	/// <summary>
	/// 目前字串
	/// </summary>
	public string Currnet_Str;
	/// <summary>
	/// 索引
	/// </summary>
	private int Index;
	/// <summary>
	/// 字的索引
	/// </summary>
	private int Str_Index;
	/// <summary>
	/// 計時器
	/// </summary>
	private float timer;
	/// <summary>
	/// 逐字速度
	/// </summary>
	private float speed = 0.125f;
	/// <summary>
	/// 劇情開始
	/// </summary>
	/// <param name="_Data">劇情集合</param>
	public override void StoryStart(List<StoryData> _Data)
	{
		//劇情清單跟劇情輸入同一份
		StoryList = _Data;
		//跳到第一個劇情來
		StoryJumpTo(0);
		//並啟動自己
		gameObject.SetActive(true);
	}
	/// <summary>
	/// 更新
	/// </summary>
	public void Update()
	{
		//加時間
		timer += Time.deltaTime;
		//假如時間大於速度
		if (timer >= speed)
		{
			//假如字串索引 小於目標字串長度
			if (Str_Index < Target_Str.Length)
			{
				//目前字串 加上 目前目標的第N格
				Currnet_Str += Target_Str[Str_Index];
				//並顯示
				Txt.text = Currnet_Str;
				//索引+1
				Str_Index++;
				//計時器重置
				timer = 0;
			}
			else
			{
				//下一個開啟
				NextPoint.SetActive(true);
			}
		}
		//點擊繼續
		if (Input.GetMouseButtonDown(0))
		{
			//強制結束本句
			Skip();
		}
	}
	/// <summary>
	/// 跳或按下一句
	/// </summary>
	public override void Skip()
	{
		//假如索引最大 就結束
		if (Index >= StoryList.Count - 1 && Str_Index >= Target_Str.Length)
		{
			// The last entry closes the story only once its text is complete; a click while it is
			// still being typed completes it first.
			print("劇情已結束");
			Player.SetSkin(Box_Control.PlayerLevel);
			m_Magician.FadeOut();
			gameObject.SetActive(false);
			return;
		}
		//強制結束本句
		if (Str_Index < Target_Str.Length)
		{
			Txt.text = Target_Str;
			// Moving the index to the full length stops Update from appending more characters.
			Str_Index = Target_Str.Length;
			//下一個開啟
			NextPoint.SetActive(true);
		}
		else
		{
			//不然索引 + 1
			Index += 1;
			StoryJumpTo(Index);
		}
	}
	/// <summary>
	/// 跳轉到下一句
	/// </summary>
	/// <param name="_Index">索引</param>
	public void StoryJumpTo(int _Index)
	{
		//設置下一個關閉
		NextPoint.SetActive(false);
		//設置索引
		Index = _Index;
		// Typing restarts from the first character of the new entry.
		Str_Index = 0;
		//取得下一個劇情資料
		GetNextStory();
	}
	/// <summary>
	/// 取得下一個劇情資料
	/// </summary>
	private void GetNextStory()
	{
		//假如是Player
		if (StoryList[Index].Characther == "Player")
		{
			//目標設置 為 Player
			Target = Player.gameObject;
		}
		else
		{
			//不然目標設置 為 Magician
			Target = m_Magician.gameObject;
		}
		//設置位置
		transform.position = Target.transform.position + new Vector3(0, 1.25f, -1);
		//目前字串 歸零
		Currnet_Str = string.Empty;
		//字串轉換
		string Wrapped_Str = string.Empty;
		// Row_Str holds only the current row, so its UTF-8 size decides the wrap. A newline follows
		// the character that brings it to 24 bytes or more: every 24 ASCII characters, or every 8
		// three-byte characters.
		string Row_Str = string.Empty;
		Target_Str = StoryList[Index].Info;
		for (int i = 0; i < Target_Str.Length; i++)
		{
			Wrapped_Str += Target_Str[i];
			Row_Str += Target_Str[i];
			byte[] Row_Bytes = System.Text.Encoding.UTF8.GetBytes(Row_Str);
			if (Row_Bytes.Length >= 24)
			{
				Wrapped_Str += "\n";
				Row_Str = string.Empty;
			}
		}
		// From here on, typing and Skip use the wrapped text, including the inserted newlines.
		Target_Str = Wrapped_Str;
	}
} 
