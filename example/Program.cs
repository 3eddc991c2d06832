// The start: does Unity's part for the scripts in src/. It loads a scene of the build list in
// Scenes.cs (scene 0, or the index given) and plays it with one command a line.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // The build list has to be filled before a scene index is opened. With no argument scene 0
        // opens, and an argument that is not an integer makes int.Parse throw before anything
        // runs.
        Scenes.Register();
        Engine.Open(args.Length > 0 ? int.Parse(args[0]) : 0);
        Engine.Frame();
        string line;
        // The loop stops when the engine asks to quit, when input ends (ReadLine gives null), or
        // when a line reads "quit" once trimmed. Output is written as it comes, so an empty string
        // prints nothing.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.Write(Command(line));
        }
    }

    // Runs one command and returns what it prints.
    public static string Command(string line)
    {
        // Only spaces separate words, and runs of them collapse. A blank line gives no words and
        // does nothing.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }
        // The name is the whole rest of the line with its inner spaces kept, so "click New Game"
        // gives "New Game". This works because the trimmed line starts with words[0].
        string name = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "wait":
                // Numbers are read with the invariant culture, so "0.5" parses on any machine. A
                // command missing its arguments throws out of Command instead of printing a
                // message.
                Engine.Run(Number(words[1]));
                return "";
            case "key":
                Input.FeedKey(Enum.Parse<KeyCode>(words[1]));
                Engine.Frame();
                return "";
            case "swipe":
                float dx = Number(words[1]);
                float dy = Number(words[2]);
                // A swipe always starts at the screen centre. With an 800-wide screen, "swipe 100
                // 0" goes from x 400 to x 500 and ends where it moved, running one frame per
                // phase.
                float x = Engine.ScreenWidth / 2;
                float y = Engine.ScreenHeight / 2;
                Touch(TouchPhase.Began, x, y);
                Touch(TouchPhase.Moved, x + dx, y + dy);
                Touch(TouchPhase.Ended, x + dx, y + dy);
                return "";
            case "tap":
                Touch(TouchPhase.Began, Number(words[1]), Number(words[2]));
                Touch(TouchPhase.Ended, Number(words[1]), Number(words[2]));
                return "";
            case "click":
                // A button that exists but is not interactable counts as not found, so it prints
                // "can't click". The click calls the listeners directly, not through any pointer.
                Button button = Find<Button>(name, b => b.interactable);
                if (button == null)
                {
                    return "can't click " + name + "\n";
                }
                button.onClick.Invoke();
                Engine.Frame();
                return "";
            case "slide":
                // The last word is the value and the rest is the name, so "slide Music 0.5" gives
                // the name "Music" and the value 0.5.
                name = name.Substring(0, name.Length - words[words.Length - 1].Length).Trim();
                Slider slider = Find<Slider>(name);
                if (slider == null)
                {
                    return "no slider " + name + "\n";
                }
                slider.value = Number(words[words.Length - 1]);
                Engine.Frame();
                return "";
            case "toggle":
                Toggle toggle = Find<Toggle>(name);
                if (toggle == null)
                {
                    return "no toggle " + name + "\n";
                }
                toggle.isOn = !toggle.isOn;
                Engine.Frame();
                return "";
            case "show":
                StringBuilder text = new StringBuilder("scene " + Engine.ActiveScene + "\n");
                // Only root objects start a listing. Their children follow by recursion, indented
                // two spaces per level.
                foreach (GameObject go in Engine.Objects)
                {
                    if (go.transform.parent == null)
                    {
                        Show(go, "", text);
                    }
                }
                return text.ToString();
        }
        // An unknown word is reported, not thrown, so the loop carries on.
        return "unknown command: " + words[0] + "\n";
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    private static void Touch(TouchPhase phase, float x, float y)
    {
        Input.FeedTouch(phase, x, y);
        Engine.Frame();
    }

    // The first active object of that name with a T that can be used.
    private static T Find<T>(string name, Predicate<T> usable = null) where T : Component
    {
        // When several objects share a name, the first usable one in Engine.Objects order wins.
        // Inactive parents hide their children here through activeInHierarchy.
        foreach (GameObject go in Engine.Objects)
        {
            T found = go.GetComponent<T>();
            if (go.name == name && go.activeInHierarchy && found != null && (usable == null || usable(found)))
            {
                return found;
            }
        }
        return null;
    }

    private static void Show(GameObject go, string indent, StringBuilder text)
    {
        // An object that is itself inactive is left out together with its whole subtree, so hidden
        // panels and the Prefabs holder print nothing.
        if (!go.activeSelf)
        {
            return;
        }
        Vector3 p = go.transform.position;
        text.Append(indent + go.name + (go.tag == "Untagged" ? "" : " [" + go.tag + "]"));
        // The world position is printed with at most two decimals: (2, 0.5) prints as " (2, 0.5)"
        // and 1.456 prints as 1.46.
        text.Append(string.Format(CultureInfo.InvariantCulture, " ({0:0.##}, {1:0.##})", p.x, p.y));
        // Notes are appended in component order, so an object with both a Slider and a Text shows
        // both.
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Text t) text.Append(" \"" + t.text + "\"");
            if (c is Slider s) text.Append(" slider " + s.value.ToString("0.##", CultureInfo.InvariantCulture));
            if (c is Toggle g) text.Append(g.isOn ? " on" : " off");
            if (c is Button b && !b.interactable) text.Append(" disabled");
            if (c is Tilemap m) text.Append(" " + m.tileCount + " tiles");
            if (c is AudioSource a) text.Append((a.isPlaying ? " playing" : " silent") + " at " + a.volume.ToString("0.##", CultureInfo.InvariantCulture));
            if (c is SpriteRenderer r && !r.enabled) text.Append(" hidden");
        }
        text.Append("\n");
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Show(go.transform.GetChild(i).gameObject, indent + "  ", text);
        }
    }
}
