/*
 * Checks the master tables loaded by GameMasterDataManager, then how the character, respawn and
 * combo lookups answer around and past the ends of their tables. It also checks how BlockModel and
 * ComboModel turn those answers into intervals. Each test first creates the manager through the
 * GameTest base, so the DAO factory and models have tables to read.
 */
using System.Linq;
using Xunit;

public class MasterDataTests : GameTest
{
    [Fact]
    public void ManagerLoadsAllSixTables()
    {
        var m = Manager<GameMasterDataManager>();
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, m.MasterCharacterDtoList.Select(c => c.id));
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, m.MasterCharacterSkillDtoList.Select(s => s.id));
        // The 30 mission rows fall into groups numbered 1 to 15 with none missing.
        Assert.Equal(Enumerable.Range(1, 15), m.MasterMissionDtoList.Select(x => x.missionGroupId).Distinct());
        Assert.Equal(30, m.MasterMissionDtoList.Count);
        Assert.Equal(5, m.MasterGachaDtoList.Count);
        Assert.Equal(5, m.MasterRespawnDtoList.Count);
        Assert.Equal(5, m.MasterComboDtoList.Count);
        var c4 = m.MasterCharacterDtoList[3];
        Assert.Equal(("Sora", 4, 4, 1f, 3f, "Images/Character/Chara04/CharaGirlM"),
            (c4.characterName, c4.skillId, c4.rarityId, c4.skillValue, c4.skillValue2, c4.middleSizeFilePath));
        Assert.Equal("Big Block", m.MasterCharacterSkillDtoList[3].skillName);
        var mission = m.MasterMissionDtoList[1];
        Assert.Equal((2, 1, 2, 1, 2, 5, 9999), (mission.id, mission.missionGroupId, mission.orderNumber,
            mission.givingItemTypeId, mission.givingItemId, mission.conditionValue, mission.status));
    }

    [Fact]
    public void CharacterDaoFindsSortNumberNeighbours()
    {
        Manager<GameMasterDataManager>();
        var dao = DaoFactory.GetMasterCharacterDao();
        // One past sort number 3, the ascending lookup gives id 4, and one below 3 the descending
        // lookup gives id 2. Past either end, at 6 or 0, there is no row and both return null.
        Assert.Equal(4, dao.GetMasterCharacterDtoBySortNumberAscFirstRow(3 + 1).id);
        Assert.Equal(2, dao.GetMasterCharacterDtoBySortNumberDescLastRow(3 - 1).id);
        Assert.Null(dao.GetMasterCharacterDtoBySortNumberAscFirstRow(5 + 1));
        Assert.Null(dao.GetMasterCharacterDtoBySortNumberDescLastRow(1 - 1));
        Assert.Equal("Mio", dao.GetMasterCharacterDtoById(2).characterName);
        Assert.Null(dao.GetMasterCharacterDtoById(99));
    }

    [Fact]
    public void RespawnDaoAnswersUpToLastRowThenModelFallsBackToShortestInterval()
    {
        Manager<GameMasterDataManager>();
        var dao = DaoFactory.GetMasterRespawnDao();
        // Totals 0 through 30 all map to row 1 and 31 to row 2, so each row covers counts up to
        // its threshold. Past 400, the last row's reach, the DAO returns null.
        Assert.Equal(1, dao.GetMasterRespawnDtoByTotalRemoveCountAsc(0).id);
        Assert.Equal(1, dao.GetMasterRespawnDtoByTotalRemoveCountAsc(30).id);
        Assert.Equal(2, dao.GetMasterRespawnDtoByTotalRemoveCountAsc(31).id);
        Assert.Equal(5, dao.GetMasterRespawnDtoByTotalRemoveCountAsc(400).id);
        Assert.Null(dao.GetMasterRespawnDtoByTotalRemoveCountAsc(401));
        // With no row for 401, BlockModel falls back to 0.6 seconds, the shortest interval, while
        // a total of 0 uses row 1's 1.5 seconds.
        Assert.Equal(1.5f, BlockModel.Instance.GetIntervalRespawnScond(0));
        Assert.Equal(0.6f, BlockModel.Instance.GetIntervalRespawnScond(401));
    }

    [Fact]
    public void ComboDaoPicksHighestTierReached()
    {
        Manager<GameMasterDataManager>();
        var dao = DaoFactory.GetMasterComboDao();
        // The lookup returns the highest tier at or below the active combo: 4 stays on tier 1, 5
        // and 7 get tier 5, 100 gets the top tier 30, and 0 is below every tier.
        Assert.Null(dao.GetMasterComboDtoByActiveCombo(0));
        Assert.Equal(1, dao.GetMasterComboDtoByActiveCombo(4).combo);
        Assert.Equal(5, dao.GetMasterComboDtoByActiveCombo(5).combo);
        Assert.Equal(5, dao.GetMasterComboDtoByActiveCombo(7).combo);
        Assert.Equal(30, dao.GetMasterComboDtoByActiveCombo(100).combo);
        // With no tier, the interval is 0; combo 7 uses tier 5's interval of 2.5.
        Assert.Equal(0f, ComboModel.Instance.GetActiveMaxInterVal(0));
        Assert.Equal(2.5f, ComboModel.Instance.GetActiveMaxInterVal(7));
    }
}
