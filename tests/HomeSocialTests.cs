/*
 * Seeds scores with LobiService.AddScore, sends the player's best through LobiManager.SendRanking,
 * and reloads Home with Reload so the ranking panel reads them again. Row turns a row of the
 * "show" listing into "rank name score" for comparison. Other tests go through the name dialog,
 * wait for a home character to fall and tap it, and press the share buttons; results are checked
 * on the service, the saved config and Application.OpenedUrls.
 */
using System;
using System.IO;
using System.Linq;
using Kayac.Lobi.SDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Ranking, name change, home characters and sharing on Home.
public class HomeSocialTests : GameTest
{
    string Open() { Host.Start("Home", 1, DataDir); return Host.Do("show"); }
    /// <summary>
    /// A tenth of a second lets the reloaded scene fill its UI before the listing is taken.
    /// </summary>
    static string Reload() { EngineHost.LoadScene("Home"); Host.Do("wait 0.1"); return Host.Do("show"); }
    /// <summary>
    /// For each field, takes the first listing line containing "/row/field:" and its text between
    /// the first pair of quotes, then joins the three texts with spaces. A missing line makes First
    /// throw.
    /// </summary>
    static string Row(string show, string row) =>
        string.Join(" ", new[] { "Rank", "Name", "Score" }.Select(f => show.Split('\n').First(l => l.Contains($"/{row}/{f}:")).Split('"')[1]));

    [Fact]
    public void RankingCentresThePlayerAndTheButtonPresentsTheService()
    {
        Open();
        LobiService.AddScore("bestscore", "Rin", 900);
        LobiService.AddScore("bestscore", "Sora", 100);
        // With scores 900 and 100 around it, the player's 500 ranks second and is shown in the
        // centre row.
        LobiManager.Instance.SendRanking("bestscore", 500);   // as a round's result sends a new best
        var show = Reload();
        Assert.Equal("1位 Rin 900", Row(show, "RankingTop"));
        Assert.Equal("2位 姫No. 500", Row(show, "RankingCenter"));
        Assert.Equal("3位 Sora 100", Row(show, "RankingBottom"));
        Assert.NotNull(Host.Find("RankingCenter/Icon").GetComponent<Image>().sprite);
        // a longer list: the top row is the entry directly above the player
        BaseView<RankingListView>.Instance.SetRankingListView(new GetRankingDto { orders = new[] {
            new OrderDto { rank = 1, name = "Rin", score = 900 }, new OrderDto { rank = 2, name = "Ken", score = 700 },
            new OrderDto { rank = 3, name = "Me", score = 500, is_self = 1 }, new OrderDto { rank = 4, name = "Sora", score = 100 } } });
        // Passing four orders directly, with is_self on rank 3, puts Ken (rank 2) in the top row.
        Assert.Equal("2位 Ken 700", Row(Host.Do("show"), "RankingTop"));

        var output = new StringWriter(); var stdout = Console.Out;
        Console.SetOut(output);
        // The ranking button prints the service's list to the console, so stdout is captured and
        // restored in finally even if the click throws.
        try { Host.Do("click RankingButton"); } finally { Console.SetOut(stdout); }
        // Carriage returns are removed so the expected text matches on any line ending.
        Assert.Contains("[Lobi] ranking bestscore\n  1. Rin 900\n  2. 姫No. 500 (you)\n  3. Sora 100", output.ToString().Replace("\r", ""));
    }

    [Fact]
    public void NoEntryLeavesTheRankingAndUnsignedSendOnlySignsUp()
    {
        Open();
        LobiService.AddScore("bestscore", "Rin", 900);
        var show = Reload();
        // With no entry for the player, rank, name and score are empty, leaving only the rank
        // suffix and the two joining spaces.
        Assert.Equal("位  ", Row(show, "RankingCenter"));
        Assert.Equal("位  ", Row(show, "RankingTop"));

        LobiService.Reset();
        LobiManager.Instance.SendRanking("bestscore", 500);
        // After a reset, the first send only signs the player up and records no score; the second
        // send records it.
        Assert.True(LobiCoreBridge.IsSignedIn());
        Assert.Null(LobiService.ScoreOf("bestscore"));
        LobiManager.Instance.SendRanking("bestscore", 500);
        show = Reload();
        Assert.Equal("1位 姫No. 500", Row(show, "RankingCenter"));
        // With a single entry, the top and bottom rows hold a dash placeholder.
        Assert.Equal("-- -- --------------------------------------------", Row(show, "RankingTop"));
        Assert.Equal("-- -- --------------------------------------------", Row(show, "RankingBottom"));
    }

