/*
 * Drives the game from text on standard input. Main builds the scene once with Scene.Load, then
 * passes each line to Execute. Execute and Apply pick a case from the first word plus the word
 * count. They act as the player or the physics would: they set Input or Application state, send
 * trigger and collision messages to cups and balls, invoke ButtonMethods by name, or choose the
 * next video outcome. DescribeScreen reads the static references that Scene fills, so Load must
 * run before any command.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The start: loads the scene, then reads one command a line until the input ends or the game
/// quits, printing the screen after loading and after each command.
/// </summary>
static class Program
{
    /// <summary>
    /// Printed whenever Execute returns false: for an unknown word, a wrong number of words, a
    /// number that does not parse, or a cup or ball number out of range.
    /// </summary>
    internal const string CommandList =
        "Commands: press NAME (e.g. press ButtonGame) | toggle music|sounds | touch X Y | release | back | " +
        "wait SECONDS | enter CUP emptycup|checkempty | catch CUP BALL | drop BALL | bump BALL SPEED | " +
        "offline | online | video finished|skipped|failed   (cups 1-4, balls 1-8)";

    private static void Main()
    {
        Scene.Load();
        // One frame runs before the first screen, so that screen shows the state after a frame and
        // not straight after activation.
        Engine.RunFrame();
        Console.WriteLine(DescribeScreen());

        string line;
        // Engine.quit is tested before ReadLine, so no further line is consumed once
        // Application.Quit has run. The loop also ends when input runs out and ReadLine gives
        // null.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
                continue;

            // No screen is printed after a command that made the game quit.
            if (!Execute(line))
                Console.WriteLine(CommandList);
            else if (!Engine.quit)
                Console.WriteLine(DescribeScreen());
        }

        if (Engine.quit)
            Console.WriteLine("The game has quit.");
    }

    /// <summary>
    /// Runs one command; false when it is not one of the list. Every command but wait runs one frame
    /// after it, so its effect shows.
    /// </summary>
    internal static bool Execute(string line)
    {
        // Runs of spaces count as one separator, so "touch  10   20" still gives three words. Only
        // spaces split words.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float number;
        if (words.Length == 0)
            return false;
        // The key joins the command with its word count, so "wait 2.5" becomes "wait 2". A bare
        // "wait" becomes "wait 1", which Apply does not match either, so it returns false.
        switch (words[0] + " " + words.Length)
        {
            case "wait 2":
                if (!TryParse(words[1], out number))
                    return false;
                Engine.Run(number);
                return true;
            case "back 1":
                // Escape is held for exactly one frame, so code polling Input.GetKey sees it once.
                // Removing it afterwards keeps later frames from seeing it.
                Input.keysHeld.Add(KeyCode.Escape);
                Engine.RunFrame();
                Input.keysHeld.Remove(KeyCode.Escape);
                return true;
        }

        if (!Apply(words))
            return false;
        Engine.RunFrame();
        return true;
    }

    /// <summary>
    /// Does the player's or the physics' part of a command, as the engine would deliver it.
    /// </summary>
    private static bool Apply(string[] words)
    {
        CupBehaviour cup;
        BallBehaviour ball;
        float x, y;

        switch (words[0] + " " + words.Length)
        {
            case "press 2":
                // The name must match exactly, including case. Public methods inherited from base
                // classes are found too, but the DeclaringType check rejects them, so only
                // ButtonMethods' own public methods can be pressed.
                var method = typeof(ButtonMethods).GetMethod(words[1]);
                if (method == null || method.DeclaringType != typeof(ButtonMethods))
                    return false;
                method.Invoke(Scene.Buttons, null);
                return true;
            case "toggle 2":
                if (words[1] == "music")
                    Tap(Scene.MusicOn, Scene.MusicOff, Scene.Music.ToggleValue);
                else if (words[1] == "sounds")
                    Tap(Scene.SoundsOn, Scene.SoundsOff, Scene.Sounds.ToggleValue);
                else
                    return false;
                return true;
            case "touch 3":
                if (!TryParse(words[1], out x) || !TryParse(words[2], out y))
                    return false;
                // The coordinates are used as given, without any clamp to the 1080 by 1920 screen.
                Input.mousePosition = new Vector3(x, y, 0f);
                // The button stays held until a release command, across later commands and waits.
                Input.mouseButtonHeld = true;
                return true;
            case "release 1":
                Input.mouseButtonHeld = false;
                return true;
            case "enter 3":
                cup = Pick(Scene.Cups, words[1]);
                // Only the words emptycup and checkempty map to a trigger. Any other word gives
                // null and the command is rejected.
                Collider2D trigger = words[2] == "emptycup" ? Scene.EmptyCupTrigger
                                   : words[2] == "checkempty" ? Scene.CheckEmptyTrigger : null;
                if (cup == null || trigger == null)
                    return false;
                // The cup receives the tagged trigger collider as if that collider had entered it.
                cup.gameObject.SendMessage("OnTriggerEnter2D", trigger);
                return true;
            case "catch 3":
                cup = Pick(Scene.Cups, words[1]);
                ball = Pick(Scene.Balls, words[2]);
                if (cup == null || ball == null)
                    return false;
                // Only a falling ball reaches a cup, and only an armed edge trigger reports it.
                if (cup.GetComponent<EdgeCollider2D>().enabled && IsFalling(ball))
                    cup.gameObject.SendMessage("OnTriggerEnter2D", ball.GetComponent<Collider2D>());
                return true;
            case "drop 2":
                ball = Pick(Scene.Balls, words[1]);
                if (ball == null)
                    return false;
                // Only a falling ball moves, to y -6, below the cups at -3 and the triggers at -2
                // and -4. A waiting or inactive ball is left alone, and the command still
                // succeeds.
                if (IsFalling(ball))
                    ball.transform.position = new Vector3(ball.transform.position.x, -6f, 0f);
                return true;
            case "bump 3":
                ball = Pick(Scene.Balls, words[1]);
                if (ball == null || !TryParse(words[2], out y))
                    return false;
                // SPEED becomes the vertical part of the collision vector; the horizontal part is
                // always 0.
                ball.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(new Vector2(0f, y)));
                return true;
            case "offline 1":
                // The override persists for all later frames until online or offline replaces it.
                Application.internetReachability = NetworkReachability.NotReachable;
                return true;
            case "online 1":
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                return true;
            case "video 2":
                ShowResult result;
                // Enum.TryParse ignores case but also accepts numbers such as "1", so a word
                // starting with a digit is rejected here.
                if (!Enum.TryParse(words[1], true, out result) || char.IsDigit(words[1][0]))
                    return false;
                // The outcome is stored for the next Show call.
                Advertisement.nextResult = result;
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// The screen: state, panels, time, labels, cups, balls, lid, sounds since the last command,
    /// music and the UI viewport.
    /// </summary>
    internal static string DescribeScreen()
    {
        var screen = new StringBuilder();
        // The invariant culture keeps a decimal point whatever the machine's locale. The panel
        // list includes only panels whose own object is active.
        screen.AppendFormat(CultureInfo.InvariantCulture, "state {0} | panels: {1} | time {2:0.00} s, time scale {3:0.00}, {4} fps\n",
            GameStateManager.Instance.CurrentGameState,
            string.Join(", ", Scene.Panels.Where(panel => panel.gameObject.activeSelf).Select(panel => panel.name)),
            Time.time, Time.timeScale, Application.targetFrameRate);

        // Inactive labels and empty texts are skipped. Alpha is shown only when below 1, so alpha
        // 0.5 prints ", alpha 0.50".
        screen.Append("  labels:" + string.Concat(Resources.FindObjectsOfTypeAll<UILabel>()
            .Where(label => label.gameObject.activeSelf && label.text.Length > 0)
            .Select(label => string.Format(CultureInfo.InvariantCulture, " [{0}: \"{1}\"{2}]", label.name, label.text,
                label.alpha < 1f ? string.Format(CultureInfo.InvariantCulture, ", alpha {0:0.00}", label.alpha) : ""))) + "\n");
        // Cups are numbered from 1, the same numbers that Pick accepts. The speed is read from the
        // animation state named after the cup's clip.
        screen.Append("  cups:" + string.Concat(Scene.Cups.Select((cup, i) => " " + (i + 1) + " " + (!cup.gameObject.activeSelf ? "off"
            : string.Format(CultureInfo.InvariantCulture, "{0}{1}{2} speed {3:0.00}", cup.CupType,
                cup.GetComponent<EdgeCollider2D>().enabled ? " armed" : "", cup.IsLost ? " lost" : "",
                cup.animation[cup.animation.clip.name].speed)) + ";")) + "\n");
        screen.Append("  balls:" + string.Concat(Scene.Balls.Select((ball, i) => " " + (i + 1) + " " +
            (!ball.gameObject.activeSelf ? "off" : (IsFalling(ball) ? "falling " : "waiting ") + ball.BallType) + ";")) + "\n");
        // This counts every active UIButton. Scene creates only the two remove-ads buttons.
        screen.Append("  remove-ads buttons: " + Resources.FindObjectsOfTypeAll<UIButton>().Count(button => button.gameObject.activeSelf) + " shown\n");
        screen.Append("  lid " + (Scene.LidOpen.activeSelf ? "open" : "closed") + " | sounds:" +
            string.Concat(AudioSource.played.Select(source => string.Format(CultureInfo.InvariantCulture, " {0} {1} (pitch {2:0.00})",
                source.name, source.clip.name, source.pitch))) + "\n");
        // The list is cleared after being printed, so each screen lists only the sounds since the
        // one before.
        AudioSource.played.Clear();
        // Any background colour other than OffColor is reported as on colour.
        screen.AppendFormat("  music {0}, background {1} | sounds toggle {2}, background {3}\n",
            Scene.MusicSource.mute ? "muted" : "on", Scene.MusicBackground.color == Scene.OffColor ? "off colour" : "on colour",
            Scene.SoundsOn.value ? "on" : "off", Scene.SoundsBackground.color == Scene.OffColor ? "off colour" : "on colour");

        Rect viewport = Scene.UICamera.rect;
        screen.AppendFormat(CultureInfo.InvariantCulture, "  UI viewport x {0:0.00} y {1:0.00} w {2:0.00} h {3:0.00}, size {4:0.00}",
            viewport.x, viewport.y, viewport.width, viewport.height, Scene.UICamera.orthographicSize);
        return screen.ToString();
    }

    internal static bool IsFalling(BallBehaviour ball)
    {
        // An inactive ball is neither falling nor waiting. An active one is falling until
        // IsInitialized becomes true.
        return ball.gameObject.activeSelf && !ball.IsInitialized;
    }

    private static void Tap(UIToggle on, UIToggle off, Action toggleValue)
    {
        on.value = !on.value;
        // Off is set from the new On value, so the two toggles always end up opposite.
        off.value = !on.value;
        toggleValue();
    }

    private static T Pick<T>(T[] items, string number) where T : class
    {
        int index;
        // Numbers are 1-based. For example, "0", "9" with eight balls, or "x" all give null, which
        // callers reject.
        return int.TryParse(number, out index) && index >= 1 && index <= items.Length ? items[index - 1] : null;
    }

    private static bool TryParse(string word, out float number)
    {
        // NumberStyles.Float accepts a sign, a decimal point and an exponent, but no thousands
        // separators.
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
    }
}
