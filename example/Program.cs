// The start: does the host's part for the game's first scene, as the engine would load it. It
// creates what the preloader scene holds, wires the inspector fields, activates it, and steps the
// frame loop until the title scene has loaded.
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static void Main()
    {
        EngineLoop.Reset();
        BuildPreloaderScene();
        while (EngineLoop.LoadedScene != "TitleScene" && !EngineLoop.QuitRequested)
            EngineLoop.Step();
    }

    /// <summary>Creates and activates what the preloader scene holds for its scripts.</summary>
    public static void BuildPreloaderScene()
    {
        // Built inactive, so that the fields are wired before Awake runs, as in a loaded scene.
        var scene = new GameObject("PreloaderScene");
        scene.SetActive(false);

        var logo = new GameObject("Logo");
        logo.transform.SetParent(scene.transform, false);
        logo.AddComponent<SpriteRenderer>();

        var transition = new GameObject("Transition");
        transition.transform.SetParent(scene.transform, false);
        transition.AddComponent<Animator>();
        var tipText = new GameObject("TipText");
        tipText.transform.SetParent(transition.transform, false);
        tipText.AddComponent<Text>();

        var mainManager = new GameObject("_MainManager");
        mainManager.transform.SetParent(scene.transform, false);
        mainManager.AddComponent<TransitionManager>().TransitionClip = new AnimationClip { length = 1f };

        // The services that live through the whole run and that no script creates.
        var integration = new GameObject("_IntegrationManager");
        integration.SetActive(false);
        integration.AddComponent<GameManager>();
        integration.AddComponent<MyGameCenter>();
        integration.AddComponent<MyGameThriveScript>();
        integration.AddComponent<StoreManager>();

        var preloader = new GameObject("Preloader");
        preloader.transform.SetParent(scene.transform, false);
        preloader.AddComponent<PreloaderManager>().LogoImage = logo;

        integration.SetActive(true);
        scene.SetActive(true);
    }
}
