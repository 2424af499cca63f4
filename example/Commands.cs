/*
 * Runs the game from text commands. Start registers the scene builders once, resets the engine,
 * loads the main scene and prints status. Run splits a line into words and picks a case by the
 * first word and the argument count. Each command becomes simulated input, frames, a direct change
 * to scene objects, or console output, and a status line follows. Tap, Drag and "wait" all step
 * time through Frame, which runs one engine frame and then moves the main camera to the ball's x.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: runs the player loop on typed commands, one a line, and prints one status
/// line after each. Serves the start and the tests alike.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Makes sure Scenes.Register runs only once per process, even when Start is called again for a
    /// new run.
    /// </summary>
    static bool registered;

    // A fresh start: every object goes, and "Scene" is built and loaded.
    public static void Start()
    {
        if (!registered) { Scenes.Register(); registered = true; }
        Engine.Reset();
        Engine.LoadNow(Scenes.MainScene);
        Status();
    }

    public static void Run(string line)
    {
        // RemoveEmptyEntries treats runs of spaces as one, so "wait   2" gives two words. A blank
        // line gives no words and returns before any status line is printed.
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // Num uses the invariant culture, so "0.5" parses the same under any locale. It is only
        // reached after a guard has checked the word count and the numbers.
        float Num(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        // Exactly n words after the command, each a number.
        bool Nums(int n) => words.Length == n + 1 && words.Skip(1).All(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out _));
        switch (words[0])
        {
            // Case order matters. "tap 3 4" takes this numeric form. "tap Player" falls to the
            // name form, and so does "tap 3", which looks for an object named "3".
            case "tap" when Nums(2): Tap(new Vector3(Num(1), Num(2), 0)); break;
            case "tap" when words.Length == 2:
                var target = GameObject.Find(words[1]);
                if (target == null) Console.WriteLine("no active object " + words[1]);
                else Tap(Camera.main.WorldToScreenPoint(target.transform.position));
                break;
            // The seconds are rounded to a whole number of frames. If FrameTime were 0.02, "wait
            // 1" would run 50 frames, and any wait shorter than half a frame would run none.
            case "wait" when Nums(1): for (int i = 0, n = (int)Math.Round(Num(1) / Engine.FrameTime); i < n; i++) Frame(); break;
            case "drag" when Nums(1): Drag(Num(1)); break;
            case "move" when Nums(2):
                var ball = GameObject.FindGameObjectWithTag("Player");
                // With no active Player-tagged object, the command changes nothing but still
                // prints status.
                if (ball == null) break;
                // Standing in for the rope swing, the ball is put there at rest.
                ball.transform.position = new Vector3(Num(1), Num(2), ball.transform.position.z);
                // Zeroing the velocity stops the ball carrying its old motion from the new spot.
                ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                break;
            case "show": Show(string.Join(" ", words.Skip(1))); break;
            case "prefs": foreach (var l in PlayerPrefs.Lines()) Console.WriteLine(l); break;
            // Reached by unknown words, and also by known commands with the wrong argument count
            // or a non-number where a number is needed.
            default: Console.WriteLine("commands: tap NAME | tap X Y | wait SECONDS | drag PIXELS | move X Y | show NAME | prefs"); break;
        }
        // Printed after every non-blank line, including unknown or failed commands.
        Status();
    }

    /// <summary>
    /// A tap spans two frames at one screen point. Input.Set is given the flags true,false before
    /// the first frame and false,true before the second.
    /// </summary>
    static void Tap(Vector3 screen)
    {
        Input.Set(screen, true, false);
        Frame();
        Input.Set(screen, false, true);
        Frame();
    }

    // The camera follows the ball's x.
    static void Frame()
    {
        // The camera moves after the engine frame, so scripts running in that frame still see the
        // camera where the previous frame left it.
        Engine.Frame();
        var ball = GameObject.FindGameObjectWithTag("Player");
        var cam = Camera.main;
        if (ball != null && cam != null)
            cam.transform.position = new Vector3(ball.transform.position.x, cam.transform.position.y, cam.transform.position.z);
    }

    // As the scroll view's event trigger does: Scrolling(true), the content moved, Scrolling(false).
    static void Drag(float pixels)
    {
        var content = GameObject.Find("Content");
        // GameObject.Find only sees active objects, so this message appears whenever the Content
        // object is inactive, not just when it is missing.
        if (content == null) { Console.WriteLine("no shop carousel"); return; }
        var snap = content.GetComponent<SnapScrolling>();
        snap.Scrolling(true);
        var rect = content.GetComponent<RectTransform>();
        // Only x changes. A positive pixel count shifts the content right by that many units of
        // its anchored position.
        rect.anchoredPosition = new Vector2(rect.anchoredPosition.x + pixels, rect.anchoredPosition.y);
        Frame();
        // Scrolling(false) comes after one frame with the content displaced, so the snap logic
        // sees the moved position.
        snap.Scrolling(false);
    }

    static void Status()
    {
        // Collects "name=text" for every active object with a non-empty TextMeshPro text. Inactive
        // objects and empty texts are left out.
        var texts = Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<TextMeshProUGUI>())
            .Where(t => t != null && t.text != "").Select(t => t.name + "=" + t.text);
        // An example line is "[Scene t=1.50] score=0 best=0", with time shown to two decimals.
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0} t={1:0.00}] {2}", SceneManager.GetActiveScene().name, Time.time, string.Join(" ", texts)));
    }

    static void Show(string name)
    {
        // Unlike GameObject.Find, this does not filter on activeInHierarchy, so inactive objects
        // can be shown. The first object with the name wins.
        var go = Engine.Objects.FirstOrDefault(o => o.name == name);
        if (go == null) { Console.WriteLine("no object " + name); return; }
        Console.WriteLine($"{go.name} active={go.activeInHierarchy} pos={go.transform.position} rot={go.transform.rotation.z} tag={go.tag}");
        foreach (var c in go.GetComponents<Component>())
        {
            // Arm order matters. Animation, Image, TextMeshPro and the other Behaviours listed are
            // matched before the general Behaviour arm. Transform gives null and is not printed.
            // An unlisted non-Behaviour component prints only its type name.
            string state = c switch
            {
                TextMeshProUGUI t => $"text=\"{t.text}\" color={t.color}",
                Image i => $"sprite={i.sprite?.name} color={i.color} enabled={i.enabled}",
                SpriteRenderer s => $"sprite={s.sprite?.name} color={s.color}",
                Animation a => $"clip={a.lastClip} playing={a.isPlaying}",
                ParticleSystem p => $"playing={p.isPlaying}",
                AudioSource s => $"clip={s.clip?.name} playing={s.isPlaying} enabled={s.enabled} volume={s.volume}",
                TrailRenderer t => $"color={t.material.color} time={t.time} emitting={t.emitting}",
                Rigidbody2D r => $"{r.bodyType} velocity={r.velocity} constraints={r.constraints}",
                Collider2D col => $"enabled={col.enabled}",
                Transform _ => null,
                Behaviour b => $"enabled={b.enabled}",
                _ => "",
            };
            if (state != null) Console.WriteLine($"  {c.GetType().Name} {state}");
        }
    }
}
