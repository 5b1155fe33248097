/*
 * Drives the Mission scene through the engine host. Each test writes a save in its own temporary
 * folder and restarts the scene so the list is built from that save. It then reads node texts and
 * visibility, clicks buttons by host path, and checks coins, received rows, the popup and what a
 * fresh run reloads. The tests cover the per-group list, claiming coin and character rewards, and
 * three claims that must give nothing.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Shares the xUnit collection with the other scene tests, so they never run in parallel against
/// the one static engine host.
/// </summary>
[Collection("Engine")]
public class MissionTests : IDisposable
{
    /// <summary>
    /// A new folder per test instance keeps saves apart; Dispose removes it.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "mission-test-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        // Resets the shared engine host so the next test starts with no scene, then deletes this
        // test's save folder.
        EngineHost.Reset();
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
    }

    // Opens the Mission scene on a fresh save that setup changed (saved by the game's own calls, then reloaded).
    void Open(Action<UserDto> setup, params int[] received)
    {
        // The first start only creates the save and models; setup edits the user row in memory,
        // SaveUserDto writes it, and SetUserMissionDto records each received mission id.
        Host.Start("Mission", 1, dir);
        setup(User);
        GameUserDataManager.Instance.SaveUserDto();
        foreach (var id in received) MissionModel.Instance.SetUserMissionDto(id);
        // Starting again makes the list read everything back from the folder, so what the game
        // itself persisted is what gets checked.
        Host.Start("Mission", 1, dir);
        Assert.Empty(EngineHost.Errors);
    }

    static UserDto User => UserModel.Instance.GetUserDto();
    /// <summary>
    /// The list's direct children in order, one node per mission group.
    /// </summary>
    static GameObject[] Nodes => Host.Find("MissionList").transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
    static string Text(GameObject node, string child) => node.transform.Find(child).GetComponent<Text>().text;
    static bool Shown(GameObject node, string child) => node.transform.Find(child).gameObject.activeSelf;

    // The host path of the node showing that mission, e.g. MissionList/Node(Clone)[3].
    static string Node(string description)
    {
        // Nodes cloned from one prefab share a name, so the bracketed index picks the one whose
        // Description matches. A missing description fails with its text rather than an index
        // error.
        var i = Array.FindIndex(Nodes, n => Text(n, "Description") == description);
        Assert.True(i >= 0, "no node " + description);
        return $"MissionList/{Nodes[i].name}[{i}]";
    }

    static GameObject N(string description) => Host.Find(Node(description));
    static bool PopupOpen => Host.Find("MissionPopup/PopUpWindow") != null;

    [Fact]
    public void ListShowsEachGroupsCurrentMissionWithProgressRewardAndState()
    {
        // Group 2's first and all of group 4 received; plays meet group 1's first.
        Open(u => u.totalPlay = 1, 3, 7, 8);
        // Fifteen groups give fifteen nodes, received groups included.
        Assert.Equal(15, Nodes.Length);
        var play = N("Play 1 round.");
        // totalPlay 1 against a condition of 1 meets the mission, so only the claim button shows.
        Assert.Equal(("1", "1"), (Text(play, "ActiveValue"), Text(play, "MaxValue")));
        Assert.True(Shown(play, "GivingButton"));
        Assert.False(Shown(play, "GivingItem") || Shown(play, "GivingItemLabel") || Shown(play, "GivingFinish"));

        var score = N("Reach a best score of 10000.");
        // A best score of 0 against 10000 is not met, so the reward's name and label show instead
        // of the button.
        Assert.Equal(("0", "10000", "Rin"), (Text(score, "ActiveValue"), Text(score, "MaxValue"), Text(score, "GivingItem")));
        Assert.True(Shown(score, "GivingItem") && Shown(score, "GivingItemLabel"));
        Assert.False(Shown(score, "GivingButton") || Shown(score, "GivingFinish"));

        // Skill groups compare with conditionValue2.
        var bomb = N("Clear 20 blocks with the bomb skill.");
        Assert.Equal(("0", "20", "コイン"), (Text(bomb, "ActiveValue"), Text(bomb, "MaxValue"), Text(bomb, "GivingItem")));

        // A finished group shows its last mission, received, after the open ones.
        var done = Nodes.Last();
        Assert.Equal("Earn 200 coins in one round.", Text(done, "Description"));
        Assert.True(Shown(done, "GivingFinish"));
        Assert.False(Shown(done, "GivingButton") || Shown(done, "GivingItem"));
        Assert.Contains("Canvas/MissionScroll/MissionList/Node(Clone)/Description: \"Play 1 round.\"", Host.Do("show"));
    }

    [Fact]
    public void ClaimingCoinsSavesTheMissionAndTheGroupShowsItsNextThenHome()
    {
        Open(u => u.totalPlay = 1);
        // A click that finds its button answers with an empty string. The 1000-coin reward lifts
        // 10000 to 11000 and stores the mission as Desired.
        Assert.Equal("", Host.Do($"click {Node("Play 1 round.")}/GivingButton"));
        Assert.Equal(11000, User.gameMoney);
        Assert.Equal((int)MissionState.Desired, UserModel.Instance.GetUserMissionDtoByMissionId(1).status);
        // Reads the private default SE source to see that the claim played the mission jingle.
        var se = (AudioSource)EngineHost.Get(SoundSystemManager.Instance, "_sourceSeDefault");
        Assert.Equal("Sounds/Se/JingleMission", se.lastOneShot.name);
        var show = Host.Do("show");
        Assert.Contains("Canvas/MissionPopup/PopUpWindow/Description: \"1000 coins\"", show);
        // A coin reward uses the popup's plain Image, not CharacterImage.
        Assert.True(Host.Find("PopUpWindow/Image") != null && Host.Find("PopUpWindow/CharacterImage") == null);

        Host.Do("click PopUpWindow/CloseButton");
        // One second lets the popup close and the list refresh, so group 1 moves on to its next
        // mission.
        Host.Do("wait 1");
        Assert.False(PopupOpen);
        var next = N("Play 5 rounds.");
        Assert.Equal(("1", "5", "Mio"), (Text(next, "ActiveValue"), Text(next, "MaxValue"), Text(next, "GivingItem")));
        Assert.DoesNotContain(Nodes, n => Text(n, "Description") == "Play 1 round.");

        Host.Do("click BackButton");
        // Three seconds cover the scene change to Home, whose money label already shows the new
        // total.
        Host.Do("wait 3");
        Assert.Equal("Home", Application.loadedLevelName);
        Assert.Contains("GameMoney/Value: \"11000\"", Host.Do("show"));

        // Saved: a new run sees the coins and the received mission.
        Host.Start("Mission", 1, dir);
        Assert.Equal(11000, User.gameMoney);
        N("Play 5 rounds.");
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void CharacterRewardAddsItShowsItsImageAndTheGroupEndsReceived()
    {
        // totalPlay 5 meets Play 5 rounds; mission 1 is received, so that is the mission group 1
        // shows.
        Open(u => u.totalPlay = 5, 1);
        Host.Do($"click {Node("Play 5 rounds.")}/GivingButton");
        Assert.NotNull(UserModel.Instance.GetUserCharacterDtoByCharacterId(2));
        // A character reward adds character 2 and leaves the coins at the starting 10000.
        Assert.Equal(10000, User.gameMoney);
        Assert.Contains("PopUpWindow/Description: \"New character: Mio\"", Host.Do("show"));
        Assert.Null(Host.Find("PopUpWindow/Image"));
        Assert.Equal("Images/Character/Chara02/CharaGirlM", Host.Find("PopUpWindow/CharacterImage").GetComponent<Image>().sprite.name);

        Host.Do("click PopUpWindow/CloseButton");
        Host.Do("wait 1");
        var done = N("Play 5 rounds.");
        Assert.True(Shown(done, "GivingFinish"));
        // Group 1 now ends received, so the node has no claim button left.
        Assert.StartsWith("no button", Host.Do($"click {Node("Play 5 rounds.")}/GivingButton"));
    }

    [Fact]
    public void AReceivedMissionCannotBeClaimedAgain()
    {
        Open(u => u.totalPlay = 1);
        Host.Do($"click {Node("Play 1 round.")}/GivingButton");
        Host.Do("click PopUpWindow/CloseButton");
        Host.Do("wait 1");
        // Claims the already received mission 1 straight through the controller: no coins, no
        // popup and no second row.
        MissionListController.Instance.OnMissionGivingItemReceved(1);
        Host.Do("wait 1");
        Assert.Equal(11000, User.gameMoney);
        Assert.False(PopupOpen);
        Assert.Single(GameUserDataManager.Instance.UserMissionDtoList);
    }

    [Fact]
    public void ANotMetClaimGivesNothing()
    {
        Open(u => { });
        // Skips the hidden button and claims with totalPlay 0, so nothing is stored.
        N("Play 1 round.").GetComponent<MissionNodeController>().OnReceive();
        Host.Do("wait 1");
        Assert.Equal(10000, User.gameMoney);
        Assert.False(PopupOpen);
        Assert.Null(UserModel.Instance.GetUserMissionDtoByMissionId(1));
    }

    [Fact]
    public void AnOwnedCharacterRewardGivesNothingAndStaysClaimable()
    {
        Open(u => { u.totalPlay = 5; UserModel.Instance.InserUserCharacterDto(2); }, 1);
        var before = GameUserDataManager.Instance.UserCharacterDtoList.Count;
        // The click itself succeeds but gives nothing: no popup, no new character row, no received
        // row, and the button stays for a later claim.
        Assert.Equal("", Host.Do($"click {Node("Play 5 rounds.")}/GivingButton"));
        Assert.False(PopupOpen);
        Assert.Equal(before, GameUserDataManager.Instance.UserCharacterDtoList.Count);
        Assert.Null(UserModel.Instance.GetUserMissionDtoByMissionId(2));
        Assert.True(Shown(N("Play 5 rounds."), "GivingButton"));
    }
}
