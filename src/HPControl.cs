using UnityEngine;

public class HPControl : MonoBehaviour {

	/// <summary>
	/// Player控制
	/// </summary>
	private PlayerControl Player_Control;
	/// <summary>
	/// HParr
	/// </summary>
	public GameObject[] HP_Arr;
	/// <summary>
	/// 血
	/// </summary>
	private int HP = 1;
	/// <summary>
	/// 加載時
	/// </summary>
	private void Start () {
		Player_Control = FindObjectOfType<PlayerControl>();
	}
	/// <summary>
	/// 重置血
	/// </summary>
	public void ResetHP()
	{
		HP = 1;
	}
	/// <summary>
	/// 被攻擊
	/// </summary>
	public void Hurt()
	{
		HP -= 1;
		// HP resets to 1, so a single hit ends the game.
		if (HP <= 0)
		{
			Player_Control.GameOver();
		}
	}
}
