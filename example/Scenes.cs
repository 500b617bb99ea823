// Scene 0 (main menu) and scene 1 (fight) as the Unity player would load them: the objects that the
// scripts use, with the fields that the scenes set. Sprites and effects are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Set by the builders; each keeps pointing at the object last built, even after the other
    /// scene has replaced it.
    /// </summary>
    public static MainMenuScripting Menu;
    public static GameManagerScripting Game;

    /// <summary>What a player sees: these are printed while they are active.</summary>
    public static readonly List<GameObject> Panels = new List<GameObject>();

    /// <summary>A typed command and the objects that show its button; it is clicked while one of them is on screen.</summary>
    public static readonly Dictionary<string, List<GameObject>> Clickable = new Dictionary<string, List<GameObject>>();

    /// <summary>
    /// The fight's sound-effect sources; Host lists those that are playing.
    /// </summary>
    public static readonly List<AudioSource> Sounds = new List<AudioSource>();

    /// <summary>
    /// The list position is the build index: BuildMenu becomes 0 and BuildFight becomes 1. Clearing
    /// first keeps a second Launch from appending duplicate builders.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes.Clear();
        Engine.Scenes.Add(BuildMenu);
        Engine.Scenes.Add(BuildFight);
    }

    /// <summary>
    /// A null parent leaves the object at the root. The active flag is set after parenting, and
    /// every object starts with the given tag.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.SetParent(parent?.transform);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Panels start inactive unless told otherwise, and they are recorded so that Host prints their
    /// names while they are active.
    /// </summary>
    static GameObject Panel(string name, bool active = false, GameObject parent = null)
    {
        var o = Go(name, parent, active);
        Panels.Add(o);
        return o;
    }

    /// <summary>
    /// A new child object that carries one component of type T.
    /// </summary>
    static T Ui<T>(string name, GameObject parent = null) where T : Component, new() => Go(name, parent).AddComponent<T>();

    static Image Bar(string name, GameObject parent, float fill)
    {
        var bar = Ui<Image>(name, parent);
        bar.fillAmount = fill;
        return bar;
    }

    /// <summary>
    /// Named sprites such as Flag0, Flag1 and Flag2 for a count of 3; Host prints the name to show
    /// which one is on.
    /// </summary>
    static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();

    /// <summary>
    /// A command may have several gate objects and is available when any of them is. For example,
    /// "Home" is added by MissionPausePanel, MissionFailPanel and MissionCompletepanel.
    /// </summary>
    static void Gate(GameObject button, params string[] commands)
    {
        foreach (var c in commands)
        {
            if (!Clickable.ContainsKey(c))
                Clickable[c] = new List<GameObject>();
            Clickable[c].Add(button);
        }
    }

    /// <summary>
    /// Engine.LoadScene clears the scene objects but not these lists, so each builder starts with
    /// this to drop the previous scene's entries.
    /// </summary>
    static void Clear()
    {
        Panels.Clear();
        Clickable.Clear();
        Sounds.Clear();
    }

    static void BuildMenu()
    {
        Clear();
        var mm = Menu = Go("MainMenu").AddComponent<MainMenuScripting>();
        // Only MMBG, MainMenuPanel and Models start active; the other menu panels wait for a
        // script to switch them on.
        mm.MMBG = Panel("MMBG", true);
        mm.CPBG = Panel("CPBG");
        mm.MainMenuPanel = Panel("MainMenuPanel", true);
        mm.CreatePlayerPanel = Panel("CreatePlayerPanel");
        mm.LevelSelectionPanel = Panel("LevelSelectionPanel");
        mm.QuitPanel = Panel("QuitPanel");
        mm.InAppPanel = Panel("InAppPanel");
        mm.LoadingPanel = Panel("LoadingPanel");
        mm.Models = Panel("Models", true);
        // Seven fighters under Models, all inactive at first, with every odd index marked isHero2.
        // Host's MenuFigures reads exactly these seven children.
        for (int i = 0; i < 7; i++)
        {
            var model = Go("Fighter" + i, mm.Models, false);
            model.AddComponent<Animator>();
            model.AddComponent<MMHero>().isHero2 = i % 2 == 1;
        }
        mm.MusicButton = Go("MusicButton", mm.MainMenuPanel);
        mm.MusicButton.AddComponent<Button>();
        mm.MusicButton.AddComponent<Image>();
        // Index 0 is the on sprite and index 1 the off sprite; Host prints the name of the one the
        // button shows.
        mm.musicOnOff = new[] { new Sprite { name = "MusicOn" }, new Sprite { name = "MusicOff" } };
        // Select and Buy have no Button component, so Host judges them by their active flag alone,
        // and "Buy" is available exactly while BuyButton is active.
        mm.SelectButton = Go("SelectButton", mm.MainMenuPanel);
        mm.BuyButton = Go("BuyButton", mm.MainMenuPanel);
        // Prev and Next have Buttons, so their interactable flags decide both the "buttons" figure
        // and whether "Prev"/"Next" can be clicked.
        mm.PrevButton = Ui<Button>("PrevButton", mm.MainMenuPanel).gameObject;
        mm.NextButton = Ui<Button>("NextButton", mm.MainMenuPanel).gameObject;
        mm.LevelContent = Go("LevelContent", mm.LevelSelectionPanel);
        // Twenty level buttons, all locked at first. Each is gated by its own command with a
        // 1-based number, so child 0, "Level1", answers "SelectLevel 1", which Host passes to
        // SelectLevel(1).
        for (int i = 0; i < 20; i++)
        {
            Ui<Button>("Level" + (i + 1), mm.LevelContent).interactable = false;
            // Child i is the button just created, because each new child is added after the ones
            // already there.
            Gate(mm.LevelContent.transform.GetChild(i).gameObject, "SelectLevel " + (i + 1));
        }
        mm.TempText = Go("TempText", mm.CreatePlayerPanel);
        mm.PStaminaBar = Ui<Image>("PStaminaBar", mm.MainMenuPanel);
        mm.PDefenseBar = Ui<Image>("PDefenseBar", mm.MainMenuPanel);
        mm.PPowerBar = Ui<Image>("PPowerBar", mm.MainMenuPanel);
        // Both loading bars start empty: the menu's own bar and the one that the splash script on
        // LoadingPanel fills.
        mm.LoadingBar = Bar("LoadingBar", mm.LoadingPanel, 0);
        mm.LoadingPanel.AddComponent<loadingSplash>().LoadingBar = Bar("SplashBar", mm.LoadingPanel, 0);
        mm.ModelCost = Ui<Text>("ModelCost", mm.MainMenuPanel);
        mm.TotalCoins = Ui<Text>("TotalCoins", mm.MainMenuPanel);
        mm.Nationality = Ui<Text>("Nationality", mm.CreatePlayerPanel);
        mm.PlayerName = Ui<InputField>("PlayerName", mm.CreatePlayerPanel);
        mm.flagRect = Ui<ScrollRect>("FlagStrip", mm.CreatePlayerPanel);
        // The scrollbar sits on the same object as its scroll strip; the same applies to the level
        // strip below.
        mm.flagValue = mm.flagRect.gameObject.AddComponent<Scrollbar>();
        mm.LevelRect = Ui<ScrollRect>("LevelStrip", mm.LevelSelectionPanel);
        mm.LevelValue = mm.LevelRect.gameObject.AddComponent<Scrollbar>();
        // Fifteen flags, to match the fifteen nationalities and the commands "SelectFlag 0" to
        // "SelectFlag 14" gated below.
        mm.Flags = Sprites("Flag", 15);
        // The reward rises by 10 per level: level 1 gives 50 and level 20 gives 50 + 10 * 19 =
        // 240.
        mm.CoinReward = Enumerable.Range(0, 20).Select(i => 50 + 10 * i).ToArray();
        // One cost per fighter, in fighter order; fighter 0 costs nothing.
        mm.ModelsCostInt = new[] { 0, 50, 100, 150, 200, 300, 500 };
        mm.EnemyNames = new[] { "Brock", "Dario", "Ivan", "Kenji", "Malik", "Otto", "Rafael", "Sven" };
        mm.Nationalities = new[] { "Argentina", "Brazil", "Canada", "Denmark", "Egypt", "France", "Ghana", "India",
            "Japan", "Kenya", "Mexico", "Norway", "Peru", "Spain", "Turkey" };
        mm.url = "https://example.com/rate";
        // MainMenuPanel has no Button, so these seven commands are available exactly while the
        // panel is active.
        Gate(mm.MainMenuPanel, "Play", "Edit", "Share", "Rate", "Music", "Store", "Exit");
        Gate(mm.NextButton, "Next");
        Gate(mm.PrevButton, "Prev");
        Gate(mm.BuyButton, "Buy");
        Gate(mm.InAppPanel, "ExitStore");
        Gate(mm.QuitPanel, "Yes", "No");
        Gate(mm.LevelSelectionPanel, "BackToMM");
        // A name can be typed only while CreatePlayerPanel is on, because "type" is gated by it.
        Gate(mm.CreatePlayerPanel, "Done", "type");
        for (int i = 0; i < 15; i++)
            Gate(mm.CreatePlayerPanel, "SelectFlag " + i);
    }

    static void BuildFight()
    {
        Clear();
        var manager = Go("GameManager");
        // The fight music starts as the scene is built; Host reports this source as FightMusic.
        manager.AddComponent<AudioSource>().Play();
        var gm = Game = manager.AddComponent<GameManagerScripting>();
        gm.slowmotion = manager.AddComponent<SlowMotion>();
        gm.url = "https://example.com/more-games";
        gm.Flags = Sprites("Flag", 16);
        // The HUD hangs under Canvas, which starts off. P1B and the other buttons are active
        // themselves but not in the hierarchy, so "LP" and the other moves stay unavailable until
        // Canvas is switched on.
        gm.Canvas = Panel("Canvas");
        // Health bars start full and stamina bars start empty.
        gm.PHealthSlider = Bar("PHealth", gm.Canvas, 1);
        gm.EHealthSlider = Bar("EHealth", gm.Canvas, 1);
        gm.PStaminaSlider = Bar("PStamina", gm.Canvas, 0);
        gm.EStaminaSlider = Bar("EStamina", gm.Canvas, 0);
        gm.StaminaBar = Go("StaminaBar", gm.Canvas);
        gm.StaminaGlow = Go("StaminaGlow", gm.Canvas);
        gm.StaminaGlow.AddComponent<Animator>();
        gm.P1B = Ui<Button>("P1B", gm.Canvas).gameObject;
        gm.P2B = Ui<Button>("P2B", gm.Canvas).gameObject;
        gm.K1B = Ui<Button>("K1B", gm.Canvas).gameObject;
        gm.K2B = Ui<Button>("K2B", gm.Canvas).gameObject;
        // The special-move button starts inactive, so "PS" is unavailable until a script shows it.
        gm.PSB = Go("PSB", gm.Canvas, false);
        gm.PSB.AddComponent<Button>();
        // The fight opens on the entrance: the skip prompt and the entrance crowd are on, and the
        // ring crowd is off.
        gm.TouchToSkip = Panel("TouchToSkip", true);
        gm.FightPanel = Panel("FightPanel");
        gm.MissionCompletepanel = Panel("MissionCompletepanel");
        gm.MissionFailPanel = Panel("MissionFailPanel");
        gm.MissionPausePanel = Panel("MissionPausePanel");
        gm.RevivePanel = Panel("RevivePanel");
        gm.EntranceCrowd = Panel("EntranceCrowd", true);
        gm.RingCrowd = Panel("RingCrowd");
        gm.RewardText = Ui<Text>("RewardText", gm.MissionCompletepanel);
        // The names, flags and VS bars have no parent, so they are root objects and always active.
        gm.PlayerName = Ui<Text>("PlayerName");
        gm.EnemyName = Ui<Text>("EnemyName");
        gm.PlayerFlag = Ui<Image>("PlayerFlag");
        gm.EnemyFlag = Ui<Image>("EnemyFlag");
        gm.PStaminaVS = Ui<Image>("PStaminaVS");
        gm.PDefenseVS = Ui<Image>("PDefenseVS");
        gm.PPowerVS = Ui<Image>("PPowerVS");
        gm.EStaminaVS = Ui<Image>("EStaminaVS");
        gm.EDefenseVS = Ui<Image>("EDefenseVS");
        gm.EPowerVS = Ui<Image>("EPowerVS");

        // Two entrance cameras share the tag EntranceCam, one at (-4, 0, -4) for the player and
        // one at (4, 0, -4) for the enemy. Only the player's starts active.
        gm.EntranceCamP = Panel("EntranceCamP", true);
        gm.EntranceCamP.tag = "EntranceCam";
        gm.EntranceCamP.transform.position = new Vector3(-4, 0, -4);
        gm.EntranceCamE = Go("EntranceCamE", null, false, "EntranceCam");
        gm.EntranceCamE.transform.position = new Vector3(4, 0, -4);
        // Made with Go so that it could take a tag, which Panel cannot pass, so it is added to
        // Panels by hand.
        Panels.Add(gm.EntranceCamE);
        gm.MainCam = Panel("MainCam");
        gm.MainCam.AddComponent<Camera>();
        gm.MainCam.AddComponent<CameraShake>();
        gm.CompCam = Panel("CompCam");
        gm.FightCam = Go("FightCam");
        // The fail camera's object is active and tagged, but its Camera component starts disabled;
        // Host prints that flag as "fail camera".
        gm.FailCam = Go("FailCam", null, true, "FailCam");
        gm.FailCam.AddComponent<Camera>().enabled = false;
        gm.FailCamPos = Go("FailCamPos");

        gm.HitSound1 = Sound("HitSound1");
        gm.HitSound2 = Sound("HitSound2");
        gm.HitSound3 = Sound("HitSound3");
        gm.HitSoundFall = Sound("HitSoundFall");
        gm.HitSoundKO = Sound("HitSoundKO");
        gm.CrowdApplause = Sound("CrowdApplause");
        gm.CrowdBoo = Sound("CrowdBoo");
        gm.TauntComeHere = Sound("TauntComeHere");
        gm.TauntShh = Sound("TauntShh");
        gm.Tauntbeatyou = Sound("Tauntbeatyou");
        gm.BellSound = Sound("BellSound");
        gm.Victory = Sound("Victory");
        gm.CoinSound = Sound("CoinSound");

        // Entrance fighters touch this tagged collider at the end of their walk.
        var exit = Go("ExitCollider", null, true, "ExitCollider").AddComponent<Collider>();
        // One controller is shared by all fifteen entrance fighters: Ecam lasts 1.5 s, Walk lasts
        // 2 s, and Stand holds. So about 3.5 s of scaled time after a fighter's Animator starts,
        // the fighter gets OnTriggerEnter with the exit collider.
        var entrance = Controller(new[] { State("Ecam", 1.5f, "Walk", null, AB("Ecam")), State("Walk", 2f, "Stand", Touch(exit)), State("Stand", 0, null, null) });
        gm.PlayerEntrance = Go("PlayerEntrance");
        gm.EnemyEntrance = Go("EnemyEntrance");
        gm.PlayerFight = Go("PlayerFight");
        gm.EnemyFight = Go("EnemyFight");
        // One hit effect and one ultimate hit effect are shared by every fighter.
        GameObject hitEffect = Go("HitEffect"), ultHitEffect = Go("UltHitEffect");
        // Indices 0 to 7 make eight enemies, for entrance and fight alike, but players stop at 6,
        // matching the seven menu fighters.
        for (int i = 0; i < 8; i++)
        {
            if (i < 7)
            {
                Fighter("PlayerEntrance", i, gm.PlayerEntrance, entrance).AddComponent<EntranceScripting>();
                // The fight player is tagged Player, and each of the seven has its own hit
                // positions and ring positions.
                var player = Fighter("PlayerFight", i, gm.PlayerFight, PlayerController, "Player").AddComponent<PlayerScripting>();
                player.HitEffect = hitEffect;
                player.UltHitEffect = ultHitEffect;
                player.HitEffectPos = Go("PlayerHitPos", player.gameObject);
                // The second hit effect is a child of its fighter and starts off.
                player.HitEffect2 = Go("PlayerHitEffect2", player.gameObject, false);
                player.PUltiPos = Go("PUltiPos");
                player.PCurrPos = Go("PCurrPos");
                // The player's ring spot is at x = -1. The enemy's spots below are x = 1 for its
                // current position and x = 2 and x = 3 for its ultimate.
                player.PCurrPos.transform.position = new Vector3(-1, 0, 0);
            }
            Fighter("EnemyEntrance", i, gm.EnemyEntrance, entrance).AddComponent<EntranceScripting>().isEnemy = true;
            var enemy = Fighter("EnemyFight", i, gm.EnemyFight, EnemyController, "Enemy").AddComponent<EnemyScripting>();
            enemy.HitEffect = hitEffect;
            enemy.UltHitEffect = ultHitEffect;
            enemy.HitEffectrPos = Go("EnemyHitPos", enemy.gameObject);
            enemy.HitEffect2 = Go("EnemyHitEffect2", enemy.gameObject, false);
            enemy.EnemyPosUlti = Go("EnemyPosUlti");
            enemy.EnemyPosUlti.transform.position = new Vector3(2, 0, 0);
            enemy.EnemyPosUlti2 = Go("EnemyPosUlti2");
            enemy.EnemyPosUlti2.transform.position = new Vector3(3, 0, 0);
            enemy.EnemyCurrentPos = Go("EnemyCurrentPos");
            enemy.EnemyCurrentPos.transform.position = new Vector3(1, 0, 0);
        }
        // Three fans go in each crowd, numbered 0 to 2 in both. They have no controller, so their
        // Animators only hold the integers that their scripts set.
        for (int i = 0; i < 3; i++)
        {
            foreach (var crowd in new[] { gm.EntranceCrowd, gm.RingCrowd })
            {
                var fan = Fighter("Fan", i, crowd, null);
                // Fighter makes objects inactive, and fans must start on.
                fan.SetActive(true);
                fan.AddComponent<CrowdScripting>().AnimValue = i;
            }
        }

        // Commands are looked up only in the current scene's table, so "Next" here means the
        // mission-complete button, not the menu's Next.
        Gate(gm.FightPanel, "Fight");
        Gate(gm.TouchToSkip, "TouchToSkip");
        Gate(gm.P1B, "LP");
        Gate(gm.P2B, "HP");
        Gate(gm.K1B, "LK");
        Gate(gm.K2B, "HK");
        Gate(gm.PSB, "PS");
        // KJ, Dodge and Pause have no button of their own and are available whenever Canvas is on.
        Gate(gm.Canvas, "KJ", "Dodge", "Pause");
        Gate(gm.MissionPausePanel, "Resume", "Home", "Retry");
        Gate(gm.RevivePanel, "Revive", "DontRevive");
        Gate(gm.MissionFailPanel, "Home", "Retry", "MoreGames");
        Gate(gm.MissionCompletepanel, "Next", "Home", "Retry", "MoreGames");
    }

    /// <summary>
    /// Each sound is its own object whose AudioSource is recorded in Sounds.
    /// </summary>
    static GameObject Sound(string name)
    {
        var o = Go(name);
        Sounds.Add(o.AddComponent<AudioSource>());
        return o;
    }

    /// <summary>
    /// Every fighter starts inactive with an Animator that plays the given table; fans pass null
    /// for the table.
    /// </summary>
    static GameObject Fighter(string name, int index, GameObject parent, AnimatorController controller, string tag = "Untagged")
    {
        var o = Go(name + index, parent, false, tag);
        o.AddComponent<Animator>().runtimeAnimatorController = controller;
        return o;
    }

    // The animator controllers of the fighters, as tables: each state with its length in seconds (0
    // holds, below 0 holds until a transition from it), the state after it, the contact it makes at
    // its end, and its AnimatorBehaviour / AB2 instances; then the parameters that lead to the states.

    static AnimatorBehaviour AB(string name) => new AnimatorBehaviour { currentAnimation = name };

    /// <summary>
    /// Same as AB, but for the second behaviour type.
    /// </summary>
    static AB2 Ab2(string name) => new AB2 { currentAnimation = name };

    /// <summary>A blow that reaches the other fighter: its OnCollisionEnter with this fighter.</summary>
    static Action<Animator> Hit(Func<MonoBehaviour> other) => a => other().gameObject.SendMessage("OnCollisionEnter", new Collision(a.gameObject));

    /// <summary>The end of an entrance walk: this fighter's OnTriggerEnter with the exit collider.</summary>
    static Action<Animator> Touch(Collider exit) => a => a.gameObject.SendMessage("OnTriggerEnter", exit);

    /// <summary>
    /// Keeps the tables below short.
    /// </summary>
    static AnimatorState State(string name, float length, string next, Action<Animator> atEnd, params StateMachineBehaviour[] behaviours) =>
        new AnimatorState(name, length, next, atEnd, behaviours);

    /// <summary>
    /// Order matters in both lists: the first state is the default, and Animator.Tick takes the
    /// first transition that matches.
    /// </summary>
    static AnimatorController Controller(AnimatorState[] states, params (string, string, string)[] transitions)
    {
        var c = new AnimatorController();
        c.states.AddRange(states);
        c.transitions.AddRange(transitions);
        return c;
    }

    /// <summary>
    /// These lambdas look up the fighter at the moment a state ends, so they reach the fighter of
    /// the current scene. They must be declared before the controllers that use them, because
    /// static fields are initialised in textual order.
    /// </summary>
    static readonly Action<Animator> HitEnemy = Hit(() => EnemyScripting.instance), HitPlayer = Hit(() => PlayerScripting.instance);

    /// <summary>
    /// Idle holds. An attack with no next state returns to Idle after its length and strikes the
    /// enemy at its end; for example, P1 in Idle leads to Punch1, which after 0.5 s sends the enemy
    /// OnCollisionEnter. Transitions with no source leave any state except Pdead and isWin (length
    /// -1); Pdead leaves only on isRevive, and dieReaction is listed first so that it wins. A
    /// gotHit while already in Hit is consumed without restarting Hit.
    /// </summary>
    static readonly AnimatorController PlayerController = Controller(new[]
        {
            State("Idle", 0f, null, null),
            State("Punch1", 0.5f, null, HitEnemy, AB("Pcombo")),
            State("Punch2", 0.6f, null, HitEnemy, AB("Pcombo")),
            State("Kick1", 0.6f, null, HitEnemy, AB("Pcombo"), AB("PK")),
            State("Kick2", 0.7f, null, HitEnemy, AB("Pcombo"), Ab2("PK")),
            State("RoundKick", 0.5f, null, null),
            State("Dodge", 0.5f, null, null),
            State("Ulti", 2.5f, null, HitEnemy, AB("Ulti")),
            State("Ulti2", 2f, "Taunt2", null, AB("Ulti2")),
            State("Taunt", 1.5f, null, null, AB("Taunt"), Ab2("T2")),
            State("Taunt2", 1f, null, null, AB("Taunt2")),
            State("Hit", 0.4f, null, null),
            State("isEPS", 2f, null, null, AB("isEPS")),
            State("Down", 1.5f, "GetUp", null, AB("POG")),
            State("GetUp", 1f, null, null, AB("isEPS2")),
            State("Pdead", -1f, null, null, AB("Pdead")),
            State("afterR", 1f, null, null, AB("afterR")),
            State("isWin", -1f, null, null, AB("isWin")),
        },
        ("dieReaction", null, "Pdead"), ("isWin", null, "isWin"), ("isRevive", "Pdead", "afterR"), ("gotPS", null, "isEPS"),
        ("gotKD", null, "Down"), ("gotHit", null, "Hit"), ("roundkick", null, "RoundKick"), ("Taunt", null, "Taunt"),
        ("P1", "Idle", "Punch1"), ("P2", "Idle", "Punch2"), ("K1", "Idle", "Kick1"), ("K2", "Idle", "Kick2"),
        ("Dodge", "Idle", "Dodge"), ("Ulti", "Idle", "Ulti"), ("KJ", "Idle", "Ulti2"));

    /// <summary>While isFight is on, the enemy guards, throws a combo, guards and kicks, over and over.</summary>
    static readonly AnimatorController EnemyController = Controller(new[]
        {
            State("Idle", 0f, null, null),
            State("Guard", 1.5f, "Ecombo", null),
            State("Ecombo", 0.6f, "Guard2", HitPlayer, AB("Ecombo")),
            State("Guard2", 1.5f, "Ekick", null),
            State("Ekick", 0.7f, null, HitPlayer, AB("Ecombo"), AB("kick")),
            State("EUlti", 2.5f, null, HitPlayer, AB("EUIdle"), AB("EUlti")),
            State("Taunt", 1.5f, null, null, AB("Taunt"), Ab2("T2")),
            State("Hit", 0.4f, null, null),
            State("Kicked", 0.5f, null, null),
            State("isPS", 2f, null, null, AB("isPS")),
            State("isPS2", 2f, null, null, AB("isPS2")),
            State("Down", 1.5f, "GetUp", null, AB("EOG")),
            State("GetUp", 1f, null, null, AB("isPS2")),
            State("dead", -1f, null, null, AB("dead")),
            State("isFail", -1f, null, null, AB("isFail")),
            State("afterR", 1f, null, null, AB("afterR")),
        },
        ("dieReaction", null, "dead"), ("isFailT", null, "isFail"), ("isRevive", "isFail", "afterR"), ("gotKD", null, "Down"),
        ("gotPS", null, "isPS"), ("gotPs2", null, "isPS2"), ("gotKicked", null, "Kicked"), ("gotHit", null, "Hit"),
        ("Ulti", null, "EUlti"), ("Taunt", null, "Taunt"), ("isFight", "Idle", "Guard"));
}
