/*
 * Checks the game rules without loading a scene. It covers ScoreModel's chain, bomb and bonus
 * formulas, and how UserModel folds a round's result and mission rewards into the user row. It
 * also covers which mission each group shows, the gacha draw, and StateMachine's enter, update and
 * exit order. Puzzle and Block build just enough of a round, and Gain zeroes the score, runs one
 * call and returns what it added.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
    // The round's manager as the Main scene holds it, playing the given character.
    static PuzzleSystemManager Puzzle(int characterId)
    {
        Manager<GameMasterDataManager>();
        Manager<SoundSystemManager>();
        // The character id has to be chosen before the manager wakes, since it reads the selected
        // character.
        Manager<GameSystemManager>().SelectCharacterId = characterId;
        var go = new GameObject("PuzzleSystemManager");
        go.tag = "GameController";
        // The object stays inactive while blockSprites is assigned, so the manager's Awake on
        // activation already sees the array; four empty slots suffice.
        go.SetActive(false);
        var psm = go.AddComponent<PuzzleSystemManager>();
        psm.blockSprites = new Sprite[4];
        go.SetActive(true);
        Assert.Empty(EngineHost.Errors);
        return psm;
    }

    static DragBlockDto Block(float baseScore)
    {
        var go = new GameObject("Block");
        // Kept inactive so no block behaviour runs; the DTO only carries the base score into the
        // rule.
        go.SetActive(false);
        go.AddComponent<BlockController>().blockBaseScore = baseScore;
        return new DragBlockDto(go, Vector2.zero);
    }

    static int Gain(PuzzleSystemManager psm, System.Action act)
    {
        psm.Score = 0;
        act();
        return psm.Score;
    }

    [Fact]
    public void ScoreModelChainBombAndBonus()
    {
        var psm = Puzzle(5);
        // Character 5's baseScore of 2 is what the worked sums below use.
        Assert.Equal(2f, psm.SelectMasterCharacterDto.baseScore);
        var s = ScoreModel.Instance;
        // chain: sum over i = 0 .. (block base sum - 3) of (baseScore + i) * 100, plus floor(that * (combo - 1) / 100)
        Assert.Equal(0, Gain(psm, () => s.AdditionalScore(new List<DragBlockDto> { Block(1), Block(1) }, 5)));
        // Sum 3 at combo 1 gives (2+0)*100 = 200. Sum 8 at combo 11 runs i = 0..5:
        // (2+3+4+5+6+7)*100 = 2700, plus floor(2700*10/100) = 270. Sum 5 at combo 3 gives 900 plus
        // floor(900*2/100) = 18. Two blocks sum to 2, below 3, so nothing.
        Assert.Equal(200, Gain(psm, () => s.AdditionalScore(new List<DragBlockDto> { Block(1), Block(1), Block(1) }, 1)));
        Assert.Equal(2700 + 270, Gain(psm, () => s.AdditionalScore(new List<DragBlockDto> { Block(1), Block(1), Block(1), Block(5) }, 11)));
        Assert.Equal(900 + 18, Gain(psm, () => s.AdditionalScore(new List<DragBlockDto> { Block(1), Block(1), Block(3) }, 3)));
        // bombs: 100 times the triangular number of the count
        Assert.Equal(0, Gain(psm, () => s.AdditionalBombScore(0)));
        // 1 bomb gives 100, 3 give 100*6 = 600, and 4 give 100*10 = 1000.
        Assert.Equal(100, Gain(psm, () => s.AdditionalBombScore(1)));
        Assert.Equal(600, Gain(psm, () => s.AdditionalBombScore(3)));
        Assert.Equal(1000, Gain(psm, () => s.AdditionalBombScore(4)));
        // bonus: score / 100 * bonus, floored; nothing for a score or bonus of 0 or less
        Assert.Equal(38, s.GetBonusScore(1299, 3f));
        Assert.Equal(125, s.GetBonusScore(5000, 2.5f));
        Assert.Equal(0, s.GetBonusScore(0, 2f));
        Assert.Equal(0, s.GetBonusScore(-500, 2f));
        Assert.Equal(0, s.GetBonusScore(5000, 0f));
        Assert.Equal(0, s.GetBonusScore(5000, -1f));
    }

    [Fact]
    public void SetResultUserDataKeepsBestsTotalsAndSkillCounters()
    {
        Manager<GameMasterDataManager>();
        Manager<GameUserDataManager>();
        var chars = CharacterModel.Instance.GetAllMasterCharacterDtoList();
        // The counter order shows skill id 1 is bomb, 2 colour change, 3 delete line, 4 big block
        // and 5 rainbow.
        MasterCharacterDto Skill(int id) => chars.First(c => c.skillId == id);
        var u = UserModel.Instance;
        var d = u.GetUserDto();
        int[] Totals() => new[] { d.gameMoney, d.totalGameMoney, d.totalPlay, d.totalScore, d.bestScore, d.bestGameMoney, d.bestMaxCombo, d.bestEraserBlock, d.totalEraserBlock };
        int[] Skills() => new[] { d.totalBombSkillCount, d.totalBombSkillEraserBlockCount, d.totalColorChangeSkillCount, d.totalColorChangeSkillEraserBlockCount,
            d.totalDeleteLineSkillCount, d.totalDeleteLineSkillEraserBlockCount, d.totalBigBlockSkillCount, d.totalBigBlockSkillEraserBlockCount,
            d.totalRainbowBlockSkillCount, d.totalRainbowBlockSkillEraserBlockCount };

        // Coins 120, score 5000, 30 blocks cleared, max combo 7, the character, 2 skill uses and
        // 15 blocks cleared by skill; true means a new best score.
        Assert.True(u.SetResultUserData(120, 5000, 30, 7, Skill(1), 2, 15));
        // Coins add to the starting 10000, and on the first round every best takes the round's
        // value.
        Assert.Equal(new[] { 10120, 120, 1, 5000, 5000, 120, 7, 30, 30 }, Totals());
        Assert.Equal(new[] { 2, 15, 0, 0, 0, 0, 0, 0, 0, 0 }, Skills());

        // an equal score is no new best; lower round values keep the bests
        Assert.False(u.SetResultUserData(80, 5000, 20, 3, Skill(3), 1, 9));
        // Totals add up to 10200 coins, 2 plays, score 10000 and 50 blocks. The bests of 120, 7
        // and 30 stay above this round's 80, 3 and 20.
        Assert.Equal(new[] { 10200, 200, 2, 10000, 5000, 120, 7, 30, 50 }, Totals());
        Assert.Equal(new[] { 2, 15, 0, 0, 1, 9, 0, 0, 0, 0 }, Skills());

        // 5001 beats 5000, so true; the next two rounds add only plays and skill counts.
        Assert.True(u.SetResultUserData(0, 5001, 0, 0, Skill(2), 3, 40));
        u.SetResultUserData(0, 0, 0, 0, Skill(4), 4, 40);
        u.SetResultUserData(0, 0, 0, 0, Skill(5), 5, 40);
        Assert.Equal(new[] { 10200, 200, 5, 15001, 5001, 120, 7, 30, 50 }, Totals());
        // The colour change, big block and rainbow cleared-block counters stay 0 though each round
        // passed 40. Only bomb and delete line add their blocks.
        Assert.Equal(new[] { 2, 15, 3, 0, 1, 9, 4, 0, 5, 0 }, Skills());
    }

    [Fact]
    public void SetMissionReceivedGivesCharacterOrCoinsOnce()
    {
        Manager<GameMasterDataManager>();
        Manager<GameUserDataManager>();
        var u = UserModel.Instance;
        var missions = MissionModel.Instance.GetALLMissionDtoList();
        // A character reward other than character 1, which a new player already owns.
        var chara = missions.First(m => m.givingItemTypeId == 1 && m.givingItemId != 1);
        var coins = missions.First(m => m.givingItemTypeId == 2);

        Assert.Null(u.GetUserCharacterDtoByCharacterId(chara.givingItemId));
        // 1 means the reward was given; 2 means the character is owned or the mission is already
        // Desired; 3 means an unknown item type.
        Assert.Equal(1, u.SetMissionReceived(chara));
        Assert.NotNull(u.GetUserCharacterDtoByCharacterId(chara.givingItemId));
        Assert.Equal(2, u.SetMissionReceived(chara));
        // The starting character plus the new one; the second claim added nothing.
        Assert.Equal(2, GameUserDataManager.Instance.UserCharacterDtoList.Count);

        Assert.Equal(1, u.SetMissionReceived(coins));
        Assert.Equal((10000 + coins.amount, coins.amount), (u.GetUserDto().gameMoney, u.GetUserDto().totalGameMoney));

        // A Desired status alone is enough for the claim to be refused.
        coins.status = (int)MissionState.Desired;
        Assert.Equal(2, u.SetMissionReceived(coins));
        Assert.Equal(10000 + coins.amount, u.GetUserDto().gameMoney);

        // Status 1 again, but item type 9 is neither character (1) nor coins (2).
        coins.status = 1;
        coins.givingItemTypeId = 9;
        Assert.Equal(3, u.SetMissionReceived(coins));
        Assert.Equal(10000 + coins.amount, u.GetUserDto().gameMoney);
    }

    [Fact]
    public void CheckMissionConditionReadsConditionValueOrConditionValue2ByGroup()
    {
        Manager<GameMasterDataManager>();
        Manager<GameUserDataManager>();
        var missions = MissionModel.Instance.GetALLMissionDtoList();
        var play = missions.Last(m => m.missionGroupId == (int)MissionGroupType.Play);
        var bomb = missions.Last(m => m.missionGroupId == (int)MissionGroupType.TotalBombSkillCount);
        // The play mission sets only conditionValue and the bomb mission only conditionValue2, so
        // reading the wrong field would fail below.
        Assert.True(play.conditionValue > 1 && play.conditionValue2 == 0 && bomb.conditionValue == 0 && bomb.conditionValue2 > 1);
        var d = UserModel.Instance.GetUserDto();

        // For both fields, one below the condition fails and exactly equal passes.
        d.totalPlay = play.conditionValue - 1;
        Assert.False(MissionModel.Instance.CheckMissionCondition(play));
        d.totalPlay = play.conditionValue;
        Assert.True(MissionModel.Instance.CheckMissionCondition(play));

        d.totalBombSkillCount = bomb.conditionValue2 - 1;
        Assert.False(MissionModel.Instance.CheckMissionCondition(bomb));
        d.totalBombSkillCount = bomb.conditionValue2;
        Assert.True(MissionModel.Instance.CheckMissionCondition(bomb));
    }

    [Fact]
    public void MissionListShowsFirstOpenMissionOfEachGroupAndLastOfFinishedGroup()
    {
        Manager<GameMasterDataManager>();
        Manager<GameUserDataManager>();
        var mm = MissionModel.Instance;
        var list = mm.GetAllMissionDtoListByMissionGroup();
        Assert.Equal(Enumerable.Range(1, 15), list.Select(m => m.missionGroupId));
        // Before anything is received, each group shows its first mission, still open (status 1).
        Assert.All(list, m => Assert.Equal((1, 1), (m.orderNumber, m.status)));

        var group1 = mm.GetALLMissionDtoList().Where(m => m.missionGroupId == 1).OrderBy(m => m.orderNumber).ToList();
        var group2 = mm.GetALLMissionDtoList().Where(m => m.missionGroupId == 2).OrderBy(m => m.orderNumber).ToList();
        mm.SetUserMissionDto(group1[0].id);
        group2.ForEach(m => mm.SetUserMissionDto(m.id));

        list = mm.GetAllMissionDtoListByMissionGroup();
        Assert.Equal(15, list.Count);
        // The list holds the master DTO objects themselves, so their status fields carry the
        // received state.
        Assert.Same(group1[1], list.Single(m => m.missionGroupId == 1));
        Assert.Equal(1, group1[1].status);
        // With all of group 2 received, the group shows its last mission, marked Desired.
        Assert.Same(group2[^1], list.Single(m => m.missionGroupId == 2));
        Assert.Equal((int)MissionState.Desired, group2[^1].status);
    }

    [Fact]
    public void GachaDrawPicksFirstRowWhoseRunningRateExceedsTheDraw()
    {
        Manager<GameMasterDataManager>();
        var rows = GachaModel.Instance.GetAllMasterGachaDtoList();
        // Row 0 wins draws 0 to first - 1, row 1 starts at first, and the last row wins beforeLast
        // to total - 1.
        int first = rows[0].rate, total = rows.Sum(r => r.rate), beforeLast = total - rows[^1].rate, last = rows.Count - 1;
        // the draw is Random.Range(0, total): 0 .. total - 1, so each row wins exactly its rate's worth of draws
        foreach (var (draw, row) in new[] { (0, 0), (first - 1, 0), (first, 1), (beforeLast - 1, last - 1), (beforeLast, last), (total - 1, last) })
        {
            // Searches seeds until Random.Range(0, total) yields the wanted draw, then reseeds so
            // GetGachaResult's own draw repeats it.
            int seed = Enumerable.Range(0, 1000000).First(s => { EngineHost.Seed(s); return UnityEngine.Random.Range(0, total) == draw; });
            EngineHost.Seed(seed);
            Assert.Same(rows[row], GachaModel.Instance.GetGachaResult());
        }
    }

    [Fact]
    public void StateMachineExitsBeforeEnteringAndRejectsUnknownKey()
    {
        var log = new List<string>();
        var sm = new StateMachine<string>();
        sm.Add("A", () => log.Add("enter A"), () => log.Add("update A"), () => log.Add("exit A"));
        sm.Add("B", () => log.Add("enter B"), null, () => log.Add("exit B"));
        // With no current state, Update runs nothing.
        sm.Update();
        sm.SetState("A");
        sm.Update();
        sm.SetState("B");
        // B has no update callback, so Update logs nothing.
        sm.Update();
        // Setting the current key again still exits and re-enters B.
        sm.SetState("B");
        Assert.Equal(new[] { "enter A", "update A", "exit A", "enter B", "exit B", "enter B" }, log);
        Assert.Throws<KeyNotFoundException>(() => sm.SetState("C"));
        // The unknown key throws only after the current state's exit has run.
        Assert.Equal("exit B", log[^1]);
        // Adding an existing key throws, even with no callbacks.
        Assert.Throws<System.ArgumentException>(() => sm.Add("A"));
    }
}
