/*
 * Each test builds a Game, which starts a fresh static world reading its own PlayerPrefs file,
 * drives it with the host's click, tap, wait and send commands, and then checks scene names, shown
 * objects, component fields, PlayerPrefs and the console text kept in Output. Endless() enters
 * Endless mode with the countdown already waited out. Hit and Miss read the box above the target
 * to tap the right or the wrong side. Disposing the Game restores the console, deletes the prefs
 * file and fails the test if the world recorded an exception.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>One test a job, played through the host's scenes and commands.</summary>
public class JobTests
{
    [Fact]
    public void LogoGivesWayToTheMenuWithTheManagersKept()
    {
        // The constructor has already waited six seconds past the Logo scene, so the menu scene
        // must be loaded.
        using var game = new Game();
        Assert.Equal("Main", World.SceneName);
        Assert.True(Find<SingletonObject>().IsLoadOver());
        Assert.True(Shown("Story"));
    }

    [Fact]
    public void EndlessIsLockedUntilTheStoryIsOverAndEachModeStartsItsScene()
    {
        using var game = new Game();
        // With no StoryOver line in PlayerPrefs, the Endless click must leave the scene unchanged.
        game.Do("click Endless");
        Assert.Equal("Main", World.SceneName);
        game.Do("click Story");
        Assert.Equal("StartStory", World.SceneName);
        Assert.True(Find<BoxControl>().IsStory);

        // A second Game restarts the world with StoryOver=1 in a file of its own.
        using var unlocked = new Game(false, "StoryOver=1");
        unlocked.Do("click Endless");
        Assert.Equal("Play_Endless", World.SceneName);
        Assert.False(Find<BoxControl>().IsStory);
    }

    [Fact]
    public void SignInAndTheLeaderboardKeepTheBestEndlessScore()
    {
        using var game = Endless();
        game.Hit(4);
        // Miss may tap more boxes before its wrong tap, so the level is read afterwards rather
        // than taken as four.
        game.Miss();
        int level = Find<BoxControl>().Level;
        Find<GPGManager>().ShowLeaderBoard();
        Assert.Contains("IsSingin:True", game.Output.ToString());
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: best " + level, game.Output.ToString());
    }

    [Fact]
    public void SetupTogglesAreSavedForTheNextStart()
    {
        using var game = new Game();
        // Restart reads the same PlayerPrefs file, so both toggles must come back as muted sources
        // and as the Off icons in Setup.
        game.Do("click Setup", "click Music", "click Sound");
        Assert.True(Shown("MusicOff") && Shown("SoundOff"));
        game.Restart();
        Assert.True(Find<SEControl>().GetComponent<AudioSource>().mute);
        Assert.True(Find<BGMControl>().GetComponent<AudioSource>().mute);
        game.Do("click Setup");
        Assert.True(Shown("MusicOff") && !Shown("MusicOn") && Shown("SoundOff") && !Shown("SoundOn"));
    }

    [Fact]
    public void EndlessHitsRaiseTheLevelAndTheBestLevel()
    {
        // BestLevel starts at 3, so the fifth hit must lift it to 5.
        using var game = Endless("BestLevel=3");
        game.Hit(5);
        Assert.Equal("5", Find<BoxControl>().Level_txt.Txt.text);
        Assert.Equal(5, PlayerPrefs.GetInt("BestLevel"));
        BoxControl boxes = Find<BoxControl>();
        Assert.Equal(20, boxes.Box_List.Count);
        for (int i = 0; i < boxes.Box_List.Count; i++)
        {
            // Box i must sit at FloorHeight + i * BoxHeight, so box 3 is three box heights above
            // the floor; the check allows three decimal places.
            Assert.Equal(boxes.FloorHeight + i * boxes.BoxHeight, boxes.Box_List[i].transform.position.y, 3);
        }
    }

    [Fact]
    public void AWrongTapOrTheTimeRunningOutEndsTheGame()
    {
        using var game = Endless();
        game.Miss();
        Assert.True(Shown("GameOverPage") && Shown("Die") && !Shown("Player"));
        // The 3.2 seconds cover the countdown as in Endless(), so the 10.5 seconds with no tap
        // must run the timer out and show a total time of 10.
        game.Do("click Again", "wait 3.2", "wait 10.5");
        Assert.True(Shown("GameOverPage"));
        Assert.Equal("10", Text("TotalTime"));
    }

    [Fact]
    public void ARevivedPlayerKeepsTheLevelAndAgainStartsOver()
    {
        using var game = Endless();
        game.Hit(3);
        game.Miss();
        int level = Find<BoxControl>().Level;
        // Reviving closes the page at once; after the countdown play resumes at the same level,
        // and only the following Again resets the level and its label to 0.
        game.Do("click Ads");
        Assert.False(Shown("GameOverPage"));
        game.Do("wait 3.2");
        Assert.True(Find<PlayerControl>().enabled);
        Assert.Equal(level, Find<BoxControl>().Level);
        game.Miss();
        game.Do("click Again");
        Assert.Equal(0, Find<BoxControl>().Level);
        Assert.Equal("0", Find<BoxControl>().Level_txt.Txt.text);
    }

    [Fact]
    public void ABrokenLockBringsTheMagiciansStoryAndAnEvolution()
    {
        using var game = new Game(true);
        game.Do("click Story", "wait 3.2");
        // With invincible set, 30 hits reach the lock of type 3; five more break it, and the level
        // ends at 31, so the five lock hits count as one level.
        game.Hit(30);
        Assert.Equal(3, Target.Type);
        game.Hit(5);
        game.Do("wait 1.5");
        Assert.True(Shown("Magician") && Shown("Dialog"));
        game.Do("wait 0.5");
        Assert.StartsWith("You", Find<Dialog>().Txt.text);
        while (Shown("Dialog"))
        {
            game.Do("tap left");
        }
        Assert.True(Shown("Evolution"));
        game.Do("wait 5.5");
        Assert.Equal(1, Find<BoxControl>().PlayerLevel);
        // The animator's controller is an override whose base controller is named Skin1.
        Assert.Equal("Skin1", ((AnimatorOverrideController)Find<PlayerControl>().Anim.runtimeAnimatorController).runtimeAnimatorController.name);
        Assert.True(Find<PlayerControl>().enabled);
        Assert.Equal(31, Find<BoxControl>().Level);
    }

    [Fact]
    public void TheStorysEndLoadsTheEndingAndUnlocksEndless()
    {
        using var game = new Game(true);
        game.Do("click Story", "wait 3.2");
        bool endSeen = false;
        // The loop is capped at 4000 steps and stops once the scene leaves StartStory; each step
        // taps while the player can act or a dialog is open, and otherwise waits half a second.
        for (int i = 0; i < 4000 && World.SceneName == "StartStory"; i++)
        {
            if (Find<BoxControl>().IsOver)
            {
                endSeen = true;
                // While IsOver is set, the single box of type 4 must have ID 600 and every box
                // above it must be inactive.
                Assert.Equal(600, Find<BoxControl>().Box_List.Single(b => b.Type == 4).ID);
                Assert.All(Find<BoxControl>().Box_List.Where(b => b.ID > 600), b => Assert.False(b.gameObject.activeSelf));
            }
            game.Do(Find<PlayerControl>()?.enabled == true || Shown("Dialog") ? "tap left" : "wait 0.5");
        }
        Assert.True(endSeen);
        Assert.Equal("end", World.SceneName);
        Assert.Contains("盔甲改變:4", game.Output.ToString());
        Assert.Contains("[Analytics] StoryOver", game.Output.ToString());
        game.Do("wait 1.5");
        Assert.Equal("End", Find<BGMControl>().GetComponent<AudioSource>().clip.name);
        // The story's end must have saved StoryOver, so after a restart the Endless button is
        // interactable.
        game.Restart();
        Assert.True(GameObject.Find("Endless").GetComponent<Button>().interactable);
    }

    [Fact]
    public void TheEndingStoryTypesAndSkips()
    {
        using var game = new Game();
        World.LoadScene("end");
        game.Do("wait 0.2");
        string typed = Find<StoryDialog>().Txt.text;
        Assert.True(typed.Length > 0 && typed.Length < Find<StoryDialog>().Target_Str.Length);
        // The first Skip completes the partly typed first line, eight more bring the last line
        // fully typed, and one Skip after that hides the story text.
        game.Do("click Skip");
        Assert.Equal("You reached the top of the tower.", Find<StoryDialog>().Txt.text);
        for (int i = 0; i < 8; i++)
        {
            game.Do("click Skip");
        }
        Assert.Equal(Find<StoryDialog>().Target_Str, Find<StoryDialog>().Txt.text);
        game.Do("click Skip");
        Assert.False(Shown("StoryText"));
    }

    [Fact]
    public void MusicCrossFadesBetweenScenesAndMutes()
    {
        using var game = new Game(false, "StoryOver=1");
        AudioSource music = Find<BGMControl>().GetComponent<AudioSource>();
        game.Do("wait 1");
        Assert.Equal("Start", music.clip.name);
        game.Do("click Endless", "wait 0.2");
        Assert.Equal("Start", music.clip.name);
        // Just after the click the Start clip is fading, so its volume lies between 0.01 and 0.9;
        // a second later the Game clip plays at full volume.
        Assert.InRange(music.volume, 0.01f, 0.9f);
        game.Do("wait 1");
        Assert.Equal("Game", music.clip.name);
        Assert.True(music.isPlaying && music.volume > 0.99f);
        Find<BGMControl>().FadeOut();
        game.Do("wait 1");
        Assert.False(music.isPlaying);
        Find<BGMControl>().SetBGM("Game");
        game.Do("wait 1.5");
        Assert.True(music.isPlaying && music.volume > 0.99f);
        game.Do("wait 2", "click Pause", "click Music");
        Assert.True(music.mute);
    }

    [Fact]
    public void PauseStopsTheTimeAndCloseResumesAfterTheCountdown()
    {
        using var game = Endless();
        game.Do("click Pause");
        // The timer is read while paused: two seconds later it must not have moved.
        float left = Find<TimerDisplay>().Timer;
        Assert.True(Shown("SetupPage") && !Find<PlayerControl>().enabled);
        game.Do("wait 2");
        Assert.Equal(left, Find<TimerDisplay>().Timer);
        // After Close a countdown runs; one second in it reads 2, and 2.2 seconds later play
        // resumes with the timer below the paused value.
        game.Do("click Close", "wait 1");
        Assert.Equal("2", Text("Countdown"));
        game.Do("wait 2.2");
        Assert.True(Find<PlayerControl>().enabled && Shown("Pause"));
        Assert.True(Find<TimerDisplay>().Timer < left);
    }

    [Fact]
    public void RemoveAdsOnlyOnceThePurchaseIsPaid()
    {
        using var game = new Game();
        // The store declines a purchase unless the test marked it paid, so the first click must
        // leave Remove_Ads at 0.
        game.Do("click Setup", "click RemoveAds");
        Assert.Equal(0, PlayerPrefs.GetInt("Remove_Ads"));
        Assert.Contains("OnPurchaseFailed", game.Output.ToString());

        UnityPurchasing.MakeNextPurchasePaid();
        game.Do("click RemoveAds");
        Assert.Equal(1, PlayerPrefs.GetInt("Remove_Ads"));
        Assert.Contains("[Analytics] RemoveAds", game.Output.ToString());
        Assert.Contains("[Mobile Ads] banner destroyed", game.Output.ToString());
        // After a restart with ads removed, the Setup button sits at -80 and 91 seconds pass
        // without a native ad load.
        game.Restart();
        Assert.Equal(-80, GameObject.Find("Setup").GetComponent<RectTransform>().anchoredPosition.y);
        game.Do("wait 91");
        Assert.DoesNotContain("MobPowerNaitve.loadAd", game.Output.ToString());
    }

    [Fact]
    public void MobPowerNativeAdIsShownFromItsMessages()
    {
        using var game = new Game();
        Find<MobPowerNativeObj>().Reset();
        game.Do("send MobPowerManager onSDKInitSuccessed {}", "wait 0.1");
        Assert.Contains("[Java] MobPowerNaitve.loadAd()", game.Output.ToString());
        game.Do("send MobPowerManager onNativeAdLoaded {\"objects\":[{\"title\":\"Ad title\",\"appDesc\":\"Ad text\",\"iconUrl\":\"http://ads.invalid/i.png\",\"index\":\"7\"}]}");
        Assert.Equal("Ad title", Text("NativeTitle"));
        Assert.Equal("Ad text", Text("NativeText"));
        string output = game.Output.ToString();
        // The loaded ad must register its view exactly once, ending with the index 7 from the
        // JSON, and the banner's last logged state must be hidden.
        Assert.Single(output.Split('\n'), line => line.StartsWith("[Java] MobPowerNaitve.registerView(0, 0, 1080, 225, 7)"));
        Assert.Equal("[Mobile Ads] banner hidden", output.Split('\n').Last(line => line.StartsWith("[Mobile Ads] banner")));
    }

    [Fact]
    public void AnalyticsEventsCarryTheirValues()
    {
        using var game = Endless();
        game.Hit(2);
        game.Miss();
        int level = Find<BoxControl>().Level;
        game.Do("click Again");
        Assert.Contains("[Analytics] PlayEndlessMode", game.Output.ToString());
        // The GameOver event must carry the level read before Again and the Endless mode.
        Assert.Contains("[Analytics] GameOver Level=" + level + ", IsAds=False, Mode=Endless", game.Output.ToString());
    }

    [Fact]
    public void TheCameraFitsTheBaseWidthToAPortraitScreen()
    {
        using var game = new Game();
        Assert.Equal(11.85f, Camera.main.orthographicSize, 2);
    }
}
