/*
 * Plays the engine host's part: starts a scene, turns typed commands into key presses, swipes and
 * button clicks, runs the frames and reports what a player sees.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    internal static readonly List<(string name, GameObject obj, Action act)> buttons = new List<(string, GameObject, Action)>();
    internal static readonly List<GameObject> panels = new List<GameObject>();
    private static readonly string[] keys = { "up", "down", "left", "right", "z", "q", "s", "d", "f", "space", "escape" };

    public static void Start(string scene, bool swipe, int seed)
    {
        Engine.Reset();
        UnityEngine.Random.InitState(seed);
        Scenes.Register(swipe);
        Engine.Load(Scenes.names.IndexOf(scene));
        Engine.Frame();
    }

    // Runs one command and returns the report that follows it.
    public static string Run(string line)
    {
        string[] w = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return Report();
        if (keys.Contains(w[0]))
        {
            int count = w.Length > 1 ? int.Parse(w[1]) : 1;
            for (int i = 0; i < count && !Engine.quit; i++)
            {
                Input.Press(w[0]);
                Frames(0.1f);
            }
        }
        else if (w[0] == "hold" && w.Length == 3)
        {
            Input.Hold(w[1], true);
            Frames(Seconds(w[2]));
            Input.Hold(w[1], false);
        }
        else if (w[0] == "swipe" && w.Length == 2)
        {
            var to = new Dictionary<string, Vector3> { { "up", new Vector3(0, 50, 0) }, { "down", new Vector3(0, -50, 0) }, { "left", new Vector3(-50, 0, 0) }, { "right", new Vector3(50, 0, 0) } };
            Vector3 end = to[w[1]];
            Input.Mouse(true, false, Vector3.zero);
            Engine.Frame();
            Input.Mouse(false, false, end);
            Engine.Frame();
            Input.Mouse(false, true, end);
            Frames(0.1f);
        }
        else if (w[0] == "click")
        {
            var button = buttons.FirstOrDefault(b => w.Length > 1 && b.name == w[1] && b.obj.activeInHierarchy);
            if (w.Length > 1 && button.act == null) return "no button \"" + w[1] + "\" is shown";
            // A bare click is a mouse press; on a touch screen a button is tapped too.
            Input.Mouse(w.Length == 1 || Scenes.swipeMode, false, Vector3.zero);
            button.act?.Invoke();
            Engine.Frame();
            Input.Mouse(false, true, Vector3.zero);
            Frames(0.1f);
        }
        else if (w[0] == "wait" && w.Length == 2)
        {
            Frames(Seconds(w[1]));
        }
        else
        {
            return "commands: up|down|left|right|z|q|s|d|f|space|escape [N], hold KEY SECONDS, swipe DIR, click [BUTTON], wait SECONDS";
        }
        return Report();
    }

    public static void Frames(float seconds)
    {
        for (int i = 0; i < Mathf.RoundToInt(seconds / Time.fixedDeltaTime) && !Engine.quit; i++) Engine.Frame();
    }

    public static string Report()
    {
        var sb = new StringBuilder("[" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "]");
        List<GameObject> live = Engine.Live().ToList();
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>()) sb.Append(" " + t.text);
        if (Time.timeScale != 1f) sb.Append(Time.timeScale == 0f ? " (paused)" : " (time x" + Time.timeScale + ")");
        sb.Append("\n  shown: " + string.Join(", ", panels.Where(p => p.activeInHierarchy).Select(p => p.name)
            .Concat(live.Where(g => g.GetComponent<AudioSource>() != null && g.GetComponent<BoxCollider>() == null).Select(g => g.name))
            .Concat(live.Select(g => g.GetComponent<Camera>()).Where(c => c != null && c.enabled).Select(c => c.name))
            .Concat(live.Select(g => g.GetComponent<Animator>()).Where(a => a != null && a.triggers.Count > 0 && a.gameObject.GetComponentInParent<Rigidbody>()?.name != "Player")
                .Select(a => a.name + " animation " + a.triggers.Last() + " x" + a.triggers.Count))
            .Concat(live.Select(g => g.GetComponent<Slider>()).Where(s => s != null).Select(s => s.name + " " + s.value.ToString("0.##", CultureInfo.InvariantCulture)))));
        sb.Append("\n  buttons: " + string.Join(", ", buttons.Where(b => b.obj.activeInHierarchy).Select(b => b.name).Distinct()));
        GameObject player = GameObject.Find("Player");
        if (player == null)
        {
            sb.Append("\n  player: gone");
        }
        else
        {
            Vector3 p = player.transform.position;
            sb.Append("\n  player: " + p + " facing " + player.transform.forward);
            GameObject holder = GameObject.Find("Terrains");
            if (holder != null)
            {
                sb.Append("\n  ahead: " + string.Join(", ", Enumerable.Range(0, holder.transform.childCount).Select(i => holder.transform.GetChild(i).gameObject)
                    .Where(b => b.transform.position.x > p.x - 0.5f && b.transform.position.x < p.x + 4)
                    .Select(b => "x" + b.transform.position.x + " " + b.name.Replace("(Clone)", "") + (b.transform.Find("tirets")?.gameObject.activeSelf == true ? " with dashes" : ""))));
            }
            sb.Append("\n  near: " + string.Join(", ", live.Where(g => g != player && g.transform.parent == null && g.GetComponent<BoxCollider>() is BoxCollider b
                    && b.size.x < 5 && g.tag != "Ground" && g.GetComponent<Renderer>()?.enabled != false && Mathf.Abs(g.transform.position.x - p.x) < 4 && Mathf.Abs(g.transform.position.z - p.z) < 10 + b.size.z / 2)
                .Select(g => g.name + " " + g.transform.position + (g.GetComponent<AudioSource>()?.enabled == true ? " sounding" : ""))));
        }
        foreach (string line in Engine.printed) sb.Append("\n  > " + line);
        Engine.printed.Clear();
        if (Engine.quit) sb.Append("\nThe game has quit.");
        return sb.ToString();
    }

    private static float Seconds(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }
}
