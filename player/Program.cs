// The game's start: what scenes 0 (title), 1 (town) and 2 (battle) hold, then the engine's frame
// loop (the Unity stand-in in stubs/) on standard input.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// The scenes are registered before anything loads, so LoadScene(0) can build the title scene.
    /// Run then drives the frames from console input and writes to console output.
    /// </summary>
    public static void Main()
    {
        AddScenes();
        Engine.LoadScene(0);
        Engine.Run(Console.In, Console.Out);
    }

    /// <summary>
    /// Each lambda is stored under its scene number and, each time it is invoked, builds that
    /// scene's objects from new GameObjects.
    /// </summary>
    public static void AddScenes()
    {
        Engine.AddScene(0, () =>
        {
            // The localization manager's object exists before the title canvas and its components
            // are created.
            new GameObject("LocalizationManager").AddComponent<LocalizationManager>();
            GameObject canvas = new GameObject("Canvas");
            canvas.AddComponent<TitleScript>();
            canvas.AddComponent<SceneScript>();
            // The languages are appended in this order, so English comes before Spanish in the
            // dropdown's options.
            canvas.transform.Find("Image/LanguageDropdown").GetComponent<UnityEngine.UI.Dropdown>().AddOptions(new List<string> { "English", "Spanish" });
        });
        Engine.AddScene(1, () =>
        {
            new GameObject("Canvas").AddComponent<TownScript>();
        });
        Engine.AddScene(2, () =>
        {
            GameObject canvas = new GameObject("Canvas");
            canvas.AddComponent<PrimaryData>();
            canvas.AddComponent<AdScript>();
            new GameObject("ImageBackground").AddComponent<Level>();
        });
    }
}
