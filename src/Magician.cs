/*
 * Animates the magician in two phases driven by one Timer that runs at 1.5 times real time, so
 * each phase lasts about two thirds of a second. FadeIn raises alpha at StartPos, then Move slides
 * it to EndPos and hands over to the story for the player's level. FadeOut lowers alpha and then
 * deactivates the object.
 */
using UnityEngine;

public class Magician : MonoBehaviour {

	private bool IsFadeIn;
	private bool IsMove;

	public Sprite[] Image_Arr;

	public BoxControl Box_Control;
	public PlayerControl Player_Control;
	public StoryControl Stort_Control;

	public SpriteRenderer Image;

	private float Timer;
	private Color StartColor;
	private Color EndColor;
	private Vector3 StartPos = new Vector3(0,-3.05f,-1);
	private Vector3 EndPos = new Vector3(1.5f,-3.05f,-1);

	public void Update()
	{
		Timer += Time.deltaTime * 1.5f;
		if (IsMove)
		{
			transform.position = Vector3.Lerp(StartPos, EndPos, Timer);
			if (Timer >= 1)
			{
				enabled = false;
				if (IsFadeIn)
				{
					Stort_Control.SetStory(Box_Control.PlayerLevel);
					IsMove = false;
				}
			}
		}
		else
		{
			Image.color = Color.Lerp(StartColor, EndColor, Timer);
			if (Timer >= 1)
			{
				if (IsFadeIn)
				{
					Move();
				}
				else
				{
					gameObject.SetActive(false);
				}
			}
		}
	}

	public void Move()
	{
		IsMove = true;
		Timer = 0;
	}

	public void FadeIn(int _Dir)
	{
		// A direction of 2 ends on the right at x 1.5, and any other value ends on the left at x
		// -1.5.
		if (_Dir == 2)
		{
			EndPos = new Vector3(1.5f, -3.05f, -1);
		}
		else
		{
			EndPos = new Vector3(-1.5f, -3.05f, -1);
		}
		Timer = 0;
		IsFadeIn = true;
		IsMove = false;
		enabled = true;
		Image.sprite = Image_Arr[Box_Control.PlayerLevel];
		StartColor = new Color(1, 1, 1, 0);
		EndColor = new Color(1, 1, 1, 1);
		transform.position = StartPos;
		gameObject.SetActive(true);
	}

	public void FadeOut()
	{
		Timer = 0;
		IsFadeIn = false;
		enabled = true;
		StartColor = new Color(1, 1, 1, 1);
		EndColor = new Color(1, 1, 1, 0);
	}
}
