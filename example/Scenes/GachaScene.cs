/*
 * Builds the gacha scene from plain objects whose controllers receive their parts by field name.
 * One GachaController serves as the target of each button the scene creates. The result panel is
 * driven by GachaResultAnimationController and a two-state animator. The machine is a walled box
 * holding six physics balls, and a play animator's timed events call BallEffect and
 * FinishAnimation. The canvas carries the coin view, the draw button and its not-enough-coins
 * message.
 */
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

// The Gacha scene: coins, the draw button, the capsule machine with its balls, the result panel.
public static class GachaScene
{
    public static void Build()
    {
        PersistentManagers.Build();
        var cam = Obj("Main Camera", tag: "MainCamera");
        cam.AddComponent<Camera>();

        var gacha = Obj("GachaController", tag: "GameController");
        // This controller receives both listeners of every Btn button: the click sound and the
        // action.
        var ctrl = gacha.AddComponent<GachaController>();

        // The result panel comes before the machine: its Start hides its parts before the machine's Start hides it.
        var res = Obj("GachaResult", tag: "GameController");
        var effect = Image("Effect", res, Sprite("Images/Gacha/effect"));
        var forward = Obj("Forward", res);
        var frame = Image("Frame", forward, Sprite("Images/Gacha/frame1"));
        var chara = Image("Character", forward);
        var name = Text("Name", forward);
        var stars = Obj("Stars", forward);
        var rare = new GameObject[5];
        // Five stars sit at x -1, -0.5, 0, 0.5 and 1. rare[i], rareMsg[i] and frame sprite i all
        // describe rarity i + 1, so the three lists share length and order.
        for (int i = 0; i < 5; i++) rare[i] = Text("Star" + (i + 1), stars, "★", -1 + i * 0.5f).gameObject;
        var msgs = Obj("RareMessage", forward);
        string[] rareText = { "Common", "Uncommon", "Rare", "Super Rare", "Legend" };
        var rareMsg = new GameObject[5];
        for (int i = 0; i < 5; i++) rareMsg[i] = Text("Rare" + (i + 1), msgs, rareText[i]).gameObject;
        var newObj = Obj("New", forward);
        newObj.AddComponent<Image>();
        Text("Label", newObj, "NEW");
        var result = Obj("Result", res);
        Text("Message", result, "You got a character!");
        Btn("AgainButton", result, ctrl, "OnIdle");
        Btn("HomeButton", result, ctrl, "OnHome");
        var back = Btn("BackButton", res, ctrl, "OnIdle").gameObject;
        // Each field name string is followed by the value for that field of the new component.
        Add<GachaResultAnimationController>(res, "_forward", forward, "_result", result, "_backButton", back,
            "_rareList", rare, "_frameList", Sprites("Images/Gacha/frame", 5), "_rareMessageList", rareMsg,
            "_characterImage", chara, "_frameImage", frame, "_name", name, "_newMessageImageObject", newObj, "_effect", effect.gameObject);
        var ra = res.AddComponent<Animator>();
        ra.defaultState = "Open";
        // Open lasts 1 s and then moves to Shown; its Rotate event fires at 0.9 s, before the
        // change.
        ra.AddState("Open", null, 1f, "Shown").events.Add(new AnimationEventDef { time = 0.9f, method = "Rotate" });
        ra.AddState("Shown");

        // Capsule machine: a box of walls holding the balls.
        var machine = Obj("GachaMachine", null, 0, -1);
        // Positions are relative to the machine at y -1, so the floor's centre is at world y -3.
        // The walls are 0.4 thick, leaving an inside from -2.3 to 2.3 across and from -1.8 to 2.3
        // up.
        Wall("Floor", machine, 0, -2, 5, 0.4f);
        Wall("Ceiling", machine, 0, 2.5f, 5, 0.4f);
        Wall("LeftWall", machine, -2.5f, 0, 0.4f, 5);
        Wall("RightWall", machine, 2.5f, 0, 0.4f, 5);
        for (int i = 0; i < 6; i++)
        {
            // Two rows of three. i % 3 picks the column (x -1.5, 0 or 1.5) and the sprite ball1 to
            // ball3; i / 3 picks the row (y -1.2 or -0.4). Ball1 to Ball3 therefore sit below
            // Ball4 to Ball6.
            var ball = Obj("Ball" + (i + 1), machine, -1.5f + (i % 3) * 1.5f, -1.2f + (i / 3) * 0.8f, "Ball");
            ball.AddComponent<SpriteRenderer>().sprite = Sprite("Images/Gacha/ball" + (i % 3 + 1));
            var rb = ball.AddComponent<Rigidbody2D>();
            rb.mass = 100; rb.gravityScale = 1;
            // Colliders are 0.7 square and rows are 0.8 apart, so the two rows start 0.1 apart.
            ball.AddComponent<BoxCollider2D>().size = new Vector2(0.7f, 0.7f);
        }

        var anim = Obj("GachaAnimation", tag: "GameController");
        Add<GachaAnimationController>(anim, "_gachaBall", machine, "_gachaResult", res);
        var an = anim.AddComponent<Animator>();
        an.defaultState = "Idle";
        an.AddState("Idle");
        // Play starts on IsPlay, lasts 3 s and returns to Idle. BallEffect fires at 0.2, 1 and 1.8
        // s, and FinishAnimation at 2.9 s, just before the return.
        var play = an.AddState("Play", "IsPlay", 3f, "Idle");
        foreach (var t in new[] { 0.2f, 1f, 1.8f }) play.events.Add(new AnimationEventDef { time = t, method = "BallEffect" });
        play.events.Add(new AnimationEventDef { time = 2.9f, method = "FinishAnimation" });

        var canvas = Obj("Canvas");
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasScaler>();
        var coins = Obj("Coins", canvas, 0, 500, "GameController");
        Add<GachaGameMoneyView>(coins, "_gameMoney", Text("Value", coins));
        var playObj = Obj("GachaPlay", canvas, 0, -400, "GameController");
        var playBtn = Btn("PlayButton", playObj, ctrl, "OnPlay");
        Text("Label", playBtn.gameObject, "Draw (10000 coins)");
        Add<GachaPlayView>(playObj, "_gachaPlayText", Text("Message", playObj, "Not enough coins: a draw costs 10000"), "_gachaPlayButton", playBtn);
        Btn("HomeButton", canvas, ctrl, "OnHome", -250, 500);
    }

    // A button that plays the click sound, then calls the controller.
    static Button Btn(string name, GameObject parent, GachaController ctrl, string method, float x = 0, float y = 0)
    {
        // Both listeners target the same controller. No label is made here, so the draw button
        // gets its Label text separately.
        var b = Button(name, parent, ctrl, "OnButtonSound", null, x, y);
        b.onClick.AddPersistentListener(ctrl, method);
        return b;
    }

    static void Wall(string name, GameObject parent, float x, float y, float w, float h)
    {
        // A solid box collider, w by h, centred at (x, y) in the parent's space, with no sprite.
        Obj(name, parent, x, y).AddComponent<BoxCollider2D>().size = new Vector2(w, h);
    }
}
