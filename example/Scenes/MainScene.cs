/*
 * Builds the puzzle round. First come box colliders for the frame, the trigger bands above it, the
 * dead zone and the base below, then the respawn point and the throwing character. After that come
 * the canvas views, the manager objects, and panels for ads, ready, game over, continue, respawn
 * countdown, pause and result. Most controllers and views sit on objects tagged GameController and
 * get their parts by field name. Box, Bar and Anim build colliders, full energy bars and animators
 * whose states are then adjusted by index, with states[0] as the default.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

// The Main scene (the puzzle round). World: camera at 0,0 (size 5, x -2.82..2.82, y -5..5); blocks (1x1) slide in at
// y 4 from the left, meet GirlCharacter at the top right and are thrown up and left into the frame (floor top y -4,
// inner walls x -2.5..2.5, left wall top y 2, right wall top y 1). A block thrown over the left wall, or spilling over
// the lower right wall from a full pile, falls through DeadZone (y -8..-7) and shatters on Dai below it.
public static class MainScene
{
    /// <summary>
    /// The tag shared by the scene's controllers and views.
    /// </summary>
    const string GC = "GameController";

    public static void Build()
    {
        PersistentManagers.Build();

        var camGo = Obj("Main Camera", tag: "MainCamera");
        camGo.transform.position = new Vector3(0, 0, -10);
        var cam = camGo.AddComponent<Camera>();
        // The kill camera sits at the main camera's position and starts inactive.
        var killCam = Obj("KillCamera", tag: "MainCamera", active: false);
        killCam.transform.position = new Vector3(0, 0, -10);
        killCam.AddComponent<Camera>();

        // The frame that holds the pile, and the zones around it.
        var stage = Obj("Stage");
        var waku = Obj("Waku", stage);
        // The floor is 2 high at y -5, so its top is at -4. The left wall is 1 wide at x -3, so
        // its inner face is at -2.5; being 7 high at y -1.5, its top is at 2. The right wall at x
        // 3 is 6 high at y -2, so its top is at 1.
        Box("Floor", waku, 0, -5, 7, 2, tag: "Waku");
        Box("LeftWall", waku, -3, -1.5f, 1, 7, tag: "Waku");
        Box("RightWall", waku, 3, -2, 1, 6, tag: "Waku");
        // Two trigger bands across the 5-wide inside of the frame, from y 0 to 1 and from y 1 to
        // 2.
        Box("PitchWaku", stage, 0, 0.5f, 5, 1, true);
        Box("PitchPinchWaku", stage, 0, 1.5f, 5, 1, true);
        // 40 wide at y -7.5, so it spans y -8 to -7 well beyond both walls; Dai below it spans y
        // -10 to -9.
        var deadZone = Box("DeadZone", stage, 0, -7.5f, 40, 1, true, GC);
        Add<DeadZoneController>(deadZone);
        Box("Dai", stage, 0, -9.5f, 40, 1, tag: "Dai");
        // At x -3.4, just left of the camera's edge at -2.82, on the y 4 lane.
        Add<RespawnPointController>(Obj("RespawnPoint", stage, -3.4f, 4, GC));

        // The character that throws the blocks: its trigger is what a sliding block meets.
        var girl = Box("GirlCharacter", stage, 3.15f, 4, 0.6f, 1.2f, true, GC);
        Add<CharacterAttackPointController>(girl);
        var chara = Obj("Character", girl, -0.4f, 0.3f, GC);
        chara.AddComponent<SpriteRenderer>();
        // Idle first. Attack (IsAttack, 0.3 s) has no next state, FadeOut (IsFadeOut, 0.5 s) leads
        // into Hidden, and FadeIn (IsFadeIn, 0.5 s) has no next state.
        Anim(chara, "Idle", ("Attack", "IsAttack", 0.3f, null), ("FadeOut", "IsFadeOut", 0.5f, "Hidden"), ("Hidden", null, 0, null), ("FadeIn", "IsFadeIn", 0.5f, null));
        var effect = Obj("AttackEffect", chara);
        // The effect's own Idle/Attack animator is what CharacterAnimationPointController receives
        // as _anmEffect.
        Add<CharacterAnimationPointController>(chara, "_anmEffect", Anim(effect, "Idle", ("Attack", "IsAttack", 0.3f, null)));
        var wakuCtl = Add<WakuController>(Obj("WakuController"), "waku", waku);

        // UI: score, combo, coins, skill gauge, life, skill/shake/pause buttons.
        var canvas = Obj("Canvas");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasScaler>();
        var score = Obj("Score", canvas, -200, 520, GC);
        var scoreText = Text("Value", score, "0");
        // The score, combo and coin values each get a TypefaceAnimator on their Text object.
        Add<ScoreView>(score, "scoreValueText", scoreText, "scoreAnimation", scoreText.gameObject.AddComponent<TypefaceAnimator>());
        var combo = Obj("Combo", canvas, 0, 420, GC);
        var comboText = Text("Value", combo);
        Add<ComboView>(combo, "scoreValueText", comboText, "scoreValueTextTypeFace", comboText.gameObject.AddComponent<TypefaceAnimator>(),
            "scoreValueTextComboString", Text("Label", combo));
        // ComboValueWarning has no trigger and zero length; this animator goes to ScoreController
        // as _anm.
        var comboAnm = Anim(combo, "ComboValueIdle", ("ComboValueWarning", null, 0, null));
        var coin = Obj("Coin", canvas, 200, 520, GC);
        var coinText = Text("Value", coin, "0");
        Add<CoinView>(coin, "coinValueText", coinText, "coinAnimation", coinText.gameObject.AddComponent<TypefaceAnimator>());
        var gauge = Obj("SkillGauge", canvas, -200, -500, GC);
        Add<SkillGaugeView>(gauge, "_skillGauge", gauge.AddComponent<EnergyBar>());
        var life = Obj("Life", canvas, 200, 460, GC);
        // The life bar has a max of 1, matching _limitLife 1, and starts full.
        Add<LimitLifeView>(life, "limitValueText", Text("Label", life, "LIFE"), "_life", Bar(life, 1));

        var manager = Obj("PuzzleSystemManager", tag: GC);
        var dialog = Obj("AdsDialog", canvas);
        // Closed; Open (IsOpen, 0.3 s) into Opened; Close (IsClose, 0.3 s) back to Closed.
        // states[0] and states[1] are therefore Closed and Open.
        var dialogAnm = Anim(dialog, "Closed", ("Open", "IsOpen", 0.3f, "Opened"), ("Opened", null, 0, null), ("Close", "IsClose", 0.3f, "Closed"));
        dialogAnm.states[0].Active("Window", false);   // the window shows from Open to the end of Close
        dialogAnm.states[1].Active("Window", true);
        var dialogCtl = Add<DialogController>(dialog);
        var window = Obj("Window", dialog);
        Text("Message", window, "Thanks for watching! You got 800 coins.");
        Button("CloseButton", window, dialogCtl, "OnClose", null, 0, -100);
        // Eight block sprites, indexed 0 (red) to 7 (white) in this order.
        var psm = Add<PuzzleSystemManager>(manager, "blockSprites", new[] { "red", "blue", "green", "yellow", "purple", "orange", "pink", "white" }
            .Select(c => Sprite("Block/" + c)).ToArray(), "_limitLife", 1, "_untiyAdsDialog", dialogCtl);
        var comboTimer = Text("ComboTimer", combo);
        // Disabled, so ScoreController still gets the text under the field name test, but Show,
        // which prints only enabled texts, leaves it out.
        comboTimer.enabled = false;
        Add<ScoreController>(Obj("ScoreController", tag: GC), "test", comboTimer, "_anm", comboAnm);
        Add<GameDragController>(Obj("GameDrag", tag: GC));
        Add<BombBlockTouchController>(Obj("BombBlockTouch", tag: GC));
        var skillButton = Button("SkillButton", canvas, psm, "OnSkillEffectBegin", null, 200, -500);
        // SelectCharacter gets the skill button's object; the shake button calls the frame
        // controller.
        Add<SelectCharacterController>(Obj("SelectCharacter", tag: GC), "skillButton", skillButton.gameObject);
        Button("ShakeButton", canvas, wakuCtl, "OnShake", null, 0, -500);

        var drawLine = Obj("DrawLine", tag: GC);
        // The line ends sit at (-2.8169, 5) and (2.8169, -5), the top-left and bottom-right
        // corners of the camera view.
        Add<DrawLineView>(drawLine, "_mainCam", cam, "startPoint", Obj("LineStart", drawLine, -2.8169f, 5), "endPoint", Obj("LineEnd", drawLine, 2.8169f, -5));

        // Ready and game-over panels: their animators' states end with the behaviours that move the round on.
        var ready = Obj("ReadyPanel", canvas);
        Text("Message", ready, "READY... GO!");
        // ReadyPlay is states[1], so the behaviour goes on it; the game-over panel below repeats
        // the same shape.
        Anim(ready, "Idle", ("ReadyPlay", "IsPlay", 2f, null)).states[1].behaviours.Add(typeof(ReadyAnimationPlayStateMachine));
        Add<ReadyController>(Obj("ReadyController", tag: GC), "_readyPanel", ready);

        var over = Obj("GameOverPanel", canvas);
        Text("Message", over, "GAME OVER");
        Anim(over, "Idle", ("GameOverPlay", "IsPlay", 2f, null)).states[1].behaviours.Add(typeof(GameOverAnimationPlayStateMachine));
        Add<GameOverController>(Obj("GameOverController", tag: GC), "_gameOverPanel", over);

        // Kill camera and the continue offer.
        Add<KillCameraController>(Obj("KillCameraController", tag: GC), "_mainCamera", camGo, "_killCamera", killCam, "_startGameObject", camGo, "_deadZone", deadZone);
        var cont = Obj("ContinuePanel", canvas, 0, 0, GC);
        var contFade = Anim(cont, "Idle", ("FadeOut", "IsFadeOut", 0.5f, null));
        // The 0.5 s fade-out calls AnimationFinish at its end.
        contFade.states[1].events.Add(new AnimationEventDef { time = 0.5f, method = "AnimationFinish" });
        Add<ContinuePanelAnimationController>(cont);
        var contCtl = Add<ContinueController>(Obj("ContinueController", tag: GC));
        EngineHost.Set(contCtl, "_continuePanel", cont);
        // The countdown bars start full at 100.
        EngineHost.Set(contCtl, "_seekBar", Bar(Obj("Countdown", cont), 100));
        EngineHost.Set(contCtl, "_continueText", Text("ContinueText", cont, "Continue? Watch a video to play on with one life.").gameObject);
        EngineHost.Set(contCtl, "_resumeText", Text("ResumeText", cont, "Thanks for watching!").gameObject);
        // The continue, game-over and resume buttons call Stop, GameOver and Resume on the
        // continue controller.
        EngineHost.Set(contCtl, "_continueButton", Button("ContinueButton", cont, contCtl, "Stop").gameObject);
        EngineHost.Set(contCtl, "_gameOverButton", Button("GameOverButton", cont, contCtl, "GameOver").gameObject);
        EngineHost.Set(contCtl, "_resumeButton", Button("ResumeButton", cont, contCtl, "Resume").gameObject);
        EngineHost.Set(contCtl, "_deadZone", deadZone);
        var respawn = Obj("RespawnLimit", canvas, 0, 300, GC);
        // Same fade shape as the continue panel, written with Event rather than events.Add.
        Anim(respawn, "Idle", ("FadeOut", "IsFadeOut", 0.5f, null)).states[1].Event(0.5f, "AnimationFinish");
        respawn.AddComponent<AnimationActive>();   // hides the countdown at the end of its fade-out
        var respawnPanel = Obj("Panel", respawn);
        Text("Message", respawnPanel, "Next block in");
        Add<RespawnLimitPanelView>(respawn, "_panel", respawnPanel, "_seekBar", Bar(Obj("Countdown", respawnPanel), 100));

        // Pause.
        var pausePanel = Obj("PausePanel", canvas);
        var pause = Add<PauseController>(Obj("PauseController", tag: GC), "_pausePanel", pausePanel);
        // The pause animator has only its Idle state.
        EngineHost.Set(pause, "_animator", Anim(pausePanel, "Idle"));
        // The pause button sits at the top right, at (250, 560); the other three are on the pause
        // panel.
        Button("PauseButton", canvas, pause, "Pause", null, 250, 560);
        Button("PauseResume", pausePanel, pause, "Resume");
        Button("PauseRetry", pausePanel, pause, "Retry");
        Button("PauseHome", pausePanel, pause, "Home");

        // Result: the count-up, the bonus moving into the total, the best-score animation, coins, retry and home.
        var result = Obj("ResultPanel", canvas);
        // ResultIn (IsPlay, 0.5 s) moves to Shown.
        Anim(result, "Idle", ("ResultIn", "IsPlay", 0.5f, "Shown"), ("Shown", null, 0, null));
        var frame = Obj("Frame", result);
        Text("ScoreLabel", frame, "SCORE");
        var resultScore = Text("ResultScore", frame, "0", 0, 200);
        // The score, additional bonus and best score texts are tagged GameController along with
        // their view components.
        resultScore.gameObject.tag = GC;
        resultScore.gameObject.AddComponent<TextCountUpEffectView>();
        Text("BonusLabel", frame, "BONUS");
        var bonus = Text("Bonus", frame, "0");
        var bonusAnim = bonus.gameObject.AddComponent<TypefaceAnimator>();
        // The bonus animation lasts 0.5 s. Its onComplete is wired further down, once the view
        // exists, to call OnBonusScoreAnimationFinish.
        bonusAnim.duration = 0.5f;
        var addBonus = Text("AdditionalBonus", frame);
        addBonus.gameObject.tag = GC;
        var addBonusAnm = Anim(addBonus.gameObject, "Idle", ("Move", "IsPlay", 0.5f, null));
        // Move and BestScore each fire their event at their own end, 0.5 s and 1 s.
        addBonusAnm.states[1].events.Add(new AnimationEventDef { time = 0.5f, method = "OnCompleteAnimation" });
        addBonus.gameObject.AddComponent<BonusScoreAnimationTextView>();
        Text("BestLabel", frame, "BEST");
        var best = Text("BestScore", frame, "0");
        best.gameObject.tag = GC;
        best.gameObject.AddComponent<BestScoreAnimationTextView>();
        var bestAnim = best.gameObject.AddComponent<TypefaceAnimator>();
        Text("CoinLabel", frame, "COINS");
        var resultCoin = Text("ResultCoin", frame, "0");
        var viewGo = Obj("ResultView", result, 0, 0, GC);
        var bestScoreAnm = Anim(viewGo, "Idle", ("BestScore", "IsBestScore", 1f, null));
        bestScoreAnm.states[1].events.Add(new AnimationEventDef { time = 1f, method = "OnBestScoreFinish" });
        var view = Add<ResultView>(viewGo, "_frame", frame, "bestScoreValueText", best, "bestScoreValueTextAnim", bestAnim,
            "_bonusScoreValueText", bonus, "_bonusScoreValueTextAnim", bonusAnim, "_additionalBonusScoreValueText", addBonus,
            "_additionalBonusScoreValueTextAnimator", addBonusAnm, "_bestScoreAnimation", bestScoreAnm, "_activeScoreValueText", resultScore,
            "_coinValueText", resultCoin);
        bonusAnim.onComplete.AddPersistentListener(view, "OnBonusScoreAnimationFinish");
        Button("RetryButton", result, psm, "OnRetry");
        Button("HomeButton", result, psm, "OnHome");
        var ads = Button("AdsButton", result, psm, "OnUnityAds").gameObject;
        var fukidasi = Text("AdsMessage", result, "Watch a video for 800 coins!").gameObject;
        var adsOff = Image("AdsOff", result).gameObject;
        // ResultController gets the panel and the three ads objects: the button, the message and
        // the off image.
        Add<ResultController>(Obj("ResultController", tag: GC), "_resultPanel", result, "_unityAds", ads, "_unityAdsFukidasi", fukidasi, "_unityAdsOff", adsOff);
        BuildSkills(psm, canvas);
    }

    // A box collider (solid unless trigger) named and placed as given.
    static GameObject Box(string name, GameObject parent, float x, float y, float w, float h, bool trigger = false, string tag = null)
    {
        // Solid unless trigger is set. The frame pieces are tagged Waku and the base Dai.
        var go = Obj(name, parent, x, y, tag);
        var c = go.AddComponent<BoxCollider2D>();
        c.size = new Vector2(w, h);
        c.isTrigger = trigger;
        return go;
    }

    static EnergyBar Bar(GameObject go, int max)
    {
        var b = go.AddComponent<EnergyBar>();
        // Current is set equal to max, so a bar starts full and Show prints 100/100.
        b.valueMax = max;
        b.valueCurrent = max;
        return b;
    }

    // An animator with a default state and (name, trigger, length, next) states.
    static Animator Anim(GameObject go, string def, params (string name, string trigger, float length, string next)[] states)
    {
        var a = go.AddComponent<Animator>();
        a.defaultState = def;
        a.AddState(def);
        // A state named like the default is skipped to avoid a duplicate, which would shift later
        // indexes. For example, Anim(dialog, "Closed", Open, Opened, Close) gives the states
        // Closed, Open, Opened, Close.
        foreach (var s in states) if (s.name != def) a.AddState(s.name, s.trigger, s.length, s.next);
        return a;
    }

    // Skills: the debug button that fills the skill gauge; the skill prefabs come from Resources.
    static void BuildSkills(PuzzleSystemManager psm, GameObject canvas)
    {
        // Sits at (-250, 560) and calls OnTestSkillMax on the manager.
        Button("SkillMaxButton", canvas, psm, "OnTestSkillMax", null, -250, 560);
    }
}
