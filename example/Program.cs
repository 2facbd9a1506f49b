// The start: does the Unity player's part. It opens a scene (MainMenu, the build's first, unless one is
// named), runs its scripts, and reads commands from standard input, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Must come before the first Load, or Engine.layout is still the empty default and the scene has
// no objects.
Layouts.Install();
Engine.Load(args.Length > 0 ? args[0] : Engine.Scenes[0]);
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    // Splits only at the first space, so "load Level 3" gives the command load and the argument
    // "Level 3".
    string[] words = line.Trim().Split(' ', 2);
    string arg = words.Length > 1 ? words[1] : null;
    if (words[0] == "") continue;
    Console.WriteLine("> " + line.Trim());
    switch (words[0])
    {
        case "wait":
            // Seconds become frames at 30 a second, truncated: "wait 1.5" runs 45 frames; the loop
            // stops early once a script quits.
            for (int frames = (int)(float.Parse(arg, CultureInfo.InvariantCulture) * 30); frames > 0 && !Engine.quit; frames--) Engine.Frame();
            break;
        case "enter":
            var trigger = GameObject.Find(arg);
            // Takes the first active collider tagged Player; in a level layout that is a driven
            // vehicle on an active stand.
            var player = Object.FindObjectsOfType<Collider>().FirstOrDefault(c => c.tag == "Player");
            if (trigger == null || player == null) Console.WriteLine("no active " + (trigger == null ? arg : "Player"));
            else Engine.Trigger(trigger, player);
            // A frame follows so that a scene load asked for during the trigger takes place.
            Engine.Frame();
            break;
        case "load":
            Engine.Load(arg);
            break;
        case "show":
            Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
            foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects()) Show(root, "  ");
            break;
        default:
            Click(words[0], arg);
            Engine.Frame();
            break;
    }
}

// A button's click or pointer event: METHOD of the one active script that has it, or Type.METHOD.
static void Click(string name, string arg)
{
    string[] parts = name.Split('.');
    string method = parts[^1];
    // GetMethod by name finds public methods only; a hit must take no parameter when no argument
    // is given, and exactly one when it is.
    var hits = Object.FindObjectsOfType<MonoBehaviour>()
        .Where(s => parts.Length == 1 || s.GetType().Name == parts[0])
        .Select(s => (script: s, method: s.GetType().GetMethod(method)))
        .Where(h => h.method != null && h.method.GetParameters().Length == (arg == null ? 0 : 1)).ToList();
    // Several instances of one type count as one type and the first is used; two different types
    // need the Type.METHOD form.
    if (hits.Select(h => h.script.GetType()).Distinct().Count() != 1)
    {
        Console.WriteLine(hits.Count == 0 ? "no active script has " + name : "several scripts have " + method + ": say Type." + method);
        return;
    }
    var (script, info) = hits[0];
    // The argument text is converted to the parameter's type, so "BoostBtn true" passes the bool
    // true.
    object[] values = arg == null ? null : new[] { Convert.ChangeType(arg, info.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
    try { info.Invoke(script, values); }
    catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
}

static void Show(GameObject o, string indent)
{
    Console.WriteLine(indent + o.name + (o.activeSelf ? "" : " (inactive)")
        + string.Concat(o.GetComponents<Component>().Select(c => " | " + State(c))));
    for (int i = 0; i < o.transform.childCount; i++) Show(o.transform.GetChild(i).gameObject, indent + "  ");
}

static string State(Component c) => c.GetType().Name + c switch
{
    Text t => " \"" + t.text + "\"",
    AudioSource a when a.isPlaying => " playing",
    Camera k => " at " + k.transform.position,
    _ => ""
} + (c is Behaviour b && !b.enabled ? " (disabled)" : "");
