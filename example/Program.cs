// The console host: it does Unity's part for the game. It builds the scenes and prefabs, steps
// frames, and turns typed lines into the player's clicks and button presses and the physics' hits.
// Usage: dotnet run --project example [scene]   (then one command a line; see README.md)
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using com.ootii.Input;

static class Program
{
    /// <summary>
    /// Runs the host: registers the scene and prefab builders, creates the managers, loads the
    /// starting scene, then reads commands until input ends. Each non-blank line that does not
    /// start with # is echoed after "&gt; " and run. An exception from a command is printed as
    /// "error:" and the loop goes on, so one bad line does not end the session.
    /// </summary>
    static void Main(string[] args)
    {
        World.Register();
        World.CreateManagers();
        // The scene number comes from the first argument, or is 1 when there is none. This parse
        // sits outside the try, so a non-numeric argument ends the program.
        Engine.LoadScene(args.Length > 0 ? int.Parse(args[0]) : 1);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) { continue; }
            Console.WriteLine("> " + line);
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    /// <summary>
    /// Splits the line on spaces: words[0] is the command, and rest is everything after it,
    /// trimmed, so names with spaces survive. For example, "click Play Button" gives rest "Play
    /// Button". Main never passes an empty line, so words[0] always exists. A missing argument word
    /// throws IndexOutOfRangeException, which Main reports.
    /// </summary>
    static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = line.Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "scene":
                // The number is also stored in Constants.scenetoload, so the Loading popup, which
                // loads that value, later reloads this same scene.
                Constants.scenetoload = int.Parse(words[1]);
                Engine.LoadScene(Constants.scenetoload);
                break;
            case "wait":
                // Parsed with the invariant culture, so "0.5" means one half whatever the
                // machine's locale.
                Engine.Run(Number(words[1]));
                break;
            case "click":
                Active(rest).SendMessage("OnClick");
                break;
            case "call":
                Active(words[1]).SendMessage(words[2]);
                break;
            case "gui":
                Engine.PressButton(rest);
                Engine.Step();
                break;
            case "press":
            case "release":
                // Press and release share one call, and the flag is true only for press. The
                // archer is the object tagged MyPlayer, which only the level scene builds.
                Archer().GetComponent<ButtonInputSource>().SetButton(rest, words[0] == "press");
                break;
            case "anim":
                // The optional third word is the normalized start time on layer 0: "anim Draw 0.5"
                // plays "Base Layer.Draw" from halfway through.
                Archer().GetComponent<Animator>().Play("Base Layer." + words[1], 0, words.Length > 2 ? Number(words[2]) : 0f);
                break;
            case "hit":
                // Rings are tagged with their number, so "hit 10" finds the ring tagged "10". The
                // ring first hears a trigger entry with the arrow's collider, and then both sides
                // get the collision.
                GameObject ring = GameObject.FindGameObjectWithTag(words[1]) ?? throw new InvalidOperationException("no ring " + words[1]);
                GameObject arrow = InFlight();
                ring.SendMessage("OnTriggerEnter", arrow.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
                Strike(arrow, ring);
                break;
            case "collide":
                Strike(InFlight(), Active(rest));
                break;
            case "pref":
                PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
                break;
            case "prefs":
                // Ordinal ordering sorts keys by character code, so the listing does not depend on
                // the culture.
                foreach (var pref in Engine.Prefs.OrderBy(p => p.Key, StringComparer.Ordinal))
                {
                    Console.WriteLine(pref.Key + " = " + pref.Value);
                }
                break;
            case "show":
                // With no name given, the command prints every active label and text instead.
                if (rest.Length > 0) { Show(rest); }
                else { ShowTexts(); }
                break;
            default:
                throw new InvalidOperationException("unknown command " + words[0]);
        }
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Throws rather than returning null, so the command fails with a message that names the
    /// object.
    /// </summary>
    static GameObject Active(string name)
    {
        return GameObject.Find(name) ?? throw new InvalidOperationException("no active object " + name);
    }

    static GameObject Archer()
    {
        return GameObject.FindGameObjectWithTag("MyPlayer") ?? throw new InvalidOperationException("no archer in this scene");
    }

    /// <summary>
    /// The arrow in flight is the last object in Engine.Objects that is tagged Arrow, is active in
    /// the hierarchy and has a non-kinematic Rigidbody.
    /// </summary>
    static GameObject InFlight()
    {
        return Engine.Objects.LastOrDefault(o => o.tag == "Arrow" && o.activeInHierarchy && !o.GetComponent<Rigidbody>().isKinematic)
            ?? throw new InvalidOperationException("no arrow in flight");
    }

    // Both sides of a collision hear of it, as in Unity.
    static void Strike(GameObject arrow, GameObject other)
    {
        // Each Collision carries the other object. The struck object hears first, then the arrow.
        other.SendMessage("OnCollisionEnter", new Collision(arrow), SendMessageOptions.DontRequireReceiver);
        arrow.SendMessage("OnCollisionEnter", new Collision(other), SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Prefers an active object with this name and falls back to an inactive one, so hidden popups
    /// can still be inspected. It then prints a line for each component it checks that the object
    /// has.
    /// </summary>
    static void Show(string name)
    {
        GameObject go = Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy)
            ?? Engine.Objects.FirstOrDefault(o => o.name == name)
            ?? throw new InvalidOperationException("no object " + name);
        Transform t = go.transform;
        Console.WriteLine(name + ": " + (go.activeInHierarchy ? "active" : "inactive") + ", position " + t.position + ", angles " + t.eulerAngles);
        UILabel label = go.GetComponent<UILabel>();
        if (label != null) { Console.WriteLine("  label: " + label.text); }
        Text text = go.GetComponent<Text>();
        if (text != null) { Console.WriteLine("  text: " + text.text); }
        UISprite sprite = go.GetComponent<UISprite>();
        // Printed with two decimals in the invariant culture, so a fill of 0.5 shows as "0.50".
        if (sprite != null) { Console.WriteLine("  fill: " + sprite.fillAmount.ToString("F2", CultureInfo.InvariantCulture)); }
        Sprite picture = go.GetComponent<Image>()?.sprite ?? go.GetComponent<SpriteRenderer>()?.sprite;
        if (picture != null) { Console.WriteLine("  sprite: " + picture.name); }
        Rigidbody body = go.GetComponent<Rigidbody>();
        if (body != null) { Console.WriteLine("  velocity: " + body.velocity + (body.isKinematic ? ", kinematic" : "")); }
        // A missing component comes back as null in the array and is skipped by the check below.
        foreach (Behaviour switchable in new Behaviour[] { go.GetComponent<Camera>(), go.GetComponent<UIPanel>() })
        {
            if (switchable != null) { Console.WriteLine("  " + switchable.GetType().Name + ": " + (switchable.enabled ? "enabled" : "disabled")); }
        }
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject child = t.GetChild(i).gameObject;
            // activeSelf reports the child's own switch, so a child switched on under an inactive
            // parent still reads active.
            Console.WriteLine("  child " + child.name + ": " + (child.activeSelf ? "active" : "inactive"));
        }
    }

    static void ShowTexts()
    {
        // An object that has both a UILabel and a Text prints two lines.
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            UILabel label = go.GetComponent<UILabel>();
            if (label != null) { Console.WriteLine(go.name + ": " + label.text); }
            Text text = go.GetComponent<Text>();
            if (text != null) { Console.WriteLine(go.name + ": " + text.text); }
        }
    }
}
