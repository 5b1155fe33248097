/*
 * Each test opens a scene in the save folder that GameTest creates and deletes, advances simulated
 * time with "wait", clicks buttons by name and checks the host's "show" listing of visible UI.
 * Lose and ToResult bring a round to the continue offer or to the result screen. The ad outcome,
 * ad readiness and network state are set through Advertisement.SimulateResult,
 * Advertisement.SimulateReady and Application.internetReachability. What the game reports to the
 * ranking service is read back with LobiService.ScoreOf.
 */
using System.Linq;
using Kayac.Lobi.SDK;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The continue with an ad, the result's ad reward and pause, through the Main scene and the host's commands.
public class ContinuePauseTests : GameTest
{
    static PuzzleSystemManager Psm => PuzzleSystemManager.Instance;
    static UserDto User => UserModel.Instance.GetUserDto();
    /// <summary>
    /// Seed 1 and DataDir keep every run of a test on the same random sequence and inside the
    /// folder GameTest removes.
    /// </summary>
    void Open(string scene = "Main") => Host.Start(scene, 1, DataDir);
    /// <summary>
    /// One non-empty line of the "blocks" listing per block on the field.
    /// </summary>
    static int BlockCount() => Host.Do("blocks").Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Length;
    static EnergyBar Bar(string path) => Host.Find(path).GetComponent<EnergyBar>();
    /// <summary>
    /// Reads the private stateMachine field through EngineHost.Get and calls its GetStateKey by
    /// reflection, so a test can check the manager's state name.
    /// </summary>
    static string StateOf(object c)
    {
        var sm = EngineHost.Get(c, "stateMachine");
        return sm.GetType().GetMethod("GetStateKey").Invoke(sm, null).ToString();
    }

    // Drops a fixed block into the dead zone and runs the kill camera to its end.
    static void Lose()
    {
        // Eight seconds lets blocks be thrown and land; without a fixed block, First throws.
        Host.Do("wait 8");
        var go = Host.All().First(o => o.tag == "Block" && o.GetComponent<BlockController>().FixedFlag);
        go.transform.position = new Vector3(0, -7.5f, 0);
        // Seven seconds runs the kill camera to its end, which leaves the continue offer open.
        Host.Do("wait 7");
    }

    static void ToResult(int playsBefore)
    {
        // The round adds one play, so a value of 3 makes this the fourth play, as the first ad
        // test asserts.
        User.totalPlay = playsBefore;
        Lose();
        Host.Do("click GameOverButton");
        Host.Do("wait 3");
    }

