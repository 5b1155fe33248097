/*
 * Each instance plays Main in its own temporary folder, which Dispose deletes after resetting the
 * engine. Blocks parses the host's "blocks" listing into B records. Chain searches the fixed
 * blocks for a same-sprite path, WaitForChain advances time until one exists, and Drag sends its
 * ids to the host's drag command. Tests then compare score, coins, combo, skill, respawn timing,
 * loss handling and the saved result with the selected character's master values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The puzzle round (Main scene) driven through the example's builder and the host's commands.
[Collection("Engine")]
public class MainTests : IDisposable
{
    /// <summary>
    /// Sprite stands for the block's colour; Fixed is true when the listing line has a fifth word.
    /// </summary>
    record B(int Id, float X, float Y, string Sprite, bool Fixed);

    readonly string dir = Path.Combine(Path.GetTempPath(), "main-test-" + Guid.NewGuid().ToString("N"));
    void Open(string scene = "Main", int seed = 1) => Host.Start(scene, seed, dir);
    public void Dispose() { EngineHost.Reset(); if (Directory.Exists(dir)) Directory.Delete(dir, true); }

    static PuzzleSystemManager Psm => PuzzleSystemManager.Instance;
    static UserDto User => UserModel.Instance.GetUserDto();

    /// <summary>
    /// A line has the form "#id x,y sprite" with an optional extra word. For example, "#12
    /// 0.5,-1.25 s1 fixed" gives B(12, 0.5, -1.25, "s1", true). The first character of the id is
    /// dropped, and the numbers are parsed invariantly so that '.' is the decimal point.
    /// </summary>
    static List<B> Blocks() => Host.Do("blocks").Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l =>
    {
        var p = l.Split(' '); var xy = p[2].Split(',');
        return new B(int.Parse(p[0].Substring(1)), float.Parse(xy[0], CultureInfo.InvariantCulture),
            float.Parse(xy[1], CultureInfo.InvariantCulture), p[3], p.Length > 4);
    }).ToList();

    // A path of n fixed blocks of one colour, each closer than the reach (1.7) to the one before.
    static List<B> Chain(int n)
    {
        // Blocks at or below y -4, the bottom of the frame, are left out.
        var fixedBlocks = Blocks().Where(b => b.Fixed && b.Y > -4).ToList();
        // Depth-first search: extends the path with an unused block of the same sprite closer than
        // 1.7 to the last one, backtracks on dead ends, and returns the first path of length n or
        // null.
        List<B> Walk(List<B> path)
        {
            if (path.Count == n) return path;
            var last = path[^1];
            foreach (var b in fixedBlocks.Where(b => b.Sprite == last.Sprite && !path.Contains(b) && Dist(b, last) < 1.7f))
                if (Walk(path.Append(b).ToList()) is List<B> found) return found;
            return null;
        }
        // Every fixed block is tried as a start; the result is null when no chain exists.
        return fixedBlocks.Select(b => Walk(new List<B> { b })).FirstOrDefault(p => p != null);
    }
    static float Dist(B a, B b) => (float)Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));

    static List<B> WaitForChain(int n, float step = 1)
    {
        // Up to 60 steps; with the default step of 1 s, that is 60 s of game time before it
        // throws.
        for (int i = 0; i < 60; i++) { Host.Do("wait " + step.ToString(CultureInfo.InvariantCulture)); if (Chain(n) is List<B> c) return c; }
        throw new Exception("no chain of " + n);
    }
    static string Drag(IEnumerable<B> chain) => Host.Do("drag " + string.Join(" ", chain.Select(b => "#" + b.Id)));

    // Puts the first thrown block into the dead zone and runs the kill camera to its end.
    static void Lose()
    {
        var go = Host.All().First(o => o.tag == "Block" && o.GetComponent<BlockController>().FixedFlag);
        go.transform.position = new Vector3(0, -7.5f, 0);
        Host.Do("wait 0.1");
        // A tenth of a second after the block reaches y -7.5, the loss has slowed time to 0.2 and
        // the kill camera exists.
        Assert.Equal(0.2f, Time.timeScale);
        Assert.NotNull(Host.Find("KillCamera"));
        Host.Do("wait 7");
    }

    [Fact]
    public void StartFromHomePlaysWithTheFocusedCharacter()
    {
        Open("Home");
        var focused = CharacterHomeUIController.Instance.FocusMasterCharacterDto;
        // The focused character differs from the selected one, so the test can show that Start
        // uses the focused character.
        Assert.NotEqual(GameSystemManager.Instance.SelectCharacterId, focused.id);
        Host.Do("click StartButton");
        Host.Do("wait 4");
        Assert.Equal("Main", Application.loadedLevelName);
        Assert.Equal(focused.id, Psm.SelectMasterCharacterDto.id);
        Assert.Equal(focused.skillGaugeValue, Host.Find("SkillGauge").GetComponent<EnergyBar>().valueMax);
    }

    [Fact]
    public void ReadyThenBlocksAreThrownIntoTheFrameAtTheRespawnInterval()
    {
        Open();
        Assert.Contains("Canvas/ReadyPanel/Message", Host.Do("show"));
        // The ready panel is gone by 2.1 s with no blocks yet. The first block is in by 3.6 s and
        // the second 1.5 s later.
        Host.Do("wait 2.1");
        Assert.DoesNotContain("ReadyPanel", Host.Do("show"));
        Assert.Empty(Blocks());
        Host.Do("wait 1.5");
        var first = Assert.Single(Blocks());
        Assert.True(first.X < 0 && first.Y == 4, "a new block slides in at the top left");
        Host.Do("wait 1.5");
        Assert.Equal(2, Blocks().Count);
        Host.Do("wait 12");
        // Stopping respawn and waiting 3 s lets every thrown block land before positions are
        // checked.
        RespawnPointController.Instance.Stop();
        Host.Do("wait 3");
        var landed = Blocks();
        Assert.True(landed.Count >= 8);
        Assert.All(landed, b => Assert.True(b.Fixed && b.X > -2.6f && b.X < 2.6f && b.Y > -4 && b.Y < 2, $"{b} landed in the frame"));

        // The interval follows the respawn table by cleared blocks (more than 30: 1.2 s).
        RespawnPointController.Instance.Play();
        // 31 cleared blocks selects the table row above 30. After 1.6 s the private _maxVal, read
        // through EngineHost.Get, holds its 1.2 s interval.
        Psm.TotalBlockClearNumber = 31;
        Host.Do("wait 1.6");
        Assert.Equal(1.2f, (float)EngineHost.Get(RespawnPointController.Instance, "_maxVal"));
    }

    [Fact]
    public void ChainClearsTheBlocksAndAddsScoreCoinsAndCombo()
    {
        Open();
        var chain = WaitForChain(4);
        var chara = Psm.SelectMasterCharacterDto;
        Drag(chain);
        Host.Do("wait 0.5");
        var ids = Blocks().Select(b => b.Id).ToList();
        Assert.DoesNotContain(ids, id => chain.Any(c => c.Id == id));
        // The test's expectation for four blocks: with baseScore 2 it is 200 + 300 = 500 points,
        // and coins are four times baseCoin. The skill value rises by one per block.
        int score = (int)(chara.baseScore * 100 + (chara.baseScore + 1) * 100), coins = (int)(4 * chara.baseCoin);
        Assert.Equal(score, Psm.Score);
        Assert.Equal(coins, Psm.GivingCoinValue);
        Assert.Equal(1, Psm.Combo);
        Assert.Equal(4, Psm.SkillValue);
        var show = Host.Do("show");
        Assert.Contains($"Canvas/Score/Value: \"{score}\"", show);
        Assert.Contains($"Canvas/Coin/Value: \"{coins}\"", show);
        Assert.Contains("Canvas/Combo/Value: \"1\"", show);
        Assert.Equal(4, Host.Find("SkillGauge").GetComponent<EnergyBar>().valueCurrent);
    }

    [Fact]
    public void ShortMixedOrFarChainsAreCancelledAndDraggingBackUndoesTheLastLink()
    {
        Open();
        var chain = WaitForChain(3);
        var other = Blocks().First(b => b.Fixed && b.Sprite != chain[0].Sprite);
        // Each of these drags is cancelled: two blocks are too few, a block of another colour
        // breaks the link, and stepping back onto chain[1] drops chain[2], leaving two.
        Drag(chain.Take(2));                                   // too short
        Drag(new[] { chain[0], chain[1], other });             // another colour does not link
        Drag(new[] { chain[0], chain[1], chain[2], chain[1] }); // back onto the previous block: two left
        Host.Do("wait 0.5");
        Assert.Equal(0, Psm.Score);
        Assert.True(chain.All(c => Blocks().Any(b => b.Id == c.Id)));
        Assert.Empty(Psm.BlockData);

        // Undo, then forward again: the chain clears.
        Drag(new[] { chain[0], chain[1], chain[2], chain[1], chain[2] });
        Host.Do("wait 0.5");
        Assert.True(Psm.Score > 0);
        Assert.DoesNotContain(Blocks(), b => chain.Any(c => c.Id == b.Id));
    }

    [Fact]
    public void ComboRisesWithinTheWindowAndLapsesAfterIt()
    {
        Open();
        Drag(WaitForChain(3));
        int first = Psm.Score;
        Host.Do("wait 0.5");
        // Quarter-second steps search often, so the second chain is dragged while the combo window
        // is still open.
        Drag(WaitForChain(3, 0.25f));
        Assert.Equal(2, Psm.Combo);
        // The second clear doubles the first and adds one percent of it rounded down; a first
        // score of 300 gives 600 + 3 = 603.
        Assert.Equal(first * 2 + (int)Math.Floor(first * 0.01f), Psm.Score);
        Host.Do("wait 0.1");
        Assert.Contains("Canvas/Combo/Value: \"2\"", Host.Do("show"));

        // The window is the combo table's (3 s below combo 5), counted while the round is in play.
        ScoreController.Instance.BeginCombo();
        Host.Do("wait 2.9");
        Assert.Equal(3, Psm.Combo);
        Host.Do("wait 0.2");
        Assert.Equal(0, Psm.Combo);
        Assert.Contains("Canvas/Combo/Value: \"\"", Host.Do("show"));
    }

    [Fact]
    public void BlockInTheDeadZoneCostsTheLifeAndOpensTheContinueOffer()
    {
        Open();
        Host.Do("wait 8");
        Lose();
        // When the kill camera ends, time is back to 1, the camera is gone and the life is spent.
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Host.Find("KillCamera"));
        Assert.Equal(0, Psm.LimitLife);
        var show = Host.Do("show");
        Assert.Contains("Canvas/ContinuePanel/ContinueButton [button]", show);
        Assert.Contains("Canvas/ContinuePanel/GameOverButton [button]", show);
        int n = Blocks().Count;
        Host.Do("wait 3");
        // No new blocks are thrown while the offer is open.
        Assert.Equal(n, Blocks().Count);   // no new blocks while the offer is open
    }

    [Fact]
    public void ContinueTimeoutEndsTheRoundAndTheResultIsSaved()
    {
        Open();
        Drag(WaitForChain(4));
        Host.Do("wait 1");
        int score = Psm.Score, coins = Psm.GivingCoinValue;
        // The bonus is computed before the loss from the score and the character's bonusScore.
        int bonus = ScoreModel.Instance.GetBonusScore(score, Psm.SelectMasterCharacterDto.bonusScore);
        Lose();
        // 10.2 s runs the continue countdown out, which ends the round with game over.
        Host.Do("wait 10.2");
        Assert.Contains("Canvas/GameOverPanel/Message: \"GAME OVER\"", Host.Do("show"));
        Host.Do("wait 2");
        // Two seconds later the result is saved: the new save's 10000 coins plus the round's
        // coins, one play, and a best score of score plus bonus.
        Assert.Equal(10000 + coins, User.gameMoney);
        Assert.Equal(1, User.totalPlay);
        Assert.Equal(score + bonus, User.bestScore);
        // Six seconds lets the result count-up finish.
        Host.Do("wait 6");
        var show = Host.Do("show");
        Assert.Contains($"Canvas/ResultPanel/Frame/ResultScore: \"{score + bonus}\"", show);
        Assert.Contains($"Canvas/ResultPanel/Frame/BestScore: \"{score + bonus}\"", show);
        Assert.Contains($"Canvas/ResultPanel/Frame/ResultCoin: \"{coins}\"", show);
        // the count-up has finished and does not start again
        for (int i = 0; i < 6; i++) { Host.Do("wait 0.5"); Assert.Contains($"ResultScore: \"{score + bonus}\"", Host.Do("show")); }

        // Home shows the coins; a fresh run reads them from the save.
        Host.Do("click HomeButton");
        Host.Do("wait 3");
        Assert.Equal("Home", Application.loadedLevelName);
        Assert.Contains($"Canvas/GameMoney/Value: \"{10000 + coins}\"", Host.Do("show"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void GameOverButtonEndsTheRoundAndRetryStartsANewOne()
    {
        Open();
        Host.Do("wait 8");
        Lose();
        // GameOverButton ends the round without waiting for the countdown.
        Host.Do("click GameOverButton");
        Host.Do("wait 3");
        Assert.Contains("Canvas/ResultPanel/RetryButton [button]", Host.Do("show"));
        Assert.Equal(1, User.totalPlay);
        Host.Do("click RetryButton");
        Host.Do("wait 3");
        Assert.Equal("Main", Application.loadedLevelName);
        // Retry reloads Main with the life restored and the ready panel shown again.
        Assert.Equal(1, Psm.LimitLife);
        Assert.Contains("Canvas/ReadyPanel/Message", Host.Do("show"));
    }
}
