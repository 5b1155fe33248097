/*
 * Builds the Home scene as a canvas of panels. Each panel is usually a tagged object with an
 * Animator of named states, a controller wired to its children by field name, and buttons that
 * call that controller. Several panels show or hide their children through state Active rules, and
 * timed events at the ends of states call back into the controllers. Fades makes the shared
 * four-state fade animator, which callers then adjust by index. The other helpers build cards,
 * typeface texts, navigation buttons, ranking rows, sliders and the two floating characters.
 */
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

// Home: the character carousel, coins, ranking and name change, options, rules, credits, debug (fuel) buttons,
// falling home characters, sharing and the buttons to Start (Main), Mission and Gacha.
public static class HomeScene
{
    public static void Build()
    {
        PersistentManagers.Build();
        // The camera comes from TitleScene's builder.
        TitleScene.Camera();
        var canvas = Obj("Canvas");
        canvas.AddComponent<Canvas>();

        // Scene-only animation objects.
        var bg = Obj("BackGround", canvas, tag: "GameController");
        Add<BackGroundController>(bg, "_head", Image("Head", bg, Sprite("Images/Home/BackGroundHead"), 0, 400),
            "_body", Image("Body", bg, Sprite("Images/Home/BackGroundBody")));
        var walker = Obj("AnimationCharacter", canvas, 0, -200);
        var one = Image("CharacterOne", walker, Sprite("Images/Home/CharacterOne")).gameObject;
        var oneAnim = one.AddComponent<Animator>();
        oneAnim.defaultState = "CharacterOneWalk";
        // A 5 s walk whose AnimationFinish event fires at its very end; no next state is given.
        oneAnim.AddState("CharacterOneWalk", null, 5f).Event(5f, "AnimationFinish");
        one.AddComponent<AnimationActive>();
        Add<AnimtionCharacter>(walker, "characterOne", one);
        // Kyojin and Ufo each get a sprite, an Idle/Play animator, and min and max values (5 to 8,
        // 6 to 10) set as _maxMinVal and _maxMaxVal.
        Player<KyojinController>("Kyojin", canvas, -200, 300, 5f, 8f);
        Player<UfoController>("Ufo", canvas, 200, 420, 6f, 10f);
        var fps = Text("FPS", canvas, "", -280, 540);
        Add<FPSCounter>(fps.gameObject, "text", fps);

        // The focused character's picture: FadeOut swaps the sprite at OnFadeAnimationFinish.
        var charRoot = Obj("CharacterAnimationRoot", canvas, 0, 100, "GameController");
        var charAnim = charRoot.AddComponent<Animator>();
        charAnim.defaultState = "CharacterAnimationIdle";
        charAnim.AddState("CharacterAnimationIdle");
        // FadeOut (IsFadeOut, 0.3 s) calls OnFadeAnimationFinish as it ends, then goes on to a 0.3
        // s FadeIn that has no next state.
        charAnim.AddState("CharacterAnimationFadeOut", "IsFadeOut", 0.3f, "CharacterAnimationFadeIn").Event(0.3f, "OnFadeAnimationFinish");
        charAnim.AddState("CharacterAnimationFadeIn", null, 0.3f);
        var charImage = Image("CharacterAnimation", charRoot);
        Add<CharacterAnimationRootController>(charRoot, "img", charImage, "_animationGameObject", charImage.gameObject);

        // The carousel: swipe states end through the two SwipeChangeStateMachine behaviours.
        var ui = Obj("CharacterHomeUI", canvas, 0, 0, "GameController");
        ui.AddComponent<Image>();
        var anim = ui.AddComponent<Animator>();
        anim.defaultState = "CharacterHomeUIIdle";
        anim.AddState("CharacterHomeUIIdle");
        // Each swipe state calls OnAnimationStart at 0 s, lasts 0.3 s, carries its
        // ChangeStateMachine behaviour, and moves to FocusIn. FocusIn's OnAnimationFinish fires at
        // its end, 0.6 s after the swipe began.
        anim.AddState("CharacterHomeUIRightSwipe", "IsRightSwipe", 0.3f, "CharacterHomeUIFocusIn").Event(0, "OnAnimationStart").Behaviour<CharacterHomeUIRightSwipeChangeStateMachine>();
        anim.AddState("CharacterHomeUILeftSwipe", "IsLeftSwipe", 0.3f, "CharacterHomeUIFocusIn").Event(0, "OnAnimationStart").Behaviour<CharacterHomeUILeftSwipeChangeStateMachine>();
        anim.AddState("CharacterHomeUIFocusIn", null, 0.3f).Event(0.3f, "OnAnimationFinish");

        var list = Obj("CharacterList", ui);
        // Three image cards share one parent: left at x -250, right at 250, and the focused one at
        // 0.
        var leftCard = Card("LeftCharacter", list, -250);
        var rightCard = Card("RightCharacter", list, 250);
        var focus = Card("FocusCharacter", list, 0);
        var frameObj = Obj("Frame", focus.gameObject, tag: "GameController");
        frameObj.AddComponent<Image>().sprite = Sprite("Images/Home/FrameRare1");
        var frame = frameObj.AddComponent<FrameController>();
        // Fields rera1 to rera5 get FrameRare1 to FrameRare5; the frame image starts on
        // FrameRare1.
        for (int r = 1; r <= 5; r++) EngineHost.Set(frame, "rera" + r, Sprite("Images/Home/FrameRare" + r));
        var info = Obj("CharacterInfo", ui, 0, -250);
        // Info lines sit at y 0, -40, -80 and -120 inside the info block at -250. Typeface returns
        // the TypefaceAnimator, so the focus card reaches each Text through GetComponent, while
        // the controller gets the animators themselves.
        var name = Typeface("CharacterName", info, 0);
        var desc = Typeface("CharacterDescription", info, -40);
        var skill = Typeface("SkillName", info, -80);
        var skillDesc = Typeface("SkillDescription", info, -120);
        var rare = Obj("Rare", info, 0, 40);
        var stars = new GameObject[5];
        // Stars run from x -80 to 80 in steps of 40, in a row 40 above the info lines.
        for (int i = 0; i < 5; i++) stars[i] = Text("Star" + (i + 1), rare, "★", -80 + 40 * i).gameObject;
        Set(focus, "_characterNameText", name.GetComponent<Text>(), "_characterDescriptionText", desc.GetComponent<Text>(),
            "_skillNameText", skill.GetComponent<Text>(), "_skillDescriptionText", skillDesc.GetComponent<Text>(), "rareList", stars);
        var controller = ui.AddComponent<CharacterHomeUIController>();
        var leftArrow = Button("LeftArrow", ui, controller, "OnButtonLeft", null, -290, 0).gameObject;
        var rightArrow = Button("RightArrow", ui, controller, "OnButtonRight", null, 290, 0).gameObject;
        Set(controller, "_characterName", name, "_characterDescription", desc, "_skillName", skill, "_skillDescription", skillDesc,
            "_leftArrow", leftArrow, "_rightArrow", rightArrow, "_selectCharacterAnimation", anim, "_characterList", list,
            "_focusCharacterUIController", focus, "_leftCharacterUIController", leftCard, "_rightCharacterUIController", rightCard);

        var bar = Obj("Bar", canvas, 0, -420, "GameController");
        var dots = new Image[5];
        // Five dots from x -80 to 80, all starting on DotOff; the bar controller gets both
        // sprites.
        for (int i = 0; i < 5; i++) dots[i] = Image("Dot" + (i + 1), bar, Sprite("Images/Home/DotOff"), -80 + 40 * i);
        Add<BarController>(bar, "dots", dots, "dotOff", Sprite("Images/Home/DotOff"), "dotOn", Sprite("Images/Home/DotOn"));

        // Start (Main), Mission and Gacha.
        var select = Obj("HomeSelect", canvas, 0, -500, "GameController");
        var homeSelect = select.AddComponent<HomeSelectController>();
        // Start sits in the middle, Mission at x -220 and Gacha at 220. Only the Start button is
        // handed to the controller.
        var startButton = NavButton("StartButton", select, homeSelect, "OnChnageGameStar", "Start", 0);
        NavButton("MissionButton", select, homeSelect, "OnChangeMissionStart", "Mission", -220);
        NavButton("GachaButton", select, homeSelect, "OnChangeGachaStart", "Gacha", 220);
        Set(homeSelect, "_selectCharacterAnimation", anim, "_gameStartButton", startButton);

        var money = Obj("GameMoney", canvas, 200, 540, "GameController");
        Add<GameMoneyView>(money, "_gameMoney", Text("Value", money));

        // The best-score ranking around the player (filled by HomeSystemManager's ranking callback).
        var ranking = Obj("Ranking", canvas, 0, 420, "GameController");
        // Three rows at y 40, 0 and -40 within the ranking block.
        Add<RankingListView>(ranking, "_rankingTop", Rank("RankingTop", ranking, 40), "_rankingCenter", Rank("RankingCenter", ranking, 0),
            "_rankingBottom", Rank("RankingBottom", ranking, -40));

        // Name change: the dialog shows with its fade-in; the end of its fade-out refreshes the ranking.
        var nameChange = Obj("NameChange", canvas, tag: "GameController");
        // Both parts start inactive. Hidden turns them off and FadeIn turns them on; Shown and
        // FadeOut leave them as they are.
        var nameBack = Obj("NameDialogBack", nameChange, active: false);
        nameBack.AddComponent<Image>();
        var namePanel = Obj("NameDialog", nameChange, active: false);
        Text("Title", namePanel, "Your name", 0, 100);
        var nameField = Text("NameField", namePanel);
        var nameAnim = Fades(nameChange, "NameChange");
        nameAnim.states[0].Active("NameDialog", false).Active("NameDialogBack", false);
        nameAnim.states[1].Active("NameDialog", true).Active("NameDialogBack", true);
        // Only FadeOut, states[3], carries an event, at the end of its 0.3 s.
        nameAnim.states[3].Event(0.3f, "OnFadeOutAnimationFinish");
        var nameController = nameChange.AddComponent<NameChangeController>();
        Set(nameController, "_nameChangeDialogPanel", namePanel, "_nameChangeDialogPanelBg", nameBack, "_nameTextField", nameField,
            "_okButton", Button("OkButton", namePanel, nameController, "UpdateName", null, -100, -100));
        Button("CloseButton", namePanel, nameController, "OnClose", null, 100, -100);
        // The name button sits on the ranking row at x 250.
        Button("NameButton", ranking, nameController, "OnViewNameChangeDialog", null, 250);

        // Home characters drop from a point above the screen; the floor under it removes those that land.
        var shot = Obj("HomeShotPoint", null, 0, -7);
        // A 20-wide, 1-high collider at world y -7, below the shot points.
        Add<BoxCollider2D>(shot, "size", new Vector2(20, 1));
        // Points at x -1.5, 0 and 1.5 and local y 13, which is world y 6.
        for (int i = 0; i < 3; i++) Obj("ShotPoint" + (i + 1), shot, -1.5f + 1.5f * i, 13);
        Add<HomeShotPointController>(shot, "_characterHome", Resources.Load<GameObject>("Prefabs/Home/HomeCharacter"));

        // Sharing: a Twitter post (screenshot) opens the share dialog; LINE opens its address.
        var dialog = Obj("ShareDialog", canvas);
        var dialogPanel = Obj("ShareDialogPanel", dialog, active: false);
        Text("Message", dialogPanel, "Posted. Thanks for sharing!");
        var dialogAnim = dialog.AddComponent<Animator>();
        dialogAnim.defaultState = "ShareDialogClosed";
        // Closed hides the panel. Open (IsOpen, 0.3 s) shows it and moves to Opened. Close
        // (IsClose, 0.3 s) sets neither a next state nor an Active rule.
        dialogAnim.AddState("ShareDialogClosed").Active("ShareDialogPanel", false);
        dialogAnim.AddState("ShareDialogOpen", "IsOpen", 0.3f, "ShareDialogOpened").Active("ShareDialogPanel", true);
        dialogAnim.AddState("ShareDialogOpened");
        dialogAnim.AddState("ShareDialogClose", "IsClose", 0.3f);
        var dialogController = dialog.AddComponent<DialogController>();
        Button("CloseButton", dialogPanel, dialogController, "OnClose", null, 0, -100);
        var share = Obj("Share", canvas, 0, -350, "GameController");
        // The share controller gets the dialog controller; its Twitter and LINE buttons sit at x
        // -100 and 100.
        var sns = Add<SocialNetworkingServiceController>(share, "_snsDialog", dialogController);
        Button("TwitterButton", share, sns, "OnTwitterShare", null, -100);
        Button("LineButton", share, sns, "OnLineShare", null, 100);

        // Rules: the panel hides itself at the end of its fade-out (AnimationActive).
        var rule = Obj("Rule", canvas, tag: "GameController");
        Image("RulePanel", rule, Sprite("Images/Home/Rule"));
        Text("RuleText", rule, "Trace three or more blocks of one colour to clear them before the frame fills up.");
        var ruleAnim = Fades(rule, "Rule");
        ruleAnim.states[3].Event(0.3f, "AnimationFinish");
        rule.AddComponent<AnimationActive>();
        // The panel handed to the rule controller is the Rule object itself.
        var ruleController = Add<RuleController>(rule, "_rulePanel", rule);
        Button("CloseButton", rule, ruleController, "OnFadeOut", null, 0, -400);

        // Options: sliders for BGM and SE, the version text.
        var option = Obj("Option", canvas, tag: "GameController");
        var optionAnim = Fades(option, "Option");
        // Events fire at the ends of FadeIn and FadeOut, 0.3 s each.
        optionAnim.states[1].Event(0.3f, "OnFadeInAnimationFinish");
        optionAnim.states[3].Event(0.3f, "OnAnimationFinish");
        var back = Image("BackPanel", option).gameObject;
        var panel = Obj("OptionPanel", option);
        var sliders = option.AddComponent<SoundSliderController>();
        // BGM sits at y 100 and SE at y 0, both ranging from 0 to 1; each change calls the named
        // SoundSliderController method.
        var bgm = Slider("BgmSlider", panel, sliders, "SetBgmVolume", 100);
        var se = Slider("SeSlider", panel, sliders, "SetSeVolume", 0);
        Set(sliders, "_bgmSlider", bgm, "_seSlider", se);
        // The option controller also receives the option animator and an empty version text at y
        // -200.
        var optionController = Add<OptionController>(option, "_anm", optionAnim, "_backPanel", back, "_optionPanel", panel,
            "_versionText", Text("Version", panel, "", 0, -200));
        Button("CloseButton", panel, optionController, "OnFadeOut", null, 0, -300);

        // Credits: the board is shown and hidden by the credit animation.
        var credit = Obj("Credit", canvas);
        // The board starts inactive. CreditHidden keeps it off and CreditFadeIn turns it on;
        // CreditFadeOut returns to CreditHidden after 0.3 s, which turns it off again.
        var board = Obj("CreditBoard", credit, active: false);
        Text("CreditText", board, "Planning, programming, art, sound: the team. Thanks for playing!");
        var creditAnim = credit.AddComponent<Animator>();
        creditAnim.defaultState = "CreditHidden";
        creditAnim.AddState("CreditHidden").Active("CreditBoard", false);
        creditAnim.AddState("CreditFadeIn", "IsFadeIn", 0.3f, "CreditShown").Active("CreditBoard", true);
        creditAnim.AddState("CreditShown");
        creditAnim.AddState("CreditFadeOut", "IsFadeOut", 0.3f, "CreditHidden");

        // Last, so its Start (which fills the carousel) follows the Start of the views it uses.
        var system = Obj("HomeSystemManager", tag: "GameController");
        // Fixed values set on the manager by field name: 300 for _gameMoney, 20 for _maxCombo, 200
        // for _totalEraserBlock, and so on.
        var manager = Add<HomeSystemManager>(system, "_credit", credit, "_gameMoney", 300, "_maxCombo", 20, "_totalEraserBlock", 200,
            "_bombSkillBootCount", 5, "_bombSkillEraserBlockCount", 100, "_colorSkillBootCount", 5, "_deleteSkillBootCount", 5,
            "_deleteSkillEraserBlockCount", 100, "_bigSkillBootCount", 5, "_skillBootCount", 20, "_rainbowSkillBootCount", 5);
        var menu = Obj("Menu", canvas, 0, 480);
        // Four menu buttons at x -240, -80, 80 and 240 in the row at y 480. The credit close
        // button lives on the board but also calls the manager.
        Button("RankingButton", menu, manager, "LobiRanking", null, -240);
        Button("RuleButton", menu, manager, "OnRule", null, -80);
        Button("OptionButton", menu, manager, "OnOption", null, 80);
        Button("CreditButton", menu, manager, "OnCredit", null, 240);
        Button("CloseButton", board, manager, "OnCreditClose", null, 0, -300);
        var debug = Obj("Debug", canvas, -250, -100);
        string[] fuel = { "OnFuel", "OnAllFuel", "OnFuelPlay", "OnFuelScore", "OnFuelMission" };
        // Substring(2) drops the first two letters, so OnFuel gives FuelButton and OnAllFuel gives
        // AllFuelButton. The buttons step down by 40, from y 0 to -160.
        for (int i = 0; i < fuel.Length; i++) Button(fuel[i].Substring(2) + "Button", debug, manager, fuel[i], null, 0, -40 * i);
    }

