using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

// The title: logo, rising blocks from the shot points, fireworks after the title animation, Start button.
public static class TitleScene
{
    public static void Build()
    {
        PersistentManagers.Build();
        Camera();

        // The logo: blocks that reach it are destroyed (TitleController.OnCollisionEnter2D).
        var title = Obj("Title", null, 0, 2.5f);
        Add<BoxCollider2D>(title, "size", new Vector2(4, 1.5f));
        var titleController = Add<TitleController>(title);

        // Root plays the title animation: the shots start during it, the fireworks at its end.
        var root = Obj("Root");
        var anim = root.AddComponent<Animator>();
        anim.defaultState = "TitleAnimation";
        anim.AddState("TitleAnimation", null, 2f, "TitleIdle").Event(0.5f, "LogicStart");
        anim.states[0].Event(2f, "AnimationFinish");
        anim.AddState("TitleIdle");
        var points = new GameObject[3];
        for (int i = 0; i < 3; i++) points[i] = Obj("ShotPoint" + (i + 1), root, -2.6f + 2.6f * i, -6);
        var shot = Add<ShotController>(root, "shotPointList", points);
        var hanabi = Obj("HanabiPoint", root);
        for (int i = 0; i < 3; i++) Obj("HanabiShot" + (i + 1), hanabi, -2.5f + 2.5f * i, -5);
        var hanabiPoint = Add<HanabiPointController>(hanabi, "_character", Resources.Load<GameObject>("Prefabs/Title/Hanabi"));
        Add<RootController>(root, "_shotController", shot, "_hanabiPointController", hanabiPoint);

        var canvas = Obj("Canvas");
        canvas.AddComponent<Canvas>();
        Image("Logo", canvas, Sprite("Images/Title/Logo"), 0, 300);
        var start = Button("StartButton", canvas, titleController, "OnHome", null, 0, -300);
        Text("Label", start.gameObject, "Start");

        // The older black fade (BlackFadeController) with the canvas its code finds as "FadeController/BlackCanvas".
        var old = Obj("FadeController", tag: "GameController");
        old.AddComponent<BlackFadeController>();
        Obj("BlackCanvas", old).AddComponent<Canvas>();
    }

    public static void Camera(float y = 0)
    {
        var cam = Obj("Main Camera", null, 0, y, "MainCamera");
        cam.transform.position = new Vector3(0, y, -10);
        Add<Camera>(cam, "orthographicSize", 5f);
    }
}
