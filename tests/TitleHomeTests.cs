/*
 * Tests for the Title and Home scenes, driven through Host, which starts a scene and answers text
 * commands (show, wait, click, swipe, slide) with a text dump or a message. Each test opens a
 * scene with Open, advances time with wait commands, and then checks the dump, sprite names, which
 * objects exist and singleton instances. Calling Open again inside a test reloads the scene from
 * DataDir, and the coin and option tests use this to check that changed values persist.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleHomeTests : GameTest
{
    /// <summary>
    /// Restarts Host on the given scene, then returns the first show dump so callers can assert on
    /// the initial state without a separate command.
    /// </summary>
    string Open(string scene) { Host.Start(scene, 1, DataDir); return Host.Do("show"); }
    /// <summary>
    /// Returns the name of the sprite on the Image at this path, or null when the Image has no
    /// sprite assigned.
    /// </summary>
    static string Sprite(string path) => Host.Find(path).GetComponent<Image>().sprite?.name;
    /// <summary>
    /// Matches names exactly, so instantiated prefabs must be given with Unity's "(Clone)" suffix.
    /// </summary>
    static bool Any(string name) => Host.All().Any(o => o.name == name);

    [Fact]
    public void TitlePlaysBgmRaisesBlocksFiresFireworksAndStartFadesToHome()
    {
        Assert.Contains("bgm: Sounds/Minato/short_song_minami_kirakira volume 1", Open("Title"));
        Host.Do("wait 1");
        // Takes the first block to appear after 1 s and records its height, so the next assertion
        // can check that it rises.
        var block = Host.All().First(o => o.name == "Block(Clone)");
        float y = block.transform.position.y;
        Host.Do("wait 0.5");
        Assert.True(block.transform.position.y > y);
        Host.Do("wait 7.5");   // the title animation ends at 2 s; the first firework 4 s later bursts 1.5-2 s after
        Assert.True(Any("HanabiExplosion(Clone)"));
        Host.Do("wait 20");
        // Unity overloads == for destroyed objects, so the held reference compares equal to null
        // once the block is removed.
        Assert.True(block == null);

        // A successful click returns an empty string; a refused click returns a message, as in the
        // swipe test.
        Assert.Equal("", Host.Do("click StartButton"));
        Host.Do("wait 0.5");
        // Half a second into the fade the alpha is partway up and the Title scene is still loaded.
        // The Home scene is loaded 1 s later, and after 1.5 s more the fade object is gone and the
        // canvas is inactive.
        Assert.InRange(GameObject.Find("FadeController/BlackCanvas/FadeObject").GetComponent<RawImage>().color.a, 0.3f, 0.7f);
        Assert.Equal("Title", Application.loadedLevelName);
        Host.Do("wait 1");
        Assert.Contains("scene: Home", Host.Do("show"));
        Host.Do("wait 1.5");
        Assert.Null(GameObject.Find("FadeObject"));
        Assert.False(FadeController.Instance.blackCanvas.activeSelf);
    }

    [Fact]
    public void OlderBlackFadeChangesTheSceneWhereItIsPlaced()
    {
        Open("Title");
        BlackFadeController.Instance.LoadLevel("Home");
        Host.Do("wait 0.6");
        // The older controller's fade object is looked up by its bare name rather than under the
        // FadeController path.
        Assert.InRange(GameObject.Find("FadeObject").GetComponent<RawImage>().color.a, 0.3f, 0.7f);
        Host.Do("wait 0.6");
        Assert.Equal("Home", Application.loadedLevelName);
        Host.Do("wait 1.2");
        Assert.Null(GameObject.Find("FadeObject"));
    }

    [Fact]
    public void CarouselShowsTheFocusedCharacterAndFollowsOwnership()
    {
        var show = Open("Home");
        // The starting data focuses character 1, which shows one star, no left arrow and an
        // enabled start button.
        Assert.Contains("CharacterInfo/CharacterName: \"Aki\"", show);
        Assert.Contains("CharacterInfo/SkillName: \"Bomb\"", show);
        Assert.Contains("Rare/Star1: \"★\"", show);
        Assert.DoesNotContain("Star2", show);
        Assert.DoesNotContain("LeftArrow", show);
        Assert.Contains("HomeSelect/StartButton [button]", show);
        Assert.Equal("Images/Character/Chara01/CharaGirlL", Sprite("FocusCharacter"));
        Assert.Equal("Images/Character/Chara01/CharaGirlM", Sprite("CharacterAnimation"));
        Assert.Equal("Images/Home/DotOn", Sprite("Bar/Dot1"));

        // Swiping left focuses the next character, which the starting data does not own. It shows
        // a shadow sprite, a masked name and a disabled start button, and the highlight moves from
        // Dot1 to Dot2.
        Host.Do("swipe CharacterHomeUI left");
        Host.Do("wait 1");
        show = Host.Do("show");
        Assert.Contains("CharacterInfo/CharacterName: \"???????\"", show);
        Assert.Contains("HomeSelect/StartButton [button, disabled]", show);
        Assert.Equal("Images/Character/Common/CharaGirlLShadow", Sprite("FocusCharacter"));
        Assert.Equal("Images/Home/FrameRare2", Sprite("Frame"));
        Assert.Equal("Images/Home/DotOn", Sprite("Bar/Dot2"));
        Assert.Equal("Images/Home/DotOff", Sprite("Bar/Dot1"));

        Host.Do("swipe CharacterHomeUI right");
        Host.Do("wait 1");
        Assert.Contains("CharacterInfo/CharacterName: \"Aki\"", Host.Do("show"));
    }

    [Fact]
    public void SwipeStateFiresItsEventAndEndsThroughOnStateExit()
    {
        Open("Home");
        var anim = HomeSelectController.Instance._selectCharacterAnimation;
        Host.Do("click RightArrow");
        Assert.False(Host.Find("StartButton").GetComponent<Button>().interactable);   // OnAnimationStart at time 0
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.CharacterHomeUILeftSwipe"));
        // The focused id changes partway through the swipe: it is still 1 at once, 2 after 0.35 s,
        // and the animator is back in the idle state after 0.75 s in total.
        Assert.Equal(1, CharacterHomeUIController.Instance.FocusMasterCharacterDto.id);
        Assert.Contains("not interactable", Host.Do("click StartButton"));
        Host.Do("wait 0.35");
        Assert.Equal(2, CharacterHomeUIController.Instance.FocusMasterCharacterDto.id);
        Host.Do("wait 0.4");
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.CharacterHomeUIIdle"));
    }

    [Fact]
    public void HomeShowsTheSavedCoins()
    {
        Assert.Contains("GameMoney/Value: \"10000\"", Open("Home"));
        // Adds 2345 to the starting 10000; reopening the scene shows the saved total of 12345.
        UserModel.Instance.UpdateGameMoney(2345);
        Assert.Contains("GameMoney/Value: \"12345\"", Open("Home"));
    }

    [Fact]
    public void OptionsOpenCloseAndKeepTheVolumes()
    {
        Assert.DoesNotContain("Version", Open("Home"));
        Host.Do("click OptionButton");
        Host.Do("wait 0.5");
        var show = Host.Do("show");
        Assert.Contains("OptionPanel/Version: \"1.1.2\"", show);
        Assert.Contains("OptionPanel/BgmSlider = 1", show);
        Host.Do("slide BgmSlider 0.25");
        Host.Do("slide SeSlider 0.5");
        // Moving the BGM slider also changes the volume line in the dump.
        Assert.Contains("volume 0.25", Host.Do("show"));
        Host.Do("click Option/OptionPanel/CloseButton");
        Host.Do("wait 0.5");
        Assert.DoesNotContain("OptionPanel", Host.Do("show"));

        // The panel is read with no wait after the click, and the slider values set before the
        // reload must still be there.
        Open("Home");
        Host.Do("click OptionButton");
        show = Host.Do("show");
        Assert.Contains("OptionPanel/BgmSlider = 0.25", show);
        Assert.Contains("OptionPanel/SeSlider = 0.5", show);
    }

    [Fact]
    public void RulesAndCreditsOpenAndClose()
    {
        Assert.DoesNotContain("RuleText", Open("Home"));
        Host.Do("click RuleButton");
        Assert.Contains("Rule/RuleText", Host.Do("show"));
        Host.Do("click Rule/CloseButton");
        Host.Do("wait 0.5");
        Assert.DoesNotContain("RuleText", Host.Do("show"));
        Host.Do("click CreditButton");
        Host.Do("wait 0.5");
        Assert.Contains("CreditBoard/CreditText", Host.Do("show"));
        Host.Do("click CreditBoard/CloseButton");
        Host.Do("wait 0.5");
        Assert.DoesNotContain("CreditText", Host.Do("show"));
    }

    [Fact]
    public void FuelButtonsChangeTheUserData()
    {
        Open("Home");
        // After all five buttons, character 2 is owned and startable, coins are 20000, five user
        // characters exist, and the play counters hold the values in the final tuple.
        foreach (var b in new[] { "Fuel", "AllFuel", "FuelPlay", "FuelScore", "FuelMission" }) Assert.Equal("", Host.Do($"click {b}Button"));
        Host.Do("swipe CharacterHomeUI left");
        Host.Do("wait 1");
        var show = Host.Do("show");
        Assert.Contains("CharacterName: \"Mio\"", show);
        Assert.Contains("HomeSelect/StartButton [button]", show);

        Assert.Contains("GameMoney/Value: \"20000\"", Open("Home"));
        var user = UserModel.Instance.GetUserDto();
        Assert.Equal(5, GameUserDataManager.Instance.UserCharacterDtoList.Count);
        Assert.Equal((1, 10000000, 300, 20, 205), (user.totalPlay, user.totalScore, user.bestGameMoney, user.bestMaxCombo, user.totalEraserBlock + user.totalBombSkillCount));
    }

    [Fact]
    public void DestroyedObjectsAreNullAndSingletonsRefindAfterALoad()
    {
        Open("Home");
        var select = HomeSelectController.Instance;
        var data = GameUserDataManager.Instance;
        // Loading the scene destroys the scene's controller, so the old reference compares equal
        // to null and Instance finds the new one. The user data manager is the same object before
        // and after the load, and exactly one exists.
        EngineHost.LoadScene("Home");
        Assert.True(select == null);
        Assert.NotNull(HomeSelectController.Instance);
        Assert.NotSame(select, HomeSelectController.Instance);
        Assert.Same(data, GameUserDataManager.Instance);
        Assert.Single(Object.FindObjectsOfType<GameUserDataManager>());
    }

    [Fact]
    public void InvokeRunsOnScaledTime()
    {
        // The block is created outside any scene. With timeScale at 0.5 it still exists after
        // Run(21) and is gone after a further Run(20), so its timed removal follows scaled time.
        var block = (GameObject)Object.Instantiate(Resources.Load<GameObject>("Prefabs/Title/Block"));
        Time.timeScale = 0.5f;
        EngineHost.Run(21);
        Assert.True(block != null);
        EngineHost.Run(20);
        Assert.True(block == null);
    }
}
