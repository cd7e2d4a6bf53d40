using UnityEngine;

public class HurtEffect : MonoBehaviour {

	/// <summary>
	/// 渲染器
	/// </summary>
	private SpriteRenderer r;
	/// <summary>
	/// 值
	/// </summary>
	public float Value;
	/// <summary>
	/// Counts down from 1 at 15 per second, so the flash and shake last about 0.067 s.
	/// </summary>
	public float Timer;

	private Rigidbody2D Rb2d;

	public float speed = 15;

	public float quake = 0.2f;
	/// <summary>
	/// 加載時
	/// </summary>
	private void Start () {
		//取得渲染器
		r = GetComponent<SpriteRenderer>();

		// The rigidbody is taken from the parent, so the knockback moves the parent.
		Rb2d = GetComponentInParent<Rigidbody2D>();

		//計時器 = 0
		Timer = 0;
	}
	/// <summary>
	/// 更新時
	/// </summary>
	private void Update () {
		//假如計時器 大於 0
		if (Timer > 0)
		{
			//計時器倒數
			Timer -= Time.deltaTime * speed;
			//值 插補
			Value = Mathf.Lerp(0.5f, 1, Timer);
			//渲染器的圖像亮度
			r.material.SetFloat("_Brightness", Value);
			// Each frame jumps to a new random offset within radius quake. The else branch below
			// recenters it once the timer runs out.
			transform.localPosition = Random.insideUnitSphere * quake;

		}
		else {
			transform.localPosition = Vector3.zero;
		}
	}
	/// <summary>
	/// 主角被打時呼叫
	/// </summary>
	/// <param name="_Dir">方向</param>
	public void Hurt(int _Dir)
	{
		//計時器 = 1
		Timer = 1;

		//剛體2d睡著
		Rb2d.Sleep();
		//剛體2d 添加力
		Rb2d.AddForce(new Vector2(15 * _Dir, 0));
	}
}
