// The host's part: loads the Menu scene, then runs typed commands on the engine stand-in and
// prints the screen after each.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main ()
    {
        Scenes.Load ();
        Console.WriteLine (Screen ());
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine ()) != null)
        {
            Console.WriteLine (Execute (line));
        }
    }

    /// <summary>
    /// Runs one command and gives the screen after it, or one line saying what was not found.
    /// </summary>
    public static string Execute (string line)
    {
        string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        if (words.Length == 2 && command == "click")
        {
            Button button = Active ().Select (o => o.GetComponent<Button> ()).FirstOrDefault (b => b != null && b.gameObject.name == words[1]);
            if (button == null)
            {
                return "no button " + words[1];
            }
            button.onClick ();
        }
        else if (words.Length == 2 && command == "key" && new[] { "R", "Jump", "Shield" }.Contains (words[1]))
        {
            Host.Press (words[1]);
        }
        else if (words.Length == 3 && command == "axis" && (words[1] == "Horizontal" || words[1] == "Vertical") && float.TryParse (words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
        {
            Host.SetAxis (words[1], value);
            return Screen ();
        }
        else if (words.Length == 2 && command == "wait" && float.TryParse (words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Host.Wait (seconds);
            return Screen ();
        }
        else if (words.Length == 3 && (command == "hit" || command == "leave"))
        {
            GameObject a = Find (words[1]);
            GameObject b = Find (words[2]);
            if (a == null || b == null)
            {
                return "no object " + (a == null ? words[1] : words[2]);
            }
            if (!Host.Contact (a, b, command == "hit"))
            {
                return "no contact between " + words[1] + " and " + words[2];
            }
        }
        else if (words.Length == 2 && command == "spawn")
        {
            GameObject prefab = Host.FindPrefab (words[1]);
            if (prefab == null)
            {
                return "no prefab " + words[1];
            }
            UnityEngine.Object.Instantiate (prefab, Vector3.zero, Quaternion.identity);
        }
        else if (words.Length == 1 && command == "objects")
        {
            return string.Join ("\n", Active ().Select (o => o.name + " [" + o.tag + "] " + o.transform.position)) + "\n" + Screen ();
        }
        else
        {
            return "unknown command: " + line;
        }
        // One frame, and one more after a scene load, so that the new scene's Starts have run
        // before the next command, as they have before Unity draws it.
        if (Host.Frame ())
        {
            Host.Frame ();
        }
        return Screen ();
    }

    /// <summary>
    /// The scene's name, the texts that are not empty and the buttons, on active objects.
    /// </summary>
    public static string Screen ()
    {
        StringBuilder screen = new StringBuilder ("== " + SceneManager.GetActiveScene ().name + " ==\n");
        foreach (Text text in Active ().Select (o => o.GetComponent<Text> ()).Where (t => t != null && !string.IsNullOrEmpty (t.text)))
        {
            screen.Append (text.text.Replace ("\n", " | ")).Append ('\n');
        }
        screen.Append ("buttons: ").AppendJoin (' ', Active ().Where (o => o.GetComponent<Button> () != null).Select (o => o.name));
        return screen.ToString ();
    }

    static GameObject[] Active ()
    {
        return Host.Objects.Where (o => o.activeInHierarchy).ToArray ();
    }

    /// <summary>
    /// The first active object of that name; "(Clone)" may be left off.
    /// </summary>
    static GameObject Find (string name)
    {
        return Active ().FirstOrDefault (o => o.name == name || o.name == name + "(Clone)");
    }
}
