/*
 * Builds the shared managers, each on its own root object tagged GameController, then a
 * FadeController root holding its two transitions and two canvases; MissionScene and TitleScene
 * call Build before adding anything of their own.
 */
using UnityEngine;
using static SceneKit;

// The managers every scene holds (tagged GameController); a later scene's copies remove themselves in Awake.
public static class PersistentManagers
{
    public static void Build()
    {
        Add<GameSystemManager>(Obj("GameSystemManager", tag: "GameController"));
        Add<SoundSystemManager>(Obj("SoundSystemManager", tag: "GameController"));
        Add<GameUserDataManager>(Obj("GameUserDataManager", tag: "GameController"));
        Add<GameMasterDataManager>(Obj("GameMasterDataManager", tag: "GameController"));
        Add<GameResourceManager>(Obj("GameResourceManager", tag: "GameController"));
        Add<PrefabsManager>(Obj("PrefabsManager", tag: "GameController"));
        Add<LobiManager>(Obj("LobiManager", tag: "GameController"));

        // FadeController/EMTCanvas holds the two transitions, FadeController/BlackCanvas the black fade's image.
        var root = Obj("FadeController", tag: "GameController");
        var fade = root.AddComponent<FadeController>();
        // Both canvases start inactive, and the two transitions made under EMTCanvas inherit that,
        // so they are not active in the hierarchy at first.
        var emt = Obj("EMTCanvas", root, active: false);
        emt.AddComponent<Canvas>();
        var black = Obj("BlackCanvas", root, active: false);
        black.AddComponent<Canvas>();
        var start = Obj("StartTransition", emt).AddComponent<EMTransition>();
        var finish = Obj("FinishTransition", emt).AddComponent<EMTransition>();
        // The start transition's completion calls fade.OnTransitionComplete and the finish
        // transition's calls fade.OnFinishTransitionComplete, as persistent listeners bound by
        // method name.
        start.onTransitionComplete.AddPersistentListener(fade, "OnTransitionComplete");
        finish.onTransitionComplete.AddPersistentListener(fade, "OnFinishTransitionComplete");
        fade.emtCanvas = emt;
        fade.blackCanvas = black;
        fade.startTransition = start;
        fade.finishTransition = finish;
    }
}
