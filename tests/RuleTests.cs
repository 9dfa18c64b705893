/*
 * These tests drive the game through Play's helpers. Each one calls Start for a clean save, sends
 * text commands through Run, and checks labels, scene objects, game state, PlayerPrefs or the
 * captured log. Restart keeps saved prefs, so a test can seed values and then start again.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;
using ColorTypes = BallBehaviour.ColorTypes;
using States = GameStateManager.GameStates;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void EachBallColourScoresItsValueAndTheCupTalliesPerColour()
    {
        Start();
        Run("press ButtonGame", "wait 2", "enter 1 emptycup");
        int expected = 0;
        // Green appears a second time so that one cup gets two balls of the same colour. Its tally
        // then reads +4, from two balls worth 2 each, instead of a second entry.
        foreach (ColorTypes type in Enum.GetValues<ColorTypes>().Append(ColorTypes.Green))
        {
            Scene.Balls[0].SetBallTypeTo(type);
            Run("catch 1 1");
            // A ball scores its enum value plus one. Yellow heads the expected label at +1, so its
            // value is 0.
            expected += (int)type + 1;
            Assert.Equal(expected, ScoreSystem.Instance.CurrentScore);
        }
        Assert.Equal("[FFFF00]+1[-] [00FF00]+4[-] [0000FF]+3[-] [FF00FF]+4[-] [FF0000]+5[-] [FFA500]+6[-] [000000]+7[-] ",
            Scene.Cups[0].GetComponent<UILabel>().text);
    }

    [Fact]
    public void SavedBestsAreKeptUnlessBeaten()
    {
        Start();
        PlayerPrefs.SetInt("highscore", 5);
        PlayerPrefs.SetInt("highestLevel", 5);
        Restart();
        // The run reaches level 2 and scores below the seeded 5. The stored bests must therefore
        // stay untouched.
        Run("press ButtonGame", "wait 30", "enter 1 emptycup", "catch 1 1");
        Assert.Equal("Level 2", Label("Level Label"));
        Assert.Equal("5", Label("Best Score Label"));
        Assert.Equal(5, PlayerPrefs.GetInt("highscore", 0));
        Assert.Equal(5, PlayerPrefs.GetInt("highestLevel", 0));
        // The best level label reads one above the stored highestLevel of 5.
        Assert.Equal("Best Level 6", Label("Best Level Label"));
    }

    [Fact]
    public void LevelsSpeedUpTheCupsAndColourThemOnSchedule()
    {
        Start();
        Run("press ButtonGame", "wait 85");
        Assert.Equal("Level 7", Label("Level Label"));
        // At level 7 the activation interval is 2 / 1.6 = 1.25, compared to three decimals.
        Assert.Equal(2f / 1.6f, CupActivator.Instance.CupActivationInterval, 3);
        Assert.Equal(new[] { ColorTypes.Green, ColorTypes.Blue, ColorTypes.Yellow, ColorTypes.Yellow }, Scene.Cups.Select(cup => cup.CupType));

        Run("wait 110");
        Assert.Equal("Level 18", Label("Level Label"));
        Assert.Equal(new[] { ColorTypes.Green, ColorTypes.Blue, ColorTypes.Purple, ColorTypes.Red }, Scene.Cups.Select(cup => cup.CupType));
    }

    [Fact]
    public void AwardedBallsArePlacedNextToTheWaitingOnesAndReleasedFirst()
    {
        Start();
        // After balls 1 and 2 are dropped, only 3, 4 and 5 are still falling.
        Run("press ButtonGame", "wait 2", "drop 1", "drop 2", "wait 0.6");
        Assert.Equal(new[] { 3, 4, 5 }, Falling());

        Run("wait 27.5");
        Assert.Equal("Level 2", Label("Level Label"));
        // When level 2 is reached, the awarded balls 2 and 1 are placed at y 3.4 and 3.7 beside
        // the waiting ones.
        Assert.Equal(3.4f, Scene.Balls[1].transform.position.y, 3);
        Assert.Equal(3.7f, Scene.Balls[0].transform.position.y, 3);

        // Dropping ball 3 releases awarded ball 2 ahead of the other waiting balls.
        Run("drop 3", "wait 0.6");
        Assert.Equal(new[] { 2, 4, 5 }, Falling());
    }

    [Fact]
    public void TouchCountsOnlyStrictlyInsideTheAreaAndInTheGameState()
    {
        Start();
        // This touch comes before ButtonGame is pressed, so it is ignored.
        Run("touch 540 500");
        Assert.False(Scene.LidOpen.activeSelf);

        Run("press ButtonGame", "touch 0 500");
        Assert.False(Scene.LidOpen.activeSelf);
        // A y of 1440 sits on the edge and does not count, while 1439 does. An x of 0 fails the
        // same way.
        Run("touch 540 1440");
        Assert.False(Scene.LidOpen.activeSelf);
        Run("touch 540 1439");
        Assert.True(Scene.LidOpen.activeSelf);

        // Pausing leaves the game state and closes the lid.
        Run("press ButtonPause");
        Assert.False(Scene.LidOpen.activeSelf);
    }

    [Fact]
    public void AVideoNotWatchedToTheEndOnlyShowsAMessage()
    {
        Start();
        Run("press ButtonGame");
        // The run has to end first so that the rewarded ad button can be pressed.
        LoseAllBalls();
        Run("video skipped", "press ButtonRewardedAd");
        Assert.Equal("The video was cancelled: no reward.", Label("Message Box"));
        Run("video failed", "press ButtonRewardedAd");
        Assert.Equal("Something went wrong while playing the video.", Label("Message Box"));
        Run("offline", "press ButtonRewardedAd");
        Assert.Equal("An internet connection is required.", Label("Message Box"));
        // None of the failed video outcomes moves the game out of GameOver.
        Assert.Equal(States.GameOver, State);

        // Starting offline and going online later still leaves no video ad to offer.
        Start(online: false);
        Run("online", "press ButtonRewardedAd");
        Assert.Equal("No video ad is available right now.", Label("Message Box"));
    }

    [Fact]
    public void NoInterstitialWhenAdsAreRemovedOrNotInitialised()
    {
        Start();
        // Ads are marked as removed after Start has reset the flag, and before the run begins.
        UM_InAppPurchaseManager.MarkPaidForTest(IAPManager.skuRemoveAds, true);
        Run("press ButtonGame");
        LoseAllBalls();
        Assert.Equal(States.GameOver, State);
        Assert.DoesNotContain("Interstitial", Log.ToString());

        Start(online: false);
        Run("press ButtonGame", "online");
        LoseAllBalls();
        Assert.Equal(States.GameOver, State);
        Assert.DoesNotContain("Interstitial", Log.ToString());
    }

    [Fact]
    public void AMistakenCommandIsRefused()
    {
        Start();
        // The commands here are unknown, name no button, use a ball number outside 1 to 8, name an
        // unknown cup target, have an unparsable argument, or are empty.
        foreach (string command in new[] { "jump", "press Nothing", "press ToString", "drop 9", "catch 0 1", "enter 1 nowhere", "wait soon", "video maybe", "" })
            Assert.False(Program.Execute(command), command);
    }
}