    static CharacterUIController Card(string name, GameObject parent, float x)
    {
        // An image with no sprite, placed at x on the card row.
        var go = Image(name, parent, null, x).gameObject;
        return go.AddComponent<CharacterUIController>();
    }

    static TypefaceAnimator Typeface(string name, GameObject parent, float y)
    {
        var t = Text(name, parent, "", 0, y);
        // Returns the animator, not the Text.
        return t.gameObject.AddComponent<TypefaceAnimator>();
    }

    static Button NavButton(string name, GameObject parent, HomeSelectController target, string method, string label, float x)
    {
        var b = Button(name, parent, target, method, null, x);
        // Button adds the navigation method first, and the click sound is added second.
        b.onClick.AddPersistentListener(target, "OnButtonSound");
        Text("Label", b.gameObject, label);
        return b;
    }

    static RankingView Rank(string name, GameObject parent, float y)
    {
        var go = Obj(name, parent, 0, y);
        // Columns: icon at x -250, rank at -200, name at -100, score at 150.
        return Add<RankingView>(go, "_name", Text("Name", go, "", -100), "_rankNumber", Text("Rank", go, "", -200),
            "_score", Text("Score", go, "", 150), "_icon", Image("Icon", go, null, -250));
    }

    static Slider Slider(string name, GameObject parent, SoundSliderController target, string method, float y)
    {
        var s = Obj(name, parent, 0, y).AddComponent<Slider>();
        s.minValue = 0; s.maxValue = 1;
        s.onValueChanged.AddPersistentListener(target, method, s);
        return s;
    }

