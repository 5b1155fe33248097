/*
 * Checks what a new player starts with. It also checks that coins, characters, received missions
 * and config set through the models are read back from the files by a new GameUserDataManager.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveDataTests : GameTest
{
    [Fact]
    public void NewPlayerStartsWith10000CoinsAndCharacter1()
    {
        Manager<GameUserDataManager>();
        Assert.Equal(10000, UserModel.Instance.GetUserDto().gameMoney);
        Assert.Equal(new[] { 1 }, GameUserDataManager.Instance.UserCharacterDtoList.Select(c => c.characterId));
        Assert.Empty(GameUserDataManager.Instance.UserMissionDtoList);
        Assert.Equal((1f, 1f), (UserModel.Instance.GetUserConfigDto().bgmVolume, UserModel.Instance.GetUserConfigDto().seVolume));
    }

    [Fact]
    public void SavedDataIsReadBackByFreshManagerFromFiles()
    {
        Manager<GameMasterDataManager>();
        var first = Manager<GameUserDataManager>();
        UserModel.Instance.UpdateGameMoney(2500);
        UserModel.Instance.InserUserCharacterDto(3);
        MissionModel.Instance.SetUserMissionDto(5);
        UserModel.Instance.SetUserConfigDtoByBgm(0.25f);
        UserModel.Instance.SetUserConfigDtoBySe(0.5f);
        UserModel.Instance.SetUserConfigDtoByUserName("Tester");
        UserModel.Instance.SetUserConfigDtoByAll();
        // At least one file now exists under the test's data folder.
        Assert.NotEmpty(Directory.GetFiles(DataDir, "*", SearchOption.AllDirectories));

        Object.Destroy(first.gameObject);
        // Unity destroys at the end of a frame, so one frame passes before the old manager
        // compares equal to null.
        EngineHost.Frame();
        Assert.True(first == null);
        var second = Manager<GameUserDataManager>();
        // The new manager replaces the old one as Instance, so the models read its freshly loaded
        // data.
        Assert.Same(second, GameUserDataManager.Instance);

        var user = UserModel.Instance.GetUserDto();
        // The 10000 start plus 2500 gives 12500, and the total earned records 2500.
        Assert.Equal((12500, 2500), (user.gameMoney, user.totalGameMoney));
        Assert.Equal(new[] { 1, 3 }, second.UserCharacterDtoList.Select(c => c.characterId));
        Assert.Equal((int)MissionState.Desired, UserModel.Instance.GetUserMissionDtoByMissionId(5).status);
        Assert.Single(second.UserMissionDtoList);
        var config = UserModel.Instance.GetUserConfigDto();
        Assert.Equal((0.25f, 0.5f, "Tester"), (config.bgmVolume, config.seVolume, config.userName));
    }
}
