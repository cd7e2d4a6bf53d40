/*
 * Drives the player character in a tap-to-break box game. Each pointer release, unless
 * Box_Control.IsDrop is set, picks a side from the pointer's world x and strikes the current
 * target in BoxControl. AtkBox uses the next box's Type to decide what happens: the box is removed
 * and time is added, a story sequence starts, the run ends and the "end" scene loads, or the
 * player takes HP damage. Pause and Play switch this component's Update on and off together with
 * the timer and pause button, and IsOver blocks Play after the ending. Skin changes swap the
 * Animator's controller for a new override controller built on an Anim_Arr entry's base
 * controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// When set, a wrong-side hit still removes the box and adds time, and HP_Control.Hurt is not
    /// called.
    /// </summary>
    public bool IsTest;//測試無敵模式
    /// <summary>
    /// Set only when the end box is reached, and from then on Play returns without re-enabling
    /// anything.
    /// </summary>
    private bool IsOver;

    /// <summary>
    /// 1 is the right side and 2 the left, matching SetDir; the value is also compared directly
    /// against the next box's Type.
    /// </summary>
    public int Dir = -1;

    public BoxControl Box_Control;

    public Vector2 StartPos;//手指起始位置
    public Vector2 EndPos;//手指結束位置

    public Sprite[] Box_Image_Arr;

    public GameOver GameOverPage;


    public TimerDisplay Timer_Display;

    private HPControl HP_Control;
    private SEControl SE_Control;
    private BGMControl BGM_Control;

    public GameObject Die;

    /// <summary>
    /// The two positions mirror each other on x, and SetDir also flips localScale.x so the
    /// character faces the boxes.
    /// </summary>
    private Vector3 Pos_L = new Vector3(-1.45f, -3.06f, 0);
    private Vector3 Pos_R = new Vector3(1.45f, -3.06f, 0);


    public Animator Anim;
    public Animator[] Anim_Arr;

    public Magician m_Magician;
    public StartTimer Start_Timer;

    public EvolutionControl Evolution_Control;

    public int SkinIndex;

    public RectTransform PuaseBtn;

    /// <summary>
    /// Counts GameOver calls since the last interstitial.
    /// </summary>
    private int DieNum = 0;

    private AdmobManager Admob_Manager;

    public GameObject RevivalEffect;


    private UnityAnalytics Unity_Analytics;

    // Use this for initialization
    void Start()
    {
        SE_Control = FindObjectOfType<SEControl>();
        BGM_Control = FindObjectOfType<BGMControl>();
        HP_Control = FindObjectOfType<HPControl>();
        Unity_Analytics = FindObjectOfType<UnityAnalytics>();
        Admob_Manager = FindObjectOfType<AdmobManager>();
        IsOver = false;

        print("IsRemove:" + PlayerPrefs.GetInt("Remove_Ads"));

        // Pause button y offset is -80 when the Remove_Ads flag is 1 and -190 otherwise.
        if (PlayerPrefs.GetInt("Remove_Ads") == 1)
        {
            PuaseBtn.anchoredPosition = new Vector2(-60, -80);
        }
        else
        {
            PuaseBtn.anchoredPosition = new Vector2(-60, -190);
        }
    }

    // Update is called once per frame
    void Update()
    {
        //手指按下
        if (Input.GetMouseButtonDown(0))
        {
            // Recorded, but only EndPos decides the side.
            StartPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

        //手指鬆開 角色攻擊
        if (Input.GetMouseButtonUp(0) && !Box_Control.IsDrop)
        {
            EndPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            // The screen splits at world x = 0: a release at x = 0.3 gives Dir 1, and one at x = 0
            // or below gives Dir 2.
            if (EndPos.x > 0)
            {
                Dir = 1;
            }
            else
            {
                Dir = 2;
            }
            SetDir(Dir);
            // SetDir runs first, so the attack pose and hit sound play even on a wrong hit or with
            // no target.
            AtkBox(Dir);
        }
    }


    /// <summary>
    /// 攻擊箱子
    /// </summary>
    /// <param name="_Dir"></param>
    public void AtkBox(int _Dir)
    {

        //尚未設定目標物體
        if (Box_Control.Target == null)
        {
            print("尚未設定目標");
            return;
        }
        //若目標是寶箱，且寶箱血量為0進入 劇情互動
        if (Box_Control.Target.Type == 3)
        {
            Box_Control.Target.Hurt();

            if (Box_Control.Target.Hp <= 0)
            {
                Pause();
                m_Magician.FadeIn(_Dir);
                print("打爆了鎖 進入故事");
            }
            return;
        }
        //方向正確或下一個方塊為空時 移除方塊
        if (_Dir == Box_Control.Target.NextBox.Type || Box_Control.Target.NextBox.Type == 0||Box_Control.Target.NextBox.Type==3)
        {
            Box_Control.RemoveOneTargetBox();
            Timer_Display.AddTime();
        }
        //當下一個方塊為結束   則結束遊戲
        else if (Box_Control.Target.NextBox.Type == 4)
        {
            Box_Control.RemoveOneTargetBox();
            // Pausing and setting IsOver stop input and keep Play from re-enabling control once
            // the ending scene loads.
            Pause();
            IsOver = true;
            BGM_Control.SetBGM("End");
            Application.LoadLevel("end");
            Unity_Analytics.OnStoryOver();
            PlayerPrefs.SetInt("StoryOver", 1);
            print("破關 進入結局劇情");
        }
        else
        {
            if (IsTest)
            {
                Box_Control.RemoveOneTargetBox();
                Timer_Display.AddTime();
            }
            else
            {
                HP_Control.Hurt();
            }

        }
    }

    /// <summary>
    /// 角色方向設為左
    /// </summary>
    public void ResetPos()
    {
        transform.position = Pos_L;
        transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// 角色方向設為手指滑鼠方向
    /// </summary>
    /// <param name="_Dir"></param>
    public void SetDir(int _Dir)
    {
        if (_Dir == 2)
        {
            transform.position = Pos_L;
            transform.localScale = new Vector3(1, 1, 1);
        }
        else if (_Dir == 1)
        {
            transform.position = Pos_R;
            transform.localScale = new Vector3(-1, 1, 1);
        }
        Anim.SetTrigger("Atk");
        SE_Control.PlayAudio("Hit");
    }

    /// <summary>
    /// 暫停  計時板暫停  角色控制關閉
    /// </summary>
    public void Pause()
    {
        // Disabling the component stops Update, so no taps are read while paused.
        enabled = false;
        Timer_Display.Pause();
        PuaseBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// 開始  計時板開始  角色控制開啟
    /// </summary>
    public void Play()
    {
        if (IsOver)
        {
            return;
        }
        enabled = true;
        Timer_Display.Play();
        PuaseBtn.gameObject.SetActive(true);
    }


    /// <summary>
    /// 遊戲結束
    /// </summary>
    public void GameOver()
    {
        DieNum++;
        // The 8th call resets the counter and shows an interstitial, so one shows every 8 game
        // overs.
        if (DieNum >= 8)
        {
            DieNum = 0;
            Admob_Manager.TestShowInterstitialAd();
        }
        GameOverPage.ShowGameOver();
       PuaseBtn.gameObject.SetActive(false);
        Die.SetActive(true);
        // The Die marker is placed at an offset from the player before the player object is
        // deactivated.
        Die.transform.position = transform.position + new Vector3(-0.12f, -0.35f, 0);
        gameObject.SetActive(false);
        enabled = false;
        Timer_Display.Pause();
        SE_Control.PlayAudio("Die");
    }

    /// <summary>
    /// 盔甲改變
    /// </summary>
    /// <param name="_Level"></param>
    public void SetSkin(int _Level)
    {
        print("盔甲改變:" + _Level);

        // Level 0 maps to Anim_Arr[1]; index 0 is the base skin that ResetSkin uses.
        SkinIndex = _Level + 1;

        Evolution_Control.SetEvloution(SkinIndex);

        // Evolving also consumes the current target box and raises BoxControl's PlayerLevel.
        Box_Control.RemoveOneTargetBox();

        Box_Control.PlayerLevel++;
        OverrideAnimationClip(GetEffectiveController(Anim_Arr[SkinIndex]), Anim.gameObject);
    }

    /// <summary>
    /// 盔甲改變完畢
    /// </summary>
    public void OnEvolutionOver()
    {
        // The timer is reset before the start countdown begins.
        Timer_Display.ResetTimer();
        Start_Timer.StartPlayTimer();
    }

 
    public void SetEndlessSkin()
    {
        // The saved cur_Skin value is used directly as the Anim_Arr index.
        SkinIndex = PlayerPrefs.GetInt("cur_Skin");
        OverrideAnimationClip(GetEffectiveController(Anim_Arr[SkinIndex]), Anim.gameObject);
    }

    /// <summary>
    /// 重生
    /// </summary>
    public void Revival()
    {
        // Swaps the Die marker back for the player and shows RevivalEffect, which ResetSkin and
        // Reset hide instead.
        Die.SetActive(false);
        gameObject.SetActive(true);
        RevivalEffect.SetActive(true);
    }

    /// <summary>
    /// 重置角色
    /// </summary>
    public void ResetSkin()
    {
        OverrideAnimationClip(GetEffectiveController(Anim_Arr[0]), Anim.gameObject);
        SkinIndex = 0;
        Die.SetActive(false);
        gameObject.SetActive(true);
        RevivalEffect.SetActive(false);
    }

    /// <summary>
    /// Same as ResetSkin, except the current skin is kept.
    /// </summary>
    public void Reset()
    {
        Die.SetActive(false);
        gameObject.SetActive(true);
        RevivalEffect.SetActive(false);
    }

    /// <summary>
    /// 改變動畫狀態
    /// </summary>
    /// <param name="clip"></param>
    /// <param name="_obj"></param>
    public void OverrideAnimationClip(RuntimeAnimatorController clip, GameObject _obj) 
    {
        print("clip:"+ clip);
        Animator _ator = _obj.GetComponent<Animator>();
        // A new override controller is built on each call, with no clips replaced, so the Animator
        // plays the given controller's states.
        AnimatorOverrideController aoc = new AnimatorOverrideController();

        aoc.runtimeAnimatorController = clip;
        _ator.runtimeAnimatorController = aoc;
        
    }
    // 获取运行时动画控制器
    public RuntimeAnimatorController GetEffectiveController(Animator animator)
    {
        RuntimeAnimatorController controller = animator.runtimeAnimatorController;
        AnimatorOverrideController overrideController = controller as AnimatorOverrideController;

        // Unwraps nested overrides down to the first non-override controller, so an override of an
        // override of X returns X.
        while (overrideController != null)
        {
            controller = overrideController.runtimeAnimatorController;
            overrideController = controller as AnimatorOverrideController;
        }

        return controller;
    }


}
