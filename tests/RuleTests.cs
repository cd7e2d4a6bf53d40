/*
 * Each test pins one rule the play rests on, driving a Game as the job tests do and checking
 * fields directly: the colour order of box types, lock placement and hits, byte-based wrapping,
 * reward routing, revives and interstitials.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static Game;

/// <summary>The rules and branches the jobs rest on.</summary>
public class RuleTests
{
    /// <summary>Above a coloured box comes the same colour or 0; above a 0, the other colour than the last one below.</summary>
    static void AssertTypeRule()
    {
        List<BoxClass> tower = Find<BoxControl>().Box_List;
        int lastColour = -1;
        // lastColour stays -1 until a coloured box has been seen, so boxes above leading 0s go
        // unchecked; after types 1, 0 the next must be 2, so 1, 0, 1 fails.
        for (int i = 1; i < tower.Count; i++)
        {
            int below = tower[i - 1].Type;
            if (below != 0)
            {
                Assert.Contains(tower[i].Type, new[] { 0, below });
                lastColour = below;
            }
            else if (lastColour > 0)
            {
                Assert.Equal(lastColour == 1 ? 2 : 1, tower[i].Type);
            }
        }
    }

    [Fact]
    public void BoxTypesFollowTheRuleOnTheBuiltAndTheRecycledTower()
    {
        using var game = Endless();
        Assert.Equal(0, Target.Type);
        AssertTypeRule();
        game.Hit(15);
        AssertTypeRule();
    }

    [Fact]
    public void AStoryLockComesAtItsIdHoldsFiveHitsAndComesBackAfterAgain()
    {
        using var game = new Game();
        game.Do("click Story", "wait 3.2");
        game.Hit(30);
        Assert.True(Target.IsLock && Target.ID == 30 && Target.Type == 3);
        Vector3 rest = Target.transform.position;
        // Four hits leave the lock at Hp 1 without moving it or raising the level, so it holds
        // five.
        game.Hit(4);
        Assert.Equal(1, Target.Hp);
        Assert.Equal(rest, Target.transform.position);
        Assert.Equal(30, Find<BoxControl>().Level);
        Assert.False(Shown("Magician"));

        // Without invincibility, 10.5 idle seconds end the run; after Again the lock returns at ID
        // 30 with Hp 5.
        game.Do("wait 10.5", "click Again", "wait 3.2");
        Assert.Equal(0, Find<BoxControl>().BoxLevel);
        game.Hit(30);
        Assert.True(Target.IsLock && Target.Hp == 5);
    }

    [Fact]
    public void DialogWrapsByBytesAndAClickCompletesAdvancesOrCloses()
    {
        using var game = new Game(true);
        game.Do("click Story", "wait 3.2");
        game.Hit(35);
        game.Do("wait 1.5");
        Dialog dialog = Find<Dialog>();
        dialog.StoryStart(new List<StoryData>
        {
            new StoryData { Characther = "Player", Info = "A magician. I keep this tower." },
            new StoryData { Characther = "Magician", Info = "一二三四五六七八九" },
        });
        // The break goes before the word or character that would pass the byte limit: tower. moves
        // whole to the next line, and the ninth character goes alone.
        Assert.Equal("A magician. I keep this \ntower.", dialog.Target_Str);
        Assert.Equal(Find<PlayerControl>().transform.position + new Vector3(0, 1.25f, -1), dialog.transform.position);
        game.Do("wait 0.3");
        // One to three characters after 0.3 seconds; then a tap completes the line and shows
        // NextPoint, the next starts the second entry, and a tap on the complete last line closes
        // the dialog.
        Assert.InRange(dialog.Txt.text.Length, 1, 3);
        Assert.StartsWith(dialog.Txt.text, dialog.Target_Str);
        game.Do("tap left");
        Assert.Equal(dialog.Target_Str, dialog.Txt.text);
        Assert.True(Shown("NextPoint"));
        game.Do("tap left");
        Assert.Equal("一二三四五六七八\n九", dialog.Target_Str);
        Assert.False(Shown("NextPoint"));
        game.Do("tap left");
        Assert.Equal(dialog.Target_Str, dialog.Txt.text);
        game.Do("tap left");
        Assert.False(Shown("Dialog"));
        Assert.True(Shown("Evolution"));
    }

    [Fact]
    public void TheEndingWrapsItsLinesAtThirtySixBytes()
    {
        using var game = new Game();
        World.LoadScene("end");
        game.Do("wait 0.1", "click Skip", "click Skip", "click Skip", "click Skip", "click Skip");
        // The first line is cut after 36 bytes: The tower was my prison. You set me with its
        // trailing space is 36 single-byte characters, so free. wraps.
        Assert.Equal("The tower was my prison. You set me \nfree.", Find<StoryDialog>().Txt.text);
    }

    [Fact]
    public void RewardsComeFromTheFirstReadyAdAfterItsDelayOrAtOnceWithAdsRemoved()
    {
        using var game = new Game();
        AdsControl ads = Find<AdsControl>();
        Assert.True(ads.GetRewardAds());
        // Readiness is answered without asking the MobPower video; the reward arrives after one
        // second, not half a second.
        Assert.DoesNotContain("MPRewardVoide.isReady", game.Output.ToString());
        bool rewarded = false;
        ads.ShowRewardedAd(() => rewarded = true);
        Assert.Contains("Target_Ads:AdmobManager", game.Output.ToString());
        game.Do("wait 0.5");
        Assert.False(rewarded);
        game.Do("wait 0.5");
        Assert.True(rewarded);

        UnityPurchasing.MakeNextPurchasePaid();
        game.Do("click Setup", "click RemoveAds");
        bool free = false;
        ads.ShowRewardedAd(() => free = true);
        // With ads removed, the callback runs at once.
        Assert.True(free);
    }

    [Fact]
    public void GameOverOffersOneRevivePerPlayAndPlaysTheAdAtTheNextGameOver()
    {
        using var game = Endless();
        game.Miss();
        Assert.True(Shown("Ads"));
        // The Again button sits at x -0.6 beside the Ads button and at 0 when no revive is
        // offered.
        Assert.Equal(-0.6f, Find<GameOver>().Again_Btn.transform.position.x);
        game.Do("click Ads", "wait 3.2");
        game.Miss();
        Assert.False(Shown("Ads"));
        Assert.Equal(0, Find<GameOver>().Again_Btn.transform.position.x);
        Assert.Contains("Admob給廣告獎勵", game.Output.ToString());
        game.Do("click Again", "wait 3.2");
        game.Miss();
        Assert.True(Shown("Ads"));
    }

    [Fact]
    public void EveryEighthDeathShowsAnInterstitial()
    {
        using var game = Endless();
        // Seven deaths, each followed by Again and the countdown, show no interstitial; the eighth
        // does.
        for (int death = 1; death < 8; death++)
        {
            game.Miss();
            game.Do("click Again", "wait 3.2");
        }
        Assert.DoesNotContain("顯示插頁廣告", game.Output.ToString());
        game.Miss();
        Assert.Contains("顯示插頁廣告", game.Output.ToString());
    }
}
