// Stand-in for the engine's player program (the host's part): builds the scene (a MainCamera and
// a GameStart object with the launcher), ticks the frame loop and reads commands from standard
// input: screen, click NAME, wait SECONDS, test, quit. On Android it also stands in for the ad
// plugin. Not the engine; a small console host written for this port.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using BDFramework.UFlux;
using BDFramework.UnitTest;
using Code.Game.Lib;
using Game;
using Game.GameCore;
using GameMain.Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
    static int Main(string[] args)
    {
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--editor") Application.isEditor = true;
            else if (args[i] == "--platform" && i + 1 < args.Length)
                Application.platform = args[++i] == "android" ? RuntimePlatform.Android : args[i] == "ios" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.LinuxPlayer;
            else if (args[i] == "--version-url" && i + 1 < args.Length) GameConfig.version_url = args[++i];
            else { Console.WriteLine("usage: GameHost [--editor] [--platform android|ios] [--version-url URL]"); return 2; }
        }

        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 1, -10);
        Transform uiRoot = UIManager.Inst.Root;
        new GameObject("GameStart").AddComponent<GameStart>();
        if (Application.platform == RuntimePlatform.Android)
            GameEventManager.AddEventListener("play_ad", user => PlayerLoop.StartCoroutine(PlayAd(user)));

        Tick(5);
        Console.WriteLine("GameHost ready: screen | click NAME | wait SECONDS | test | quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            try
            {
                switch (parts[0])
                {
                    case "": break;
                    case "screen": Screen(uiRoot); break;
                    case "click": Click(uiRoot, arg); break;
                    // Frames here are not paced by wall-clock time as a real player's are: the
                    // host runs them back to back, 50 per second of the requested time, so "wait
                    // 1.5" ticks Math.Round(1.5 * 50) = 75 frames as fast as they compute.
                    case "wait": Tick((int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) * 50)); break;
                    case "test": RunUnitTests(); break;
                    case "quit": return 0;
                    default: Console.WriteLine("unknown command: " + line); break;
                }
            }
            catch (Exception e) { Console.WriteLine("[Exception] " + e); }
        }
        return 0;
    }

    static void Tick(int frames)
    {
        for (int i = 0; i < frames; i++) PlayerLoop.Tick();
    }

    /// <summary>The ad plugin stand-in: the ad "plays" for a second, then reports that it finished and closed.</summary>
    static IEnumerator PlayAd(object user)
    {
        Console.WriteLine("[Ad] playing an ad for user " + user);
        yield return new WaitForSeconds(1);
        GameEventManager.DispatchEvent("play_ad_finish_and_close");
    }

    /// <summary>Prints the active windows under UIRoot, layer by layer, each active node with what it shows.</summary>
    static void Screen(Transform uiRoot)
    {
        Console.WriteLine("--- screen");
        foreach (Transform layer in uiRoot)
            foreach (Transform window in layer)
                if (window.gameObject.activeSelf)
                {
                    Console.WriteLine(window.name + " (" + layer.name + ")");
                    PrintNodes(window, "");
                }
        Console.WriteLine("---");
    }

    static void PrintNodes(Transform parent, string prefix)
    {
        foreach (Transform child in parent)
        {
            if (!child.gameObject.activeSelf) continue;
            string path = prefix + child.name;
            var shown = new List<string>();
            Text text = child.GetComponent<Text>();
            if (text != null) shown.Add("\"" + text.text + "\"");
            Slider slider = child.GetComponent<Slider>();
            if (slider != null) shown.Add("value=" + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
            Image image = child.GetComponent<Image>();
            if (image != null && image.sprite != null) shown.Add("sprite=" + image.sprite.name);
            GameButton button = child.GetComponent<GameButton>();
            if (button != null) shown.Add("[button " + button.game_event + "]");
            Console.WriteLine("  " + path + (shown.Count > 0 ? " " + string.Join(" ", shown) : ""));
            PrintNodes(child, path + "/");
        }
    }

    /// <summary>Pointer down, up and click on the first active object of that name, topmost window first.</summary>
    static void Click(Transform uiRoot, string name)
    {
        GameObject target = null;
        foreach (Transform layer in ((IEnumerable)uiRoot).Cast<Transform>().Reverse())
            foreach (Transform window in ((IEnumerable)layer).Cast<Transform>().Reverse())
                if (target == null && window.gameObject.activeSelf) target = FindActive(window, name);
        if (target == null) target = GameObject.Find(name);
        if (target == null) { Console.WriteLine("click: no active object named " + name); return; }
        // Unlike the engine's event system, which raycasts to find the object under the pointer
        // and passes each event up to the nearest parent that handles it, this sends events only
        // to the named object itself. Only the first handler component of each kind gets the
        // event, with a fresh PointerEventData that carries no position or button.
        var data = new PointerEventData();
        IPointerDownHandler down = target.GetComponent<IPointerDownHandler>();
        if (down != null) down.OnPointerDown(data);
        IPointerUpHandler up = target.GetComponent<IPointerUpHandler>();
        if (up != null) up.OnPointerUp(data);
        IPointerClickHandler click = target.GetComponent<IPointerClickHandler>();
        if (click != null) click.OnPointerClick(data);
    }

    static GameObject FindActive(Transform t, string name)
    {
        if (t.name == name) return t.gameObject;
        foreach (Transform child in t)
        {
            if (!child.gameObject.activeSelf) continue;
            GameObject hit = FindActive(child, name);
            if (hit != null) return hit;
        }
        return null;
    }

    /// <summary>Runs the [UnitTest] methods of the loaded game code (main part, then the hotfix part when loaded), each class and method in its order.</summary>
    static void RunUnitTests()
    {
        int before = Assert.Failures, thrown = 0, count = 0;
        foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetName().Name == "Code" || a.GetName().Name == "CodeModule").OrderBy(a => a.GetName().Name))
            foreach (Type type in asm.GetTypes().Where(t => t.GetCustomAttribute<UnitTestAttribute>() != null).OrderBy(t => t.GetCustomAttribute<UnitTestAttribute>().Order).ThenBy(t => t.MetadataToken))
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public).Where(m => m.GetCustomAttribute<UnitTestAttribute>() != null)
                             .OrderBy(m => m.GetCustomAttribute<UnitTestAttribute>().Order).ThenBy(m => m.MetadataToken))
                {
                    count++;
                    Console.WriteLine("[UnitTest] " + type.Name + "." + method.Name + " " + type.GetCustomAttribute<UnitTestAttribute>().Des + " - " + method.GetCustomAttribute<UnitTestAttribute>().Des);
                    try { method.Invoke(null, null); }
                    catch (TargetInvocationException e) { Console.WriteLine("[UnitTest] FAIL: " + e.InnerException.Message); thrown++; }
                }
        Tick(10);
        Console.WriteLine("[UnitTest] " + count + " run, " + (Assert.Failures - before + thrown) + " failed");
    }
}
