/*
 * Runs the game end to end under xUnit. Each test calls Start from the statically imported Play
 * and feeds text commands to Run, such as presses, waits, touches, catches, enters and bumps. It
 * then checks the game state, the shown panels, labels, saved PlayerPrefs, the log and the sounds
 * played. The tests share process-wide state: the PlayerPrefs.txt file, the static engine lists
 * and clock, AudioSource.played and the UI culture. So the one test that changes the culture puts
 * it back, and each assertion reads what the commands just before it produced.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;
using States = GameStateManager.GameStates;

/// <summary>
/// One test a job of shared/JOBS.md, run from the start as a player would.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Saves a best score of 7 and a best level of 3 after the first start, then restarts so the
    /// menu loads them. The level label shows the stored value plus one, matching the level test,
    /// where reaching Level 2 stores 1.
    /// </summary>
    [Fact]
    public void StartShowsTheMenuWithTheSavedBestsAndConnectsTheServices()
    {
        Start();
        PlayerPrefs.SetInt("highscore", 7);
        PlayerPrefs.SetInt("highestLevel", 3);
        Restart();

        Assert.Equal(States.Menu, State);
        Assert.True(Shown(0));
        Assert.False(Shown(1));
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal("7", Label("Best Score Label"));
        Assert.Equal("Best Level 4", Label("Best Level Label"));
        Assert.Contains("Billing connected", Log.ToString());
        Assert.Contains("Player connected to GPGS", Log.ToString());
    }

    /// <summary>
    /// The culture is set before the game starts, so the level label is built in that language from
    /// the first frame.
    /// </summary>
    [Theory]
    [InlineData("tr-TR", "Seviye 1")]
    [InlineData("ru-RU", "Уровень 1")]
    [InlineData("de-DE", "Level 1")]
    public void LevelLabelsFollowTheSystemLanguage(string culture, string expected)
    {
        CultureInfo before = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        try
        {
            Start();
            Assert.Equal(expected, Label("Level Label"));
        }
        finally
        {
            // Restores the previous culture even when an assertion fails, since CurrentUICulture
            // stays set for whatever runs next on this thread.
            CultureInfo.CurrentUICulture = before;
        }
    }

    [Fact]
    public void PlayShowsTheGameAndEasesTimeFromTenToOne()
    {
        Start();
        Run("press ButtonGame");
        Assert.Equal(States.Game, State);
        // Panels by index as these tests read them: 0 menu, 1 game, 2 pause, 3 game over. After
        // Play only the game panel is shown.
        Assert.Equal(new[] { false, true, false, false }, Enumerable.Range(0, 4).Select(Shown));
        // Just after Play the time scale is still near its starting ten. Each engine frame adds
        // timeScale/FrameRate to Time.time, so game time runs up to ten times faster than frames.
        Assert.True(Time.timeScale > 9.5f);

        Run("wait 1.6");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Scene.Cups[0].gameObject.activeSelf);
        Assert.NotEmpty(Falling());

        // A short ramp whose step passes over 1 still ends.
        var ramp = TimescaleLerper.Instance.Lerp(10f, 1f, 0.51f);
        // The ramp is driven by hand rather than through StartCoroutine: each MoveNext resumes it
        // and each RunFrame advances the clock. The counter stops the loop at 100 tries, so a ramp
        // that never ends fails the assertion instead of hanging.
        int frames = 0;
        while (ramp.MoveNext() && ++frames < 100)
            Engine.RunFrame();
        Assert.True(frames < 100);
    }

    [Fact]
    public void BallsAreReleasedUpToTheLimitAndADroppedBallMakesRoom()
    {
        Start();
        Run("press ButtonGame", "wait 3");
        // After three seconds balls 1 to 3 are falling and no fourth is released. Dropping ball 1
        // turns it off and frees a place for ball 4.
        Assert.Equal(new[] { 1, 2, 3 }, Falling());

        Run("drop 1", "wait 0.5");
        Assert.False(Scene.Balls[0].gameObject.activeSelf);
        Assert.Equal(new[] { 2, 3, 4 }, Falling());
    }

    [Fact]
    public void LosingTheLastBallEndsTheRun()
    {
        Start();
        Run("press ButtonGame");
        LoseAllBalls();
        Assert.Equal(States.GameOver, State);
        Assert.True(Shown(3));
    }

    [Fact]
    public void TheLidIsOpenWhileTouchedInsideTheArea()
    {
        Start();
        // A touch at y 500 counts as inside the lid area and opens the lid while held. Releasing
        // closes it, and a touch at y 1800 lies outside and leaves it shut.
        Run("press ButtonGame", "touch 540 500");
        Assert.True(Scene.LidOpen.activeSelf);
        Run("release");
        Assert.False(Scene.LidOpen.activeSelf);
        Run("touch 540 1800");
        Assert.False(Scene.LidOpen.activeSelf);
    }

    [Fact]
    public void CupsAppearOneByOneForOneRound()
    {
        Start();
        // Pausing and continuing stops the time ramp, so game time runs as real time.
        Run("press ButtonGame", "press ButtonPause", "press ButtonContinue", "wait 1.8");
        // With timeScale back at 1, each frame adds 1/60 s at the asserted 60 fps. By the
        // cumulative waits, one cup is up at 1.8 s, two at 2.2 s and all at 8.7 s, when generation
        // has stopped.
        Assert.Equal(1, Scene.Cups.Count(cup => cup.gameObject.activeSelf));
        Run("wait 0.4");
        Assert.Equal(2, Scene.Cups.Count(cup => cup.gameObject.activeSelf));
        Run("wait 6.5");
        Assert.True(Scene.Cups.All(cup => cup.gameObject.activeSelf));
        Assert.False(CupActivator.Instance.IsGenerating);
    }

    [Fact]
    public void ACaughtBallScoresAndShowsTheTally()
    {
        Start();
        // A catch before the ball has entered the cup's emptycup trigger does not score. After
        // entering, the same catch scores 1, writes the cup's tally label and saves the high score
        // at once.
        Run("press ButtonGame", "wait 2", "catch 1 1");
        Assert.Equal("0", Label("Score Label"));

        Run("enter 1 emptycup", "catch 1 1");
        Assert.Equal("1", Label("Score Label"));
        Assert.Equal("[FFFF00]+1[-] ", Scene.Cups[0].GetComponent<UILabel>().text);
        Assert.Equal(1, PlayerPrefs.GetInt("highscore", 0));

        // Recolouring cup 2 to green makes the ball caught there take the green type.
        Scene.Cups[1].SetCupTypeTo(BallBehaviour.ColorTypes.Green);
        Run("enter 2 emptycup", "catch 2 2");
        Assert.Equal(BallBehaviour.ColorTypes.Green, Scene.Balls[1].BallType);
    }

    [Fact]
    public void AnEmptyCupIsLostAtTheCheckAndAllLostEndsTheRun()
    {
        Start();
        // Cup 1 caught a ball between its emptycup and checkempty entries, so the check keeps it.
        // Cup 2 catches none, so it is lost and sounds the cup lost clip from its own source.
        Run("press ButtonGame", "wait 10", "enter 1 emptycup", "catch 1 1", "enter 1 checkempty");
        Assert.False(Scene.Cups[0].IsLost);

        Run("enter 2 emptycup", "enter 2 checkempty");
        Assert.True(Scene.Cups[1].IsLost);
        Assert.Contains(AudioSource.played, source => source.name == "Cup 2" && source.clip.name == "cup lost");

        // Cup 1 is passed again without a catch, so this loop loses it along with cups 3 and 4;
        // with cup 2 that makes four lost cups, which ends the run.
        foreach (string cup in new[] { "1", "3", "4" })
            Run("enter " + cup + " emptycup", "enter " + cup + " checkempty");
        Assert.Equal(States.GameOver, State);
    }

    [Fact]
    public void LevelsRiseOnTheTimerAfterTheStartDelay()
    {
        Start();
        // The level is still 1 after 28 seconds of waiting and 2 by 30. The new level speeds the
        // cup animation to 1.1 and stores 1 as the highest level, one below the shown number. By
        // 40 seconds level 3 has turned the first cup green.
        Run("press ButtonGame", "wait 28");
        Assert.Equal("Level 1", Label("Level Label"));

        Run("wait 2");
        Assert.Equal("Level 2", Label("Level Label"));
        Assert.Equal(1.1f, Scene.Cups[0].animation["CupMove"].speed, 3);
        Assert.Equal(1, PlayerPrefs.GetInt("highestLevel", 0));

        Run("wait 10");
        Assert.Equal("Level 3", Label("Level Label"));
        Assert.Equal(BallBehaviour.ColorTypes.Green, Scene.Cups[0].CupType);
    }

    [Fact]
    public void PauseFreezesTimeAndContinueResumes()
    {
        Start();
        Run("press ButtonGame", "wait 2", "press ButtonPause");
        // Exact equality holds because RunFrame adds timeScale/FrameRate each frame, so Time.time
        // can stay put only while the pause holds timeScale at 0. The falling balls stay as they
        // were.
        float pausedAt = Time.time;
        Run("wait 2");
        Assert.Equal(States.Pause, State);
        Assert.True(Shown(2));
        Assert.Equal(pausedAt, Time.time);
        Assert.Equal(new[] { 1, 2, 3 }, Falling());

        Run("press ButtonContinue");
        Assert.Equal(States.Game, State);
        Assert.False(Shown(2));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void RestartResetsTheSystemsAndPlaysAgain()
    {
        Start();
        // Restart clears the score, brings the cups back to one and begins the time ramp again.
        Run("press ButtonGame", "wait 2", "enter 1 emptycup", "catch 1 1", "press ButtonRestart");
        Assert.Equal(States.Game, State);
        Assert.Equal("0", Label("Score Label"));
        Assert.Equal(1, Scene.Cups.Count(cup => cup.gameObject.activeSelf));
        Assert.True(Time.timeScale > 9.5f);

        Run("wait 2", "enter 1 emptycup");
        // Catches whichever ball Falling lists first, so the check does not depend on which number
        // is released first after the restart.
        Run("catch 1 " + Falling()[0]);
        Assert.Equal("[FFFF00]+1[-] ", Scene.Cups[0].GetComponent<UILabel>().text);
    }

    [Fact]
    public void MenuStopsTheGameSystems()
    {
        Start();
        // Going to the menu from the pause disables both activators and leaves no ball falling.
        Run("press ButtonGame", "wait 2", "press ButtonPause", "press ButtonMenu");
        Assert.True(Shown(0));
        Assert.False(Shown(1) || Shown(2) || Shown(3));
        Assert.False(BallActivator.Instance.enabled);
        Assert.False(CupActivator.Instance.enabled);
        Assert.Empty(Falling());
    }

    [Fact]
    public void GameOverShowsAnAdSubmitsTheScoreAndClearsTheCups()
    {
        Start();
        Run("press ButtonGame", "wait 2", "enter 1 emptycup", "catch 1 1");
        // Game over logs an interstitial ad and the score submission, and empties the cup tallies.
        // The rewarded ad then continues the run, and the next catch writes a fresh +1 tally.
        LoseAllBalls();
        Assert.True(Shown(3));
        Assert.Contains("Interstitial ad shown", Log.ToString());
        Assert.Contains("Player score sent!", Log.ToString());
        Assert.Equal("", Scene.Cups[0].GetComponent<UILabel>().text);

        // The tally starts again after the run goes on.
        Run("press ButtonRewardedAd", "wait 1", "enter 1 emptycup");
        Run("catch 1 " + Falling()[0]);
        Assert.Equal("[FFFF00]+1[-] ", Scene.Cups[0].GetComponent<UILabel>().text);
    }

    [Fact]
    public void AFinishedRewardedVideoContinuesTheRun()
    {
        Start();
        Run("press ButtonGame");
        LoseAllBalls();
        // A finished rewarded video brings every ball back and restarts with one cup.
        Run("press ButtonRewardedAd");
        Assert.Equal(States.Game, State);
        Assert.True(Scene.Balls.All(ball => ball.gameObject.activeSelf));
        Assert.Equal(1, Scene.Cups.Count(cup => cup.gameObject.activeSelf));
    }

    [Fact]
    public void RemoveAdsFailsUnpaidAndHidesTheButtonsWhenPaid()
    {
        Start();
        // Before paying, the purchase fails with a log line and every UIButton stays active.
        // MarkPaidForTest then marks the remove_ads product paid, so the next press hides them,
        // and Restart shows that the hiding holds.
        Run("press ButtonRemoveAds");
        Assert.Contains("IN APP PURCHASE FAILED: remove_ads", Log.ToString());
        Assert.All(Resources.FindObjectsOfTypeAll<UIButton>(), button => Assert.True(button.gameObject.activeSelf));

        UM_InAppPurchaseManager.MarkPaidForTest(IAPManager.skuRemoveAds, true);
        Run("press ButtonRemoveAds");
        Assert.All(Resources.FindObjectsOfTypeAll<UIButton>(), button => Assert.False(button.gameObject.activeSelf));
        Restart();
        Assert.All(Resources.FindObjectsOfTypeAll<UIButton>(), button => Assert.False(button.gameObject.activeSelf));
    }

    [Fact]
    public void TheLeaderboardShowsTheSubmittedScore()
    {
        Start();
        // Two catches in cup 1 make the score 2, which the leaderboard reports once the run has
        // ended.
        Run("press ButtonGame", "wait 2", "enter 1 emptycup", "catch 1 1", "catch 1 2");
        LoseAllBalls();
        Run("press ButtonLeaderboards");
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: best score 2", Log.ToString());
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        Start();
        Run("press ButtonFacebook", "press ButtonTwitter", "press ButtonWebsite");
        Assert.Contains("OpenURL: http://www.facebook.com/examplestudio", Log.ToString());
        Assert.Contains("OpenURL: http://www.twitter.com/ExampleStudio", Log.ToString());
        Assert.Contains("OpenURL: http://www.studio.example", Log.ToString());
    }

    [Fact]
    public void MusicTogglesAndTheChoiceHolds()
    {
        Start();
        // Toggling music mutes only the music source and paints its background OffColor. The
        // choice survives Restart, and a second toggle unmutes it and restores OnColor.
        Run("toggle music");
        Assert.True(Scene.MusicSource.mute);
        Assert.Equal(Scene.OffColor, Scene.MusicBackground.color);

        Restart();
        Assert.False(Scene.MusicOn.value);
        Assert.Equal(Scene.OffColor, Scene.MusicBackground.color);

        Run("toggle music");
        Assert.False(Scene.MusicSource.mute);
        Assert.Equal(Scene.OnColor, Scene.MusicBackground.color);
    }

    [Fact]
    public void SoundsToggleMutesEverySourceButTheMusic()
    {
        Start();
        // With sounds toggled off, neither the catch nor the bump plays any source, while the
        // music source stays unmuted. Toggling back on lets the bump sound.
        Run("toggle sounds", "press ButtonGame", "wait 2", "enter 1 emptycup", "catch 1 1", "bump 2 3");
        Assert.Empty(AudioSource.played);
        Assert.False(Scene.MusicSource.mute);

        Run("toggle sounds", "bump 2 3");
        Assert.NotEmpty(AudioSource.played);
    }

    [Fact]
    public void AFastHitSoundsAndASlowOneDoesNot()
    {
        Start();
        // A bump of 3 plays one hit sound with pitch between 0.8 and 1. The played list keeps
        // every source until cleared, so it is cleared by hand; a bump of 1 is then too slow to
        // sound.
        Run("bump 1 3");
        AudioSource hit = Assert.Single(AudioSource.played);
        Assert.InRange(hit.pitch, 0.8f, 1f);

        AudioSource.played.Clear();
        Run("bump 1 1");
        Assert.Empty(AudioSource.played);
    }

    [Fact]
    public void BackQuitsFromAnyState()
    {
        Start();
        Run("press ButtonGame", "press ButtonPause", "back");
        // Back from the pause sets Engine.quit, after which RunFrame runs no more frames.
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TheUiViewportFollowsItsCorners()
    {
        Start();
        Rect rect = Scene.UICamera.rect;
        // The layout values are floats, so they are compared within 0.001 rather than exactly.
        Assert.Equal(new[] { 0f, 0.1f, 1f, 0.8f, 0.8f }, new[] { rect.x, rect.y, rect.width, rect.height, Scene.UICamera.orthographicSize },
            (a, b) => System.Math.Abs(a - b) < 0.001f);
    }
}