    [Fact]
    public void NameChangeRefusesEmptySavesSendsAndRefreshesTheRanking()
    {
        Open();
        LobiManager.Instance.SendRanking("bestscore", 300);
        Reload();
        Assert.Equal("", Host.Do("click NameButton"));
        Host.Do("wait 0.5");
        Assert.Contains("NameDialog/OkButton [button, disabled]", Host.Do("show"));
        Host.Do("type NameField Kai");
        // Typing with no text clears the field that just held Kai.
        Host.Do("type NameField");
        Assert.Equal("", Host.Do("click OkButton"));   // enabled once typed, but an empty name is refused
        Host.Do("wait 0.5");
        Assert.Contains("NameDialog/NameField", Host.Do("show"));
        // The refused empty name leaves the dialog open and the service name unchanged.
        Assert.Equal("姫No.", LobiService.CurrentUserName);

        Host.Do("type NameField Kai");
        Host.Do("click OkButton");
        Host.Do("wait 0.5");
        var show = Host.Do("show");
        Assert.DoesNotContain("NameDialog", show);
        Assert.Equal("1位 Kai 300", Row(show, "RankingCenter"));
        Assert.Equal("Kai", LobiService.CurrentUserName);
        Open();
        // A new start reads the changed name from the save.
        Assert.Equal("Kai", UserModel.Instance.GetUserConfigDto().userName);
    }

    [Fact]
    public void TappingAHomeCharacterExplodesOnlyThatOneAndSendsTheCount()
    {
        Open();
        Host.Do("wait 7.9");
        // The first home character appears between 7.9 and 8.1 s, above y 5, and after three more
        // seconds it is between y 0 and 5.
        Assert.DoesNotContain(Host.All(), o => o.tag == "HomeCharacter");
        Host.Do("wait 0.2");
        var first = Host.All().Single(o => o.tag == "HomeCharacter");
        Assert.True(first.transform.position.y > 5);
        Host.Do("wait 3");
        var p = first.transform.position;
        Assert.InRange(p.y, 0, 5);
        var prefab = Resources.Load<GameObject>("Prefabs/Home/HomeCharacter");
        // A second character, 1.5 units to the other side, checks that the tap hits only the one
        // under it.
        var second = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(p.x > 0 ? -1.5f : 1.5f, 1, 0), Quaternion.identity);

        // Invariant formatting keeps the decimal point a '.', so it cannot be confused with the
        // comma between x and y.
        Host.Do(FormattableString.Invariant($"tap {p.x},{p.y}"));
        // == is used here because Unity objects compare equal to null once destroyed, while the
        // reference remains.
        Assert.True(first == null);
        Assert.True(second != null);
        var pieces = Host.All().Single(o => o.name == "HomeCharacterPieces(Clone)").transform;
        Host.Do("wait 0.2");
        // After 0.2 s the two pieces have flown apart, the first to the right of the tap and the
        // second to the left.
        Assert.True(pieces.GetChild(0).position.x > p.x && pieces.GetChild(1).position.x < p.x);
        Assert.Equal(1, LobiService.ScoreOf("homecharacterexpcnt"));

        var q = second.transform.position;
        Host.Do(FormattableString.Invariant($"tap {q.x},{q.y}"));
        Host.Do("wait 0.1");
        Assert.True(second == null);
        Assert.Equal(2, LobiService.ScoreOf("homecharacterexpcnt"));
        Open();
        // The count of 2 is saved as well as reported to the service.
        Assert.Equal(2, UserModel.Instance.GetUserConfigDto().totalHomeBlockExplosionCount);
    }

    [Fact]
    public void TwitterPostsAScreenshotAndOpensTheDialogLineOpensItsAddress()
    {
        // Sets the private static flag to false by reflection, so the Twitter button goes through
        // authentication first.
        typeof(SocialNetworkingServiceController).GetField("IsTwitterAuntifivated", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
        Open();
        Host.Do("click TwitterButton");
        Assert.True(SPTwitter.instance.IsAuthed);
        Host.Do("wait 0.5");
        Assert.Empty(SPTwitter.Posts);
        Host.Do("wait 0.6");
        // The post arrives between 0.5 and 1.1 s after the click and holds the hashtag.
        Assert.Contains("#男男そうじ", Assert.Single(SPTwitter.Posts));
        Host.Do("wait 0.3");
        Assert.Contains("ShareDialogPanel/Message", Host.Do("show"));
        Host.Do("click ShareDialogPanel/CloseButton");
        Host.Do("wait 0.5");
        Assert.DoesNotContain("ShareDialogPanel", Host.Do("show"));

        Host.Do("click LineButton");
        Assert.StartsWith("line://msg/text/不要な男は", Assert.Single(Application.OpenedUrls));
    }
}