    // Hidden, FadeIn (IsFadeIn), Shown, FadeOut (IsFadeOut): states[0..3].
    static Animator Fades(GameObject go, string prefix)
    {
        // After 0.3 s, FadeIn leads to Shown and FadeOut to Hidden. Callers attach Active rules
        // and events by index, so a state added ahead of these four would shift every one of them.
        var a = go.AddComponent<Animator>();
        a.defaultState = prefix + "Hidden";
        a.AddState(prefix + "Hidden");
        a.AddState(prefix + "FadeIn", "IsFadeIn", 0.3f, prefix + "Shown");
        a.AddState(prefix + "Shown");
        a.AddState(prefix + "FadeOut", "IsFadeOut", 0.3f, prefix + "Hidden");
        return a;
    }

    static void Player<T>(string name, GameObject parent, float x, float y, float min, float max) where T : Component
    {
        // Sprite and state names come from name: "Kyojin" loads Images/Home/Kyojin and gets
        // KyojinIdle plus a 2 s KyojinPlay on IsPlay, with no next state.
        var go = Image(name, parent, Sprite("Images/Home/" + name), x, y).gameObject;
        var a = go.AddComponent<Animator>();
        a.defaultState = name + "Idle";
        a.AddState(name + "Idle");
        a.AddState(name + "Play", "IsPlay", 2f);
        Add<T>(go, "_maxMinVal", min, "_maxMaxVal", max);
    }
}
