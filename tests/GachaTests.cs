/*
 * These tests do not derive from GameTest; they join the "Engine" collection and give each Open a
 * new temporary folder. Open starts Gacha once to create a save, shifts the coins to the wanted
 * amount, optionally grants every character, then starts the scene again in that folder so the
 * game reads the adjusted save. Tests click PlayButton, wait out the animation and check coins,
 * owned characters, the drawn event and the result UI. The last test calls GachaModel directly to
 * compare 2000 draws against the master rates.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class GachaTests
{
    static string NewDir() => Path.Combine(Path.GetTempPath(), "gacha-test-" + Guid.NewGuid().ToString("N"));

    // Opens the Gacha scene with a fresh save holding that many coins (and every character when asked).
    static void Open(int coins, bool ownAll = false, int seed = 1)
    {
        var dir = NewDir();
        Host.Start("Gacha", seed, dir);
        // UpdateGameMoney takes a difference. With the 10000 coins of a new save, Open(9999)
        // passes -1 and Open(20000) passes +10000.
        UserModel.Instance.UpdateGameMoney(coins - UserModel.Instance.GetUserDto().gameMoney);
        if (ownAll) UserModel.Instance.SetAllUserFuel();
        // Starting again in the same folder reloads the save with the changed coins.
        Host.Start("Gacha", seed, dir);
    }

    static int Owned => GameUserDataManager.Instance.UserCharacterDtoList.Count;
    static GachaPlayEventDto Drawn => GachaAnimationController.Instance.gachaPlayEventDto;

    [Fact]
    public void DrawTakesCoinsAddsTheCharacterAndShowsTheResult()
    {
        Open(20000, seed: 2);
        Assert.Contains("Canvas/Coins/Value: \"20000\"", Host.Do("show"));
        // Reads the height of each of the six balls, so a test can tell whether the draw animation
        // moves them.
        float[] Heights() => Enumerable.Range(1, 6).Select(i => Host.Find("Ball" + i).transform.position.y).ToArray();
        var rest = Heights();
        // The host must give an empty reply to the click.
        Assert.Equal("", Host.Do("click PlayButton"));
        Host.Do("wait 0.4");
        // 0.4 s in, at least one ball has risen by more than 0.2 while the result is still hidden.
        Assert.Contains(Heights().Zip(rest, (a, b) => a - b), d => d > 0.2f);
        Assert.Null(Host.Find("Forward"));
        Host.Do("wait 4.6");
        // After 5 s in all, one draw has taken 10000 of the 20000 coins.
        Assert.Equal(10000, UserModel.Instance.GetUserDto().gameMoney);
        var dto = Drawn;
        // Status 1 marks a character not owned before; a new save owns one, so the count becomes
        // 2.
        Assert.Equal(1, dto.status);
        Assert.NotNull(UserModel.Instance.GetUserCharacterDtoByCharacterId(dto.characterId));
        Assert.Equal(2, Owned);
        var chara = CharacterModel.Instance.GetMasterCharacterDtoById(dto.characterId);
        var show = Host.Do("show");
        Assert.Contains($"GachaResult/Forward/Name: \"{chara.characterName}\"", show);
        Assert.Contains("GachaResult/Forward/New/Label: \"NEW\"", show);
        Assert.Contains("GachaResult/Result/AgainButton [button]", show);
        // One Star object is active per rarity level, and the frame sprite and the rare message
        // are chosen by the same rarity id.
        Assert.Equal(chara.rarityId, Enumerable.Range(1, 5).Count(i => Host.Find("Forward/Stars/Star" + i) != null));
        Assert.NotNull(Host.Find("Forward/RareMessage/Rare" + chara.rarityId));
        Assert.Equal("Images/Gacha/frame" + chara.rarityId, Host.Find("Forward/Frame").GetComponent<Image>().sprite.name);
        Assert.Equal(chara.middleSizeFilePath, Host.Find("Forward/Character").GetComponent<Image>().sprite.name);
        Assert.NotEqual(0f, Host.Find("GachaResult/Effect").transform.eulerAngles.z);

        // Back to the gacha: the scene reloads with the coins left; then Home.
        Host.Do("click Result/AgainButton");
        Host.Do("wait 3");
        Assert.Equal("Gacha", Application.loadedLevelName);
        Assert.Null(Host.Find("Forward"));
        Assert.Contains("Canvas/Coins/Value: \"10000\"", Host.Do("show"));
        Host.Do("click Canvas/HomeButton");
        Host.Do("wait 3");
        Assert.Equal("Home", Application.loadedLevelName);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TooFewCoinsDisablesTheDrawAndOnPlayTakesNothing()
    {
        Open(9999);
        var show = Host.Do("show");
        Assert.Contains("GachaPlay/PlayButton [button, disabled]", show);
        Assert.Contains("GachaPlay/Message: \"Not enough coins: a draw costs 10000\"", show);
        // Calling OnPlay directly bypasses the disabled button; with 9999 coins, below the cost of
        // 10000, nothing is taken and nothing is drawn.
        GachaController.Instance.OnPlay();
        Host.Do("wait 5");
        Assert.Equal(9999, UserModel.Instance.GetUserDto().gameMoney);
        Assert.Equal(1, Owned);
        Assert.Null(Host.Find("Forward"));
    }

    [Fact]
    public void RepeatDrawAddsNoEntryAndShowsNoNew()
    {
        Open(10000, ownAll: true);
        int before = Owned;
        Host.Do("click PlayButton");
        Host.Do("wait 5");
        // When every character is already owned, the draw is a repeat (status 2); the list does
        // not grow, but the 10000 coins are still spent.
        Assert.Equal(2, Drawn.status);
        Assert.Equal(before, Owned);
        Assert.Equal(0, UserModel.Instance.GetUserDto().gameMoney);
        var show = Host.Do("show");
        Assert.Contains("GachaResult/Forward/Name:", show);
        Assert.DoesNotContain("NEW", show);
    }

    [Fact]
    public void DrawFollowsTheRates()
    {
        Open(10000);
        var rows = GameMasterDataManager.Instance.MasterGachaDtoList;
        int total = rows.Sum(r => r.rate);
        var counts = rows.ToDictionary(r => r.characterId, r => 0);
        for (int i = 0; i < 2000; i++) counts[GachaModel.Instance.GetGachaResult().characterId]++;
        // Each count must lie within 0.6 to 1.4 times its expected share, with 10 draws of slack.
        // For example, a rate of 10 out of a total of 100 expects 200 and accepts 110 to 290.
        foreach (var r in rows) Assert.InRange(counts[r.characterId], 2000.0 * r.rate / total * 0.6 - 10, 2000.0 * r.rate / total * 1.4 + 10);
    }
}
