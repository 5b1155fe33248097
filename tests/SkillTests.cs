/*
 * Each test starts the game in its own save folder and runs the round by simulated seconds through
 * Host commands. It reads the private state machine and PuzzleSystemManager fields to check what a
 * skill did to blocks, score, coins and counters. Blocks are found by tag and name prefix and
 * addressed by world position in drag and tap commands. WaitForChain and DragScore find and clear
 * a three-block chain and compare its score with ChainScore's copy of the scoring rule.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Skills, bomb blocks, the shake button and the music pitch, through the Main scene and Host commands.
[Collection("Engine")]
public class SkillTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "skill-test-" + Guid.NewGuid().ToString("N"));
    public void Dispose() { EngineHost.Reset(); if (Directory.Exists(dir)) Directory.Delete(dir, true); }

    static PuzzleSystemManager Psm => PuzzleSystemManager.Instance;
    /// <summary>
    /// Positions use the invariant culture, so host commands always get a dot as the decimal mark.
    /// </summary>
    static readonly CultureInfo inv = CultureInfo.InvariantCulture;

    // The round with the given character, as Home's Start button leaves it chosen.
    void Open(int chara)
    {
        // Starting at Home and then loading Main lets the character id be set first.
        Host.Start("Home", 1, dir);
        GameSystemManager.Instance.SelectCharacterId = chara;
        EngineHost.LoadScene("Main");
        EngineHost.Frame();
    }

    static string RoundState()
    {
        // stateMachine is private and generic, so the field and its GetStateKey method are reached
        // by reflection.
        var sm = EngineHost.Get(Psm, "stateMachine");
        return sm.GetType().GetMethod("GetStateKey").Invoke(sm, null).ToString();
    }

    /// <summary>
    /// An empty prefix matches every block and bomb block.
    /// </summary>
    static List<GameObject> Blocks(string name) => Host.All().Where(o => (o.tag == "Block" || o.tag == "BombBlock") && o.name.StartsWith(name)).ToList();
    static BlockController C(GameObject o) => o.GetComponent<BlockController>();
    static string At(GameObject o) => o.transform.position.x.ToString(inv) + "," + o.transform.position.y.ToString(inv);
    static Bounds Box(GameObject o) => o.GetComponent<Collider2D>().bounds;
    /// <summary>
    /// A block counts as cleared whether it was destroyed or only deactivated.
    /// </summary>
    static bool Gone(GameObject o) => o == null || !o.activeInHierarchy;

    // Let blocks pile up, fill the gauge with the debug button and press the skill button.
    static void Skill()
    {
        // Twelve seconds let blocks pile up for the skill; the button stays hidden until the gauge
        // is full.
        Host.Do("wait 12");
        Assert.DoesNotContain("SkillButton", Host.Do("show"));
        Host.Do("click SkillMaxButton");
        Assert.Contains("Canvas/SkillButton [button]", Host.Do("show"));
        Host.Do("click SkillButton");
        Assert.Equal("SKILL_EFFECT", RoundState());
        Assert.DoesNotContain("SkillButton", Host.Do("show"));
    }

    static void BackInGame(float wait)
    {
        Host.Do("wait " + wait.ToString(inv));
        Assert.Equal("GAME", RoundState());
        // The gauge is back at 0 and the skill was used once.
        Assert.Equal(0, Psm.SkillValue);
        Assert.Equal(1, Psm.SkillBootCount);
        Assert.Empty(EngineHost.Errors);
    }

    // The score of a cleared chain whose blocks count baseSum in all (ScoreModel's rule at combo 1).
    static int ChainScore(float baseSum)
    {
        float total = 0;
        // With baseScore 2 and a sum of 5, i runs 0..2 and the total is (2+3+4)*100 = 900; a sum
        // below 3 scores 0.
        for (int i = 0; i <= baseSum - 3; i++) total += (Psm.SelectMasterCharacterDto.baseScore + i) * 100;
        return (int)Math.Floor(total);
    }

    // Drags through the chain: its blocks are gone; returns the score it added.
    static int DragScore(List<GameObject> chain)
    {
        int score = Psm.Score;
        // Each block's position becomes one point of a single drag path.
        Host.Do("drag " + string.Join(" ", chain.Select(At)));
        Host.Do("wait 0.5");
        Assert.All(chain, o => Assert.True(Gone(o)));
        return Psm.Score - score;
    }

    // Waits for three fixed blocks that `ok` accepts, each link of one colour (rainbow fits any) and within the larger reach of the two.
    static List<GameObject> WaitForChain(Func<List<GameObject>, bool> ok)
    {
        // Rainbow blocks (blockType 3) link to any colour, and the larger reach of the pair
        // counts, so a big block links farther.
        bool Link(GameObject a, GameObject b) => a != b && (C(a).spriteNumber == C(b).spriteNumber || C(a).blockType == 3 || C(b).blockType == 3)
            && Vector2.Distance(a.transform.position, b.transform.position) < Math.Max(C(a).distance, C(b).distance);
        // Up to 40 tries half a second apart, 20 simulated seconds, before giving up.
        for (int i = 0; i < 40; i++, Host.Do("wait 0.5"))
        {
            var bs = Blocks("").Where(o => o.tag == "Block" && C(o).FixedFlag).ToList();
            // A path a-b-d with d other than a; Link already keeps b apart from both.
            var chain = (from a in bs from b in bs where Link(a, b) from d in bs where d != a && Link(b, d) select new List<GameObject> { a, b, d }).FirstOrDefault(ok);
            if (chain != null) return chain;
        }
        throw new Exception("no chain");
    }

    [Fact]
    public void BombSkillDropsBombsAndATappedBombClearsTheBlocksWithinItsRadius()
    {
        Open(1);
        Skill();
        // Counted as the skill starts, to show no block spawns during it.
        int spawned = Blocks("Block(").Count;
        Host.Do("wait 0.6");
        var bombs = Blocks("BombBlock");
        Assert.InRange(bombs.Count, 2, 4);
        Assert.All(bombs, b => Assert.Equal(0f, b.GetComponent<Rigidbody2D>().gravityScale));   // they hang until the appear animation ends
        Host.Do("wait 1.8");
        Assert.Equal("SKILL_EFFECT", RoundState());
        Assert.Equal(spawned, Blocks("Block(").Count);   // no new blocks during the skill
        BackInGame(1.2f);
        Assert.All(bombs, b => Assert.Equal(1f, b.GetComponent<Rigidbody2D>().gravityScale));

        // Tap the bomb with the most blocks within radius 1 (nearest point of a block's box).
        List<GameObject> Near(GameObject bomb) => Blocks("Block(").Where(o => { var b = Box(o); var p = bomb.transform.position;
            // Clamping the bomb's centre into a block's box gives the box's nearest point, so any
            // part of a block within 1 counts.
            return Vector2.Distance(new Vector2(Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y)), p) <= 1; }).ToList();
        var bomb = bombs.OrderByDescending(b => Near(b).Count).First();
        var near = Near(bomb);
        int n = near.Count, score = Psm.Score, coins = Psm.GivingCoinValue;
        Assert.True(n > 0);
        Host.Do("tap " + At(bomb));
        Host.Do("wait 1");
        Assert.True(Gone(bomb) && near.All(Gone));
        // For example, 3 blocks add 100*3*4/2 = 600 points and floor(3*0.7) = 2 coins.
        Assert.Equal(score + 100 * n * (n + 1) / 2, Psm.Score);
        Assert.Equal(coins + (int)Math.Floor(n * 0.7f), Psm.GivingCoinValue);
        // A bomb clear sets combo to 1 and counts every block as cleared by the skill.
        Assert.Equal(1, Psm.Combo);
        Assert.Equal(n, Psm.SkillEraserBlockCount);
    }

    [Fact]
    public void ColourChangeGivesTheBlocksInsideTheCircleTheColourOfSkillValue2()
    {
        Open(2);
        Skill();
        Host.Do("wait 0.7");
        var area = Box(Host.Find("ChangeColor(Clone)/Middle"));   // skillValue 2: the middle circle
        var inside = Blocks("Block(").Where(o => Box(o).Intersects(area)).ToList();
        // skillValue2 is one-based and sprite numbers zero-based, so 3 means sprite 2.
        int colour = (int)Psm.SelectMasterCharacterDto.skillValue2 - 1;
        Assert.True(inside.Count >= 3);
        // Both the stored colour number and the shown sprite change.
        Assert.All(inside, o => { Assert.Equal(colour, C(o).spriteNumber); Assert.Equal(Psm.blockSprites[colour], o.GetComponent<SpriteRenderer>().sprite); });
        BackInGame(1);
    }

    [Fact]
    public void DeleteLineClearsTheBandAddsCoinsAndScoreAndIsCountedInTheResult()
    {
        Open(3);
        Skill();
        var chara = Host.Find("GirlCharacter/Character").GetComponent<Animator>();
        var states = new List<string>();
        // Advances frame by frame, recording the character's animator state to catch the fade out
        // and back in.
        void Wait(int frames) { for (int k = 0; k < frames; k++) { EngineHost.Frame(); states.Add(chara.CurrentStateName); } }
        Wait(42);
        // Centred at (0, -3), 4.8 wide and 1.8 high.
        var band = new Bounds(new Vector3(0, -3), new Vector3(4.8f, 1.8f));   // the middle rectangle
        var inBand = Blocks("Block(").Where(o => Box(o).Intersects(band)).ToList();
        int n = inBand.Count, score = Psm.Score, coins = Psm.GivingCoinValue;
        Assert.True(n >= 3);
        Wait(60);
        Assert.All(inBand, o => Assert.True(Gone(o)));
        // Each block in the band adds 100 points and 1 coin; 5 blocks add 500 and 5.
        Assert.Equal(score + 100 * n, Psm.Score);
        Assert.Equal(coins + n, Psm.GivingCoinValue);
        Wait(30);
        BackInGame(0);
        Assert.Equal("Idle", chara.CurrentStateName);   // the character stepped out and came back
        Assert.True(states.IndexOf("FadeOut") >= 0 && states.IndexOf("FadeIn") > states.IndexOf("FadeOut"));
        Assert.Equal(n, Psm.SkillEraserBlockCount);

        // Ending the round writes the skill use and its blocks to the user row within the 3-second
        // wait.
        Psm.OnChangeUpdateGameOver();
        Host.Do("wait 3");
        var user = UserModel.Instance.GetUserDto();
        Assert.Equal(1, user.totalDeleteLineSkillCount);
        Assert.Equal(n, user.totalDeleteLineSkillEraserBlockCount);
    }

    [Fact]
    public void GaugeFullShowsTheButtonAndBigBlocksReachFourAndCountFive()
    {
        Open(4);
        Host.Do("wait 8");
        int max = Psm.SelectMasterCharacterDto.skillGaugeValue;
        // One short of full: no button, and OnSkillEffectBegin is refused, so the round stays in
        // GAME.
        Psm.SkillValue = max - 1;
        Host.Do("wait 0.1");
        Assert.DoesNotContain("SkillButton", Host.Do("show"));
        Psm.OnSkillEffectBegin();
        Assert.Equal("GAME", RoundState());
        Psm.SkillValue = max + 3;   // overshoot still reads as full
        Host.Do("wait 0.1");
        var show = Host.Do("show");
        Assert.Contains("Canvas/SkillButton [button]", show);
        Assert.Contains($"Canvas/SkillGauge = {max + 3}/{max}", show);
        Host.Do("click SkillButton");
        Host.Do("wait 0.6");
        var big = Blocks("BigBlock");
        Assert.InRange(big.Count, 1, 3);
        // A big block reaches 4 units and its box is 2 units wide.
        Assert.All(big, b => { Assert.Equal(4f, C(b).distance); Assert.Equal(2f, Box(b).size.x); });
        BackInGame(3.5f);

        // A chain through a big block, one of its links longer than a normal block's reach.
        var chain = WaitForChain(p => big.Contains(p[0]) && C(p[1]).blockType == 1 && C(p[2]).blockType == 1 && Vector2.Distance(p[0].transform.position, p[1].transform.position) > 1.7f);
        // The big block counts 5, so the sum is 7: at baseScore b the score is (b + (b+1) + ... +
        // (b+4))*100.
        Assert.Equal(ChainScore(5 + 1 + 1), DragScore(chain));
    }

    [Fact]
    public void RainbowBlocksJoinAMixedChainAndCountThree()
    {
        Open(5);
        Skill();
        Host.Do("wait 0.6");
        var rainbow = Blocks("RainbowBlock");
        Assert.InRange(rainbow.Count, 2, 4);
        // Rainbow blocks carry sprite number 9999 instead of a colour index.
        Assert.All(rainbow, o => Assert.Equal(9999, C(o).spriteNumber));
        BackInGame(2);

        // Two colours either side of a rainbow block: the chain clears.
        var chain = WaitForChain(p => rainbow.Contains(p[1]) && C(p[0]).blockType == 1 && C(p[2]).blockType == 1 && C(p[0]).spriteNumber != C(p[2]).spriteNumber);
        // The rainbow block counts 3, so the sum is 5.
        Assert.Equal(ChainScore(1 + 3 + 1), DragScore(chain));
    }

    [Fact]
    public void ShakeKnocksFixedBlocksUpButNotWhileTimeIsSlowed()
    {
        Host.Start("Main", 1, dir);
        Host.Do("wait 14");
        var waku = Host.Find("Stage/Waku");
        var fixedBlocks = Blocks("Block(").Where(o => C(o).FixedFlag).ToList();
        // Heights before the shake; at least one fixed block must rise by more than 0.2 within 0.2
        // seconds.
        var ys = fixedBlocks.ToDictionary(o => o, o => o.transform.position.y);
        Host.Do("click ShakeButton");
        Assert.NotNull(waku.GetComponent<iTween>());
        Host.Do("wait 0.2");
        Assert.Contains(fixedBlocks, o => o.transform.position.y > ys[o] + 0.2f);
        Host.Do("wait 1.5");
        // After 1.5 seconds the tween is gone and the frame is back at the origin.
        Assert.Null(waku.GetComponent<iTween>());
        Assert.Equal(Vector3.zero, waku.transform.position);

        // The kill camera's slow motion: the button does nothing.
        Blocks("Block(").First(o => C(o).FixedFlag).transform.position = new Vector3(0, -7.5f, 0);
        Host.Do("wait 0.1");
        Assert.True(Time.timeScale < 1);
        Host.Do("click ShakeButton");
        Assert.Null(waku.GetComponent<iTween>());
        // No fixed block gets an upward kick, read as vertical speed above 1.
        Assert.DoesNotContain(Blocks("Block("), o => C(o).FixedFlag && o.GetComponent<Rigidbody2D>().velocity.y > 1);
    }

    [Fact]
    public void FixedBlocksEnteringTheYellowAndRedZonesRaiseTheBgmPitch()
    {
        Host.Start("Main", 1, dir);
        // The pitch is the last word of the show output's bgm line.
        string Pitch() => Host.Do("show").Split('\n').First(l => l.StartsWith("bgm:")).Split(' ').Last();
        GameObject NextFixed(GameObject not = null)
        {
            // Polls every quarter second, up to 10 seconds, for a fixed block below y -1 other
            // than the one given.
            for (int i = 0; i < 40; i++) { var f = Blocks("Block(").FirstOrDefault(o => C(o).FixedFlag && o != not && o.transform.position.y < -1); if (f != null) return f; Host.Do("wait 0.25"); }
            throw new Exception("no fixed block");
        }
        var first = NextFixed();
        Assert.Equal("1", Pitch());   // the thrown block flew through the zones before it was fixed
        // A fixed block in the yellow zone raises the pitch to 1.2, and a second one in the red
        // zone to 1.5.
        first.transform.position = Host.Find("PitchWaku").transform.position;
        Host.Do("wait 0.05");
        Assert.Equal("1.2", Pitch());
        NextFixed(first).transform.position = Host.Find("PitchPinchWaku").transform.position;
        Host.Do("wait 0.05");
        Assert.Equal("1.5", Pitch());
    }
}
