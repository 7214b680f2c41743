/*
 * The scene comes from the first argument or defaults to the crop screen. A line is either a
 * built-in word (open, key, wait, touch, load) with an argument, or the name of a public
 * parameterless method declared on a script in the scene, which is invoked by reflection. After
 * each known line, Show prints every object four to a row with its components' states, then the
 * prefs.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Unity's part: opens a scene, then takes one command a line and runs a frame after each.
Engine.buildScene = name =>
{
    Scenes.Build(name);
    // Load clears the objects before it calls this, so a count of zero means Scenes.Build knew no
    // such name and built nothing.
    if (Engine.Objects.Count == 0) Console.WriteLine("This example doesn't hold scene " + name + ": type load SCENE.");
};
Engine.Load(args.Length > 0 ? args[0] : Scenes.Crop);
Show();
string line;
while ((line = Console.ReadLine()) != null)
{
    // Splits at the first space only, so "key Escape" gives the word key and the argument Escape,
    // and a bare word leaves the argument empty.
    var words = line.Trim().Split(' ', 2);
    var arg = words.Length > 1 ? words[1] : "";
    var found = Engine.Objects.FirstOrDefault(o => o.name == arg);
    // Takes the first MonoBehaviour of each object and keeps the first one whose own type declares
    // the word as a public method with no parameters. The built-in words are tested before this
    // match is used.
    var method = Engine.Objects.Select(o => o.GetComponent<MonoBehaviour>()).Where(b => b != null)
        .Select(b => (b, m: b.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes)))
        .FirstOrDefault(x => x.m != null);
    Console.WriteLine("> " + line);
    if (words[0] == "open" && found != null) found.SetActive(true);
    else if (words[0] == "key" && Enum.TryParse(arg, out KeyCode key)) Engine.Press(key);
    else if (words[0] == "wait" && float.TryParse(arg, out var seconds)) Engine.Wait(seconds);
    else if (words[0] == "touch" && Engine.Objects.Any(o => o.GetComponent<OnFinish>() != null))
    {
        var other = new GameObject(arg) { tag = arg }.AddComponent<Collider>();
        Engine.Trigger(Engine.Objects.First(o => o.GetComponent<OnFinish>() != null), other);
    }
    else if (words[0] == "load") UnityEngine.SceneManagement.SceneManager.LoadScene(arg);
    else if (method.m != null) method.m.Invoke(method.b, null);
    else
    {
        Console.WriteLine("Unknown command or method here: " + line);
        continue;
    }
    Engine.Frame();
    Show();
}

static void Show()
{
    Console.WriteLine("scene " + Engine.scene + ", timeScale " + Time.timeScale);
    foreach (var row in Engine.Objects.Select(Describe).Chunk(4)) Console.WriteLine("  " + string.Join(" | ", row));
    Console.WriteLine("  PlayerPrefs: " + string.Join(", ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
}

static string Describe(GameObject o)
{
    var s = o.name + (o.activeSelf ? " on" : " off");
    var button = o.GetComponent<Button>();
    var text = o.GetComponent<Text>();
    var animator = o.GetComponent<Animator>();
    var sound = o.GetComponent<AudioSource>();
    if (button != null) s += ", button " + (button.interactable ? "on" : "off");
    if (text != null) s += ", text " + (text.enabled ? "on" : "off") + (text.text == "" ? "" : " \"" + text.text + "\"");
    if (animator != null) s += ", animator " + (animator.enabled ? "on" : "off");
    if (sound != null) s += ", clicks " + sound.timesPlayed;
    return s;
}
