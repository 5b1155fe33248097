using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

// The Mission scene: the mission list, the reward popup and the way back Home.
public static class MissionScene
{
    public static void Build()
    {
        PersistentManagers.Build();
        Add<Camera>(Obj("Main Camera", null, 0, 0, "MainCamera"));
        var system = Add<MissionSystemManager>(Obj("MissionSystemManager", null, 0, 0, "GameController"));

        var canvas = Obj("Canvas");
        canvas.AddComponent<Canvas>();
        Text("Title", canvas, "ミッション", 0, 500);
        Button("BackButton", canvas, system, "OnBackHome", null, -250, 500);

        // The list controller; nodes from Prefabs/Mission/Node go under its list object.
        var scroll = Obj("MissionScroll", canvas, 0, 0, "GameController");
        var list = Obj("MissionList", scroll);
        var listController = Add<MissionListController>(scroll, "_missionList", list);

        // The popup view; its window is a direct child, as MissionPopupWindowAnimation expects.
        var popup = Obj("MissionPopup", canvas, 0, 0, "GameController");
        var window = Obj("PopUpWindow", popup, 0, 0, null, false);
        window.AddComponent<Image>();
        window.AddComponent<MissionPopupWindowAnimation>();
        var anim = window.AddComponent<Animator>();
        anim.defaultState = "FadeIn";
        anim.AddState("FadeIn", null, 0.25f, "Open");
        anim.AddState("Open");
        anim.AddState("FadeOut", "IsFadeOut", 0.25f, "Open").Event(0.25f, "OnAnimationFinish");
        var desc = Text("Description", window, "", 0, 100);
        var image = Image("Image", window, Sprite("Images/Mission/coin"));
        var chara = Image("CharacterImage", window);
        Button("CloseButton", window, listController, "OnClose", null, 0, -200);
        Add<MissionPopupWindowView>(popup, "_description", desc, "_image", image.gameObject,
            "_characterImage", chara.gameObject, "_popUpWindow", window);
    }
}
