// The example host: plays the Unity player's part for the scripts in src/. It loads scene 0, runs
// frames, and turns each typed line into what a player does: a click on a button of the scene
// (`Play`, `SelectFlag 4`, `LP`), `type NAME` in the name field, `drag X DX` on the screen, or
// `wait SECONDS`. After each line it prints the scene, its active panels and the figures that changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// The figures printed after the previous command, keyed by label; Show compares each new
    /// figure with this so that only values that changed get printed.
    /// </summary>
    static Dictionary<string, string> shown = new Dictionary<string, string>();
    /// <summary>
    /// Build index of the scene that was printed last; -1 matches no scene, so the first Show
    /// prints every figure.
    /// </summary>
    static int shownScene = -1;

    /// <summary>
    /// Starts the game, prints its first state, then runs one typed command at a time from standard
    /// input, printing the changes after each one.
    /// </summary>
    public static void Main()
    {
        Launch();
        Show();
        // Reads until input ends or a script sets Engine.quit. Blank lines and lines whose first
        // character is # are skipped and run no frames, so a command file can carry its own notes.
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
            if (line.Trim().Length > 0 && !line.StartsWith("#"))
            {
                // Echoes the command so the printed figures that follow can be read against it.
                Console.WriteLine("> " + line.Trim());
                Do(line.Trim());
                Show();
            }
    }

    /// <summary>Registers the scenes by build index, loads scene 0 and runs its first frame.</summary>
    public static void Launch()
    {
        // Registers the scene builders in build-index order, so LoadScene(0) builds the menu and
        // LoadScene(1) builds the fight.
        Scenes.Register();
        // Clears any earlier quit; while it is set, Engine.Run and the read loop in Main both
        // stop.
        Engine.quit = false;
        Engine.LoadScene(0);
        // One frame runs the Start methods of the scene's scripts before the first Show reads
        // their fields.
        Engine.Frame();
    }

    /// <summary>Does one typed line, then runs a second of frames; false when its button is not on screen.</summary>
    public static bool Do(string line)
    {
        // A limit of 2 keeps everything after the first space as one word, so "type Ann Lee" sets
        // the whole name; a bare command such as "Play" gives one word.
        var words = line.Split(' ', 2);
        if (words[0] == "wait")
        {
            // Runs frames for the given seconds, with no button check. Engine.Run rounds to whole
            // frames at 30 per second, so "wait 0.5" runs 15 frames.
            Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            return true;
        }
        if (words[0] == "drag")
        {
            var xy = words[1].Split(' ');
            // The pointer sits at the given X, halfway up the screen, and reports the same
            // sideways movement every frame of the drag. For example, "drag 300 -2" gives a
            // position of (300, height/2) and mouseX -2 for 31 frames.
            Input.mousePosition = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), Screen.height / 2, 0);
            Input.mouseX = float.Parse(xy[1], CultureInfo.InvariantCulture);
            // Down is true only for the first frame, so a script that checks for the press sees it
            // once, while the held flag lasts through the following second.
            Input.mouseButtonDown = Input.mouseButtonHeld = true;
            Engine.Frame();
            Input.mouseButtonDown = false;
            Engine.Run(1);
            // Releasing the button and zeroing the movement means that later frames see no drag.
            Input.mouseButtonHeld = false;
            Input.mouseX = 0;
            return true;
        }
        // All "type" lines share the key "type", but any other command is looked up by its whole
        // line. For example, "SelectFlag 4" needs the key "SelectFlag 4" that Scenes.Gate
        // registered.
        string command = words[0] == "type" ? "type" : line;
        // The command is available when any of its gate objects is active in the hierarchy and, if
        // it has a Button, that button is interactable; a gate without a Button counts by its
        // activity alone. When it is not available, no frames run.
        if (!Scenes.Clickable.TryGetValue(command, out var buttons) || !buttons.Any(b => b.activeInHierarchy && (b.GetComponent<Button>()?.interactable ?? true)))
        {
            Console.WriteLine("  (no " + words[0] + " button on screen)");
            return false;
        }
        // Scene 0 is driven by the menu script and any other scene by the fight manager.
        object script = Application.loadedLevel == 0 ? Scenes.Menu : Scenes.Game;
        try
        {
            // Looks for a public method named by the first word: with an argument, one taking a
            // single int, otherwise one with no parameters. "SelectFlag 4" calls SelectFlag(4) and
            // "LP" calls LP(); when no such method exists, the word goes to the script's
            // Buttons(string).
            var method = script.GetType().GetMethod(words[0], words.Length > 1 ? new[] { typeof(int) } : Type.EmptyTypes);
            if (words[0] == "type")
                Scenes.Menu.PlayerName.text = words[1];
            else if (method != null)
                method.Invoke(script, words.Length > 1 ? new object[] { int.Parse(words[1]) } : null);
            else
                script.GetType().GetMethod("Buttons").Invoke(script, new object[] { words[0] });
        }
        catch (TargetInvocationException e)
        {
            // An exception thrown inside the invoked script arrives wrapped by reflection, so its
            // inner exception is logged and the host goes on.
            Debug.Log(e.InnerException);
        }
        // Each click is followed by one second (30 frames), so that the animations, Invokes and
        // coroutines it started move on before Show reads them.
        Engine.Run(1);
        return true;
    }

    static void Show()
    {
        // Each scene reports its own set of figures; music and time scale are added for both.
        var now = Application.loadedLevel == 0 ? MenuFigures() : FightFigures();
        now["music"] = AudioListener.pause ? "off" : "on";
        now["time scale"] = Num(Time.timeScale);
        // After a scene change, every figure is printed again, because the old values belong to
        // the other scene.
        bool all = shownScene != Application.loadedLevel;
        shownScene = Application.loadedLevel;
        // The scene line with its active panels is printed every time, whether or not anything
        // changed.
        Console.WriteLine($"[scene {Application.loadedLevel}] " + string.Join(", ", Scenes.Panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
        foreach (var f in now)
            if (all || shown.GetValueOrDefault(f.Key) != f.Value)
                Console.WriteLine($"  {f.Key}: {f.Value}");
        // The whole set is replaced, so a figure that is no longer reported (such as "player"
        // after its object is gone) is dropped silently rather than printed.
        shown = now;
    }

    /// <summary>
    /// Gives at most two decimals with no trailing zeros and a dot separator: 0.5 gives "0.5", 1
    /// gives "1" and 0.333 gives "0.33".
    /// </summary>
    static string Num(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);

    /// <summary>
    /// Lists the indices of children whose own active flag is set, separated by spaces. When only
    /// child 2 is on, this gives "2"; when none is, it gives an empty string.
    /// </summary>
    static string Active(GameObject container) =>
        string.Join(" ", Enumerable.Range(0, container.transform.childCount).Where(i => container.transform.GetChild(i).gameObject.activeSelf));

    static Dictionary<string, string> MenuFigures()
    {
        var mm = Scenes.Menu;
        // Uses the first of the seven fighters that is active. FirstOrDefault gives 0 when none
        // is, so fighter 0's rotation is reported in that case.
        var model = mm.Models.transform.GetChild(Enumerable.Range(0, 7).FirstOrDefault(i => mm.Models.transform.GetChild(i).gameObject.activeSelf));
        // Several figures set a live value beside the one saved in PlayerPrefs, so a value that
        // was changed but not saved shows up. "level buttons" counts the interactable buttons
        // among the 20 and prints that count as "1 to N".
        return new Dictionary<string, string>
        {
            ["first time"] = MainMenuScripting.isFirstTime + " (saved " + PlayerPrefs.GetInt("IsFirstTime") + ")",
            ["coins"] = mm.TotalCoins.text,
            ["fighter shown"] = Active(mm.Models) + ", turned " + Num(model.eulerAngles.y) + " deg",
            ["cost"] = mm.ModelCost.text,
            ["stats"] = $"stamina {Num(mm.PStaminaBar.fillAmount)} defense {Num(mm.PDefenseBar.fillAmount)} power {Num(mm.PPowerBar.fillAmount)}",
            ["buttons"] = (mm.SelectButton.activeSelf ? "Select " : "") + (mm.BuyButton.activeSelf ? "Buy " : "")
                + (mm.PrevButton.GetComponent<Button>().interactable ? "Prev " : "") + (mm.NextButton.GetComponent<Button>().interactable ? "Next" : ""),
            ["owned"] = string.Join(" ", Enumerable.Range(0, 7).Where(i => PlayerPrefs.GetInt("Models" + i) == 1)) + ", selected " + PlayerPrefs.GetInt("ModelIndex"),
            ["music button"] = mm.MusicButton.GetComponent<Button>().image.sprite?.name,
            ["name"] = mm.PlayerName.text + " (saved " + PlayerPrefs.GetString("Name") + ")",
            ["nationality"] = mm.Nationality.text + ", flag strip at " + Num(mm.flagRect.horizontalNormalizedPosition),
            ["level buttons"] = "1 to " + Enumerable.Range(0, 20).Count(i => mm.LevelContent.transform.GetChild(i).GetComponent<Button>().interactable)
                + " open, strip at " + Num(mm.LevelRect.horizontalNormalizedPosition),
            ["level"] = $"{MainMenuScripting.currentlevel}, reward {MainMenuScripting.currentCoins}, opponent {MainMenuScripting.currentEnemy} {MainMenuScripting.EnemyName}"
                + $" (stamina {Num(MainMenuScripting.currentEStamina)} defense {Num(MainMenuScripting.currentEDefense)} power {Num(MainMenuScripting.currentEPower)})",
            ["loading bars"] = Num(mm.LoadingBar.fillAmount) + " " + Num(mm.LoadingPanel.GetComponent<loadingSplash>().LoadingBar.fillAmount),
        };
    }

    static Dictionary<string, string> FightFigures()
    {
        // Reads the fight HUD, the entrance and ring fighters, the crowd, the playing sounds and
        // the saved progress.
        var gm = Scenes.Game;
        // "crowd" is the randomint value of each active fan's Animator. "hit effects" counts
        // objects whose names end in "(Clone)", and "sounds" adds the manager's own source as
        // FightMusic.
        var f = new Dictionary<string, string>
        {
            ["names"] = $"{gm.PlayerName.text} ({gm.PlayerFlag.sprite?.name}) vs {gm.EnemyName.text} ({gm.EnemyFlag.sprite?.name})",
            ["VS bars"] = $"{Num(gm.PStaminaVS.fillAmount)} {Num(gm.PDefenseVS.fillAmount)} {Num(gm.PPowerVS.fillAmount)}"
                + $" vs {Num(gm.EStaminaVS.fillAmount)} {Num(gm.EDefenseVS.fillAmount)} {Num(gm.EPowerVS.fillAmount)}",
            ["entrance"] = $"player {Active(gm.PlayerEntrance)} enemy {Active(gm.EnemyEntrance)}, facing "
                + (EntranceScripting.instance == null ? "-" : Num(EntranceScripting.instance.transform.eulerAngles.y)),
            ["crowd"] = string.Join(" ", Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<CrowdScripting>() != null)
                .Select(o => o.GetComponent<Animator>().GetInteger("randomint"))),
            ["in the ring"] = $"player {Active(gm.PlayerFight)} enemy {Active(gm.EnemyFight)}",
            ["fail camera"] = gm.FailCam.GetComponent<Camera>().enabled ? "on" : "off",
            ["sounds"] = string.Join(" ", Scenes.Sounds.Where(s => s.isPlaying).Select(s => s.gameObject.name))
                + (gm.GetComponent<AudioSource>().isPlaying ? " FightMusic" : ""),
            ["hit effects"] = Engine.objects.Count(o => o.name.EndsWith("(Clone)")).ToString(),
            ["reward"] = gm.RewardText.text,
            ["coins"] = PlayerPrefs.GetInt("TotalCoins") + ", levels unlocked to " + PlayerPrefs.GetInt("Levels"),
        };
        // The static instance keeps its value across scene loads, so the Contains check skips a
        // fighter left over from an earlier scene whose object is no longer in the scene.
        var player = PlayerScripting.instance;
        if (player != null && Engine.objects.Contains(player.gameObject))
            f["player"] = $"health {Num(player.CHealth)}/{Num(player.THealth)} bar {Num(gm.PHealthSlider.fillAmount)},"
                + $" stamina {Num(player.CStamina)} bar {Num(gm.PStaminaSlider.fillAmount)}, {player.GetComponent<Animator>().stateName}";
        // Same check for the enemy, whose stamina lives in its EStamina field.
        var enemy = EnemyScripting.instance;
        if (enemy != null && Engine.objects.Contains(enemy.gameObject))
            f["enemy"] = $"health {Num(enemy.CHealth)}/{Num(enemy.THealth)} bar {Num(gm.EHealthSlider.fillAmount)},"
                + $" stamina {Num(enemy.EStamina)} bar {Num(gm.EStaminaSlider.fillAmount)}, {enemy.GetComponent<Animator>().stateName}";
        return f;
    }
}