    [Fact]
    public void AFinishedAdContinuesWithOneLifeAndATenSecondRespawnPause()
    {
        Open();
        Lose();
        var countdown = Bar("ContinuePanel/Countdown");
        int before = countdown.valueCurrent;
        Host.Do("wait 3");
        // Three seconds should lower the bar by about 30; the range allows one tenth either way
        // for frame steps.
        Assert.InRange(before - countdown.valueCurrent, 29, 31);   // tenths of real seconds
        Host.Do("click ContinueButton");
        Assert.Equal(1, Advertisement.ShowCount);
        // A finished ad reports one movie play to the ranking service.
        Assert.Equal(1, LobiService.ScoreOf("movieplaycount"));
        var show = Host.Do("show");
        Assert.Contains("Canvas/ContinuePanel/ResumeButton [button]", show);
        Assert.DoesNotContain("ContinueButton", show);
        Assert.Contains("Canvas/RespawnLimit/Panel/Message", show);

        int n = BlockCount();
        Host.Do("click ResumeButton");
        // 0.6 s gives the continue panel time to close.
        Host.Do("wait 0.6");
        Assert.DoesNotContain("ContinuePanel", Host.Do("show"));
        Assert.Equal(1, Psm.LimitLife);
        Assert.Equal("GAME", StateOf(Psm));
        // 0.6 + 8.8 = 9.4 s after the resume click, which is still inside the ten-second respawn
        // pause, so no block has been added yet.
        Host.Do("wait 8.8");
        Assert.Equal(n, BlockCount());
        Assert.InRange(Bar("RespawnLimit/Panel/Countdown").valueCurrent, 4, 6);
        // At 10.1 s the pause is over and exactly one new block has been thrown.
        Host.Do("wait 0.7");
        Assert.Equal(n + 1, BlockCount());
        Host.Do("wait 0.6");
        Assert.DoesNotContain("RespawnLimit", Host.Do("show"));

        // One continue a round: the next loss goes straight to game over.
        Lose();
        show = Host.Do("show");
        Assert.Contains("Canvas/GameOverPanel/Message", show);
        Assert.DoesNotContain("ContinueButton", show);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ASkippedAdGrantsNothingAndWithoutAdOnlyTheNetworkGrantsTheContinue()
    {
        Open();
        Lose();
        Advertisement.SimulateResult = ShowResult.Skipped;
        Host.Do("click ContinueButton");
        Assert.Equal(1, Advertisement.ShowCount);
        // A skipped ad reports nothing, so no movie play count exists at all.
        Assert.Null(LobiService.ScoreOf("movieplaycount"));
        int left = Bar("ContinuePanel/Countdown").valueCurrent;
        // Eleven seconds is longer than the continue countdown, so the panel is still open only
        // because the countdown was stopped.
        Host.Do("wait 11");
        var show = Host.Do("show");
        Assert.Contains("Canvas/ContinuePanel/ContinueButton [button]", show);   // stopped, not timed out
        Assert.DoesNotContain("ResumeButton", show);
        Assert.DoesNotContain("RespawnLimit", show);
        Assert.Equal(left, Bar("ContinuePanel/Countdown").valueCurrent);

        Advertisement.SimulateReady = false;   // no ad, offline: nothing
        Host.Do("click ContinueButton");
        Assert.DoesNotContain("ResumeButton", Host.Do("show"));
        // With the network reachable and no ad ready, the click grants the continue. ShowCount
        // stays at the 1 from the skipped ad, which shows no ad was played.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Host.Do("click ContinueButton");
        Assert.Contains("Canvas/ContinuePanel/ResumeButton [button]", Host.Do("show"));
        Assert.Equal(1, Advertisement.ShowCount);
    }

    [Fact]
    public void TheResultsAdGivesEightHundredCoinsAndOpensTheDialog()
    {
        Open();
        ToResult(3);
        // Three plays set before the round plus this round give four.
        Assert.Equal(4, User.totalPlay);
        Assert.Contains("Canvas/ResultPanel/AdsButton [button]", Host.Do("show"));
        int coins = User.gameMoney;
        Host.Do("click AdsButton");
        Host.Do("wait 0.5");
        // The reward of 800 coins is credited within half a second of the click.
        Assert.Equal(coins + 800, User.gameMoney);
        var show = Host.Do("show");
        Assert.DoesNotContain("AdsButton", show);
        Assert.Contains("Canvas/AdsDialog/Window/Message", show);
        Host.Do("click CloseButton");
        Host.Do("wait 0.5");
        Assert.DoesNotContain("AdsDialog", Host.Do("show"));

        // Home reads the coins from the save file, so this checks that the reward was written.
        Open("Home");   // saved
        Assert.Contains($"Canvas/GameMoney/Value: \"{coins + 800}\"", Host.Do("show"));
    }

    [Fact]
    public void TheAdButtonShowsOnlyOnTheFourthPlayAndASkippedAdPaysNothing()
    {
        Open();
        // A value of 2 makes this round the third play, which shows no ad button.
        ToResult(2);
        Assert.DoesNotContain("AdsButton", Host.Do("show"));
        Host.Do("click RetryButton");
        Host.Do("wait 3");
        // Retry reloaded Main, and the count is set again so this round is the fourth play.
        ToResult(3);
        Assert.Contains("Canvas/ResultPanel/AdsButton [button]", Host.Do("show"));
        Advertisement.SimulateResult = ShowResult.Skipped;
        int coins = User.gameMoney;
        Host.Do("click AdsButton");
        Host.Do("wait 0.5");
        Assert.Equal(coins, User.gameMoney);
        var show = Host.Do("show");
        // After a skipped ad the button stays available and no dialog opens.
        Assert.Contains("Canvas/ResultPanel/AdsButton [button]", show);
        Assert.DoesNotContain("AdsDialog", show);
    }

    [Fact]
    public void PauseStopsTimeAndResumeRetryAndHomeWork()
    {
        Open();
        Host.Do("wait 8");
        var block = Host.All().First(o => o.tag == "Block" && o.GetComponent<BlockController>().FixedFlag);
        // Starts a swipe on the fixed block's screen position. One frame is enough for the manager
        // to record the block as the start of a line.
        EasyTouch.RaiseSwipeStart(Camera.main.WorldToScreenPoint(block.transform.position));
        EngineHost.Frame();
        Assert.Single(Psm.BlockData);   // a line half drawn

        Host.Do("click PauseButton");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("Canvas/PausePanel/PauseResume [button]", Host.Do("show"));
        var snapshot = Host.Do("blocks");
        Host.Do("wait 3");
        // With timeScale 0, three seconds of waiting moves no block.
        Assert.Equal(snapshot, Host.Do("blocks"));
        Host.Do("click PauseResume");
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("PausePanel", Host.Do("show"));
        // Resuming discards the half-drawn line.
        Assert.Empty(Psm.BlockData);

        var old = Psm;
        Host.Do("click PauseButton");
        Host.Do("click PauseRetry");
        Host.Do("wait 3");
        Assert.Equal("Main", Application.loadedLevelName);
        // Retry reloads Main, so a new manager instance replaces the old one and the time scale is
        // back to 1.
        Assert.NotSame(old, Psm);
        Assert.Equal(1f, Time.timeScale);

        Host.Do("click PauseButton");
        Host.Do("click PauseHome");
        Host.Do("wait 3");
        // Home also restores the time scale that pause set to 0.
        Assert.Equal("Home", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PauseActionsOutsidePauseDoNothing()
    {
        Open();
        Host.Do("wait 3");
        var old = Psm;
        PauseController.Instance.Retry();
        PauseController.Instance.Home();
        // Setting an unusual time scale shows that Resume outside a pause leaves it alone instead
        // of forcing it to 1.
        Time.timeScale = 0.5f;
        PauseController.Instance.Resume();
        Assert.Equal(0.5f, Time.timeScale);
        Host.Do("wait 3");
        Assert.Equal("Main", Application.loadedLevelName);
        // The same manager after three seconds means neither Retry nor Home reloaded a scene.
        Assert.Same(old, Psm);
    }
}
