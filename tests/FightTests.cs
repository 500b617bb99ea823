/*
 * Drives the fight scene the way a player would: the constructor starts a fresh run, launches with
 * IsFirstTime already set to 1, and clicks through Play and level 1 to reach scene 1. Click hands
 * each named action to Host.Do and fails on the first one refused, while Engine.Run, Engine.Frame
 * and Until advance game time frame by frame. Tests reach the live scripts through Scenes.Game,
 * PlayerScripting.instance and EnemyScripting.instance, and write their public fields directly to
 * force states such as low health or a full stamina bar.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The fight jobs, driven through the scenes and animator tables that the example builds.</summary>
public class FightTests
{
    static GameManagerScripting Game => Scenes.Game;
    static PlayerScripting Player => PlayerScripting.instance;
    static EnemyScripting Enemy => EnemyScripting.instance;

    public FightTests()
    {
        Fresh.Start();
        PlayerPrefs.SetInt("IsFirstTime", 1);
        Host.Launch();
        // Selecting a level loads scene 1 only after about a second of loading, so the 1.5 s wait
        // makes scene 1 current before each test body runs.
        Click("Play", "SelectLevel 1", "wait 1.5");
    }

    static void Click(params string[] lines)
    {
        // Passing the line as the message names the step that Host.Do refused.
        foreach (var line in lines)
            Assert.True(Host.Do(line), line);
    }

    static void StartFight() => Click("TouchToSkip", "Fight");

    /// <summary>Runs frames until the condition holds, for at most the given seconds.</summary>
    static void Until(Func<bool> condition, float seconds = 10)
    {
        // Time is counted in steps of Engine.FrameTime, so the limit is in game seconds; the
        // condition is checked before any frame, so one that already holds runs none.
        for (float t = 0; !condition(); t += Engine.FrameTime)
        {
            Assert.True(t < seconds, "timed out");
            Engine.Frame();
        }
    }

    static bool Playing(GameObject sound) => sound.GetComponent<AudioSource>().isPlaying;

    [Fact]
    public void SceneStartShowsBothFightersAndTheEntrance()
    {
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(PlayerPrefs.GetString("Name"), Game.PlayerName.text);
        Assert.Equal(MainMenuScripting.EnemyName, Game.EnemyName.text);
        Assert.Equal(Game.Flags[MainMenuScripting.Flagno], Game.PlayerFlag.sprite);
        // The player's defence bar starts at a fixed 0.6, while the enemy's comes from the level
        // picked in the menu.
        Assert.Equal(0.6f, Game.PDefenseVS.fillAmount);
        Assert.Equal(MainMenuScripting.currentEDefense, Game.EDefenseVS.fillAmount);
        Assert.True(Game.PlayerEntrance.transform.GetChild(MainMenuScripting.currentPlayer).gameObject.activeSelf);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void EntranceWalksBothFightersInOrSkips()
    {
        var enemyEntrance = Game.EnemyEntrance.transform.GetChild(MainMenuScripting.currentEnemy);
        Click("wait 3.5");
        Assert.True(Game.EntranceCamE.activeSelf);
        Assert.True(enemyEntrance.gameObject.activeSelf);
        Assert.False(Game.PlayerEntrance.transform.GetChild(0).gameObject.activeSelf);
        Click("wait 2");
        // Two seconds later the walking enemy faces 135 degrees about y, compared to one decimal
        // place.
        Assert.Equal(135f, enemyEntrance.eulerAngles.y, 1);
        Click("wait 2");
        Assert.True(Game.FightPanel.activeSelf);
        Assert.True(Game.RingCrowd.activeSelf);
        Assert.False(Game.EntranceCrowd.activeSelf);
        Assert.True(Game.PlayerFight.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Game.EnemyFight.transform.GetChild(MainMenuScripting.currentEnemy).gameObject.activeSelf);

        // Reloading scene 1 restarts the entrance, so the skip path is checked from the start and
        // must reach the same fight state as the full walk-in.
        Engine.LoadScene(1);
        Click("wait 0.5", "TouchToSkip");
        Assert.True(Game.FightPanel.activeSelf && Game.RingCrowd.activeSelf && Game.MainCam.activeSelf);
        Assert.False(Game.TouchToSkip.activeSelf || Game.EntranceCamP.activeSelf);
        Assert.True(Game.EnemyFight.transform.GetChild(MainMenuScripting.currentEnemy).gameObject.activeSelf);
    }

    [Fact]
    public void FightRingsTheBellAndFillsStamina()
    {
        Click("TouchToSkip");
        Game.Buttons("Fight");
        Assert.True(Playing(Game.BellSound) && Game.Canvas.activeSelf);
        // The fight flag is still false 0.2 s after the bell, and the enemy animator's isFight is
        // set by 0.3 s, so the bell comes before the fighters move.
        Engine.Run(0.2f);
        Assert.False(GameManagerScripting.isFight);
        Engine.Run(0.1f);
        Assert.True(Enemy.GetComponent<Animator>().GetBool("isFight"));
        Engine.Run(2);
        // The expected player stamina after 2 s is 10 × 0.5 × 2 = 10; the enemy's uses the level's
        // currentEStamina in place of 0.5. Precision 0 compares whole numbers.
        Assert.Equal(10 * 0.5f * 2, Player.CStamina, 0);
        Assert.Equal(10 * MainMenuScripting.currentEStamina * 2, Enemy.EStamina, 0);
        // After health is halved the slider eases toward it; precision 1 accepts any value that
        // rounds to 0.5.
        Enemy.CHealth = Enemy.THealth / 2;
        Engine.Run(3);
        Assert.Equal(0.5f, Game.EHealthSlider.fillAmount, 1);
    }

    [Fact]
    public void PunchesAndKicksLandOnlyWhenAllowed()
    {
        StartFight();
        float health = Enemy.CHealth;
        Click("LP");
        Assert.Equal(health - Player.PlayerDamage, Enemy.CHealth);
        Assert.True(Playing(Game.HitSound2));
        Assert.Single(Engine.objects, o => o.name == "HitEffect(Clone)");
        Click("LK");
        // A light kick costs PlayerDamage + 2, so after punch and kick the enemy is down 2 ×
        // PlayerDamage + 2.
        Assert.Equal(health - 2 * Player.PlayerDamage - 2, Enemy.CHealth);
        Assert.True(Playing(Game.HitSound3));
        Assert.True(Game.MainCam.GetComponent<CameraShake>().shakeDuration > 0);

        // After a rest, a light punch and one frame leave the player mid-combo, and a heavy punch
        // pressed then does not set P2.
        Engine.Run(1);
        Game.LP();
        Engine.Frame();
        Assert.True(PlayerScripting.isPlayerCombo);
        Game.HP();
        Assert.False(Player.GetComponent<Animator>().GetBool("P2"));
        Engine.Run(1);
        // With health at 5 a heavy kick is refused as well, so K2 stays unset.
        Player.CHealth = 5;
        Game.HK();
        Assert.False(Player.GetComponent<Animator>().GetBool("K2"));
    }

    [Fact]
    public void PlayerSpecialsNeedAFullBarAndKnockTheEnemyDown()
    {
        StartFight();
        Game.PS();
        Assert.False(PlayerScripting.isPlayerUlti);
        // Enemy stamina is pushed far below zero so the enemy's own special stays out of the way,
        // while the player's seeded bar brings up the PSB button during the wait.
        Enemy.EStamina = -1000;
        Player.CStamina = 110;
        Click("wait 4");
        Assert.True(Game.PSB.activeSelf);
        float health = Enemy.CHealth;
        Click("PS");
        Assert.Equal(-60 + 5, Player.CStamina, 0);
        Assert.Equal("isPS", Enemy.GetComponent<Animator>().stateName);
        Click("wait 1.5");
        // The special lands as two hits of PlayerDamage within 1.5 s of the press, and about a
        // second later the enemy is down (EOG).
        Assert.Equal(health - 2 * Player.PlayerDamage, Enemy.CHealth);
        Click("wait 1");
        Assert.True(EnemyScripting.EOG);
        // KJ, pressed once the enemy has been down for 3 s, moves it into the isPS2 state.
        Click("wait 3", "KJ");
        Assert.True(Enemy.GetComponent<Animator>().GetBool("isPS2"));
        Assert.Equal("isPS2", Enemy.GetComponent<Animator>().stateName);
    }

    [Fact]
    public void EnemyCombosAndSpecialHitThePlayer()
    {
        StartFight();
        Click("wait 1.5");
        // Left alone for 1.5 s, the enemy lands exactly one hit of EnemyDamage.
        Assert.Equal(Player.THealth - Enemy.EnemyDamage, Player.CHealth);
        // A bar of 110 makes the enemy fire its special; the player sits in isEPS and loses 2 ×
        // EnemyDamage by the time that state ends.
        Enemy.EStamina = 110;
        Until(() => EnemyScripting.isEnemyUlti);
        Engine.Run(0.2f);
        Assert.Equal("isEPS", Player.GetComponent<Animator>().stateName);
        float health = Player.CHealth;
        Until(() => Player.GetComponent<Animator>().stateName != "isEPS");
        Assert.Equal(health - 2 * Enemy.EnemyDamage, Player.CHealth);
        Until(() => Enemy.GetComponent<Animator>().stateName == "Taunt");
        // Any of the three taunt clips may be the one playing.
        Assert.True(Playing(Game.TauntComeHere) || Playing(Game.TauntShh) || Playing(Game.Tauntbeatyou));
    }

    [Fact]
    public void WinSlowsTimeThenPaysAndUnlocksTheNextLevel()
    {
        StartFight();
        // Health 1 makes the next light punch the knockout.
        Enemy.CHealth = 1;
        Game.LP();
        Engine.Run(0.7f);
        // Time scale climbs back in steps: 0.05 at 0.7 s, 0.1 two seconds on, 0.5 one second on,
        // then 1 half a second after that.
        Assert.Equal(0.05f, Time.timeScale);
        Assert.True(Game.CompCam.activeSelf && Playing(Game.CrowdApplause) && Playing(Game.HitSoundKO));
        Engine.Run(2);
        Assert.Equal(0.1f, Time.timeScale);
        Engine.Run(1);
        Assert.Equal(0.5f, Time.timeScale);
        Engine.Run(0.5f);
        Assert.Equal(1f, Time.timeScale);
        int frames = 0;
        // Counting frames measures the gap from normal speed to the mission panel, expected to be
        // 2.3 to 2.8 s.
        for (; !Game.MissionCompletepanel.activeSelf; frames++)
            Engine.Frame();
        Assert.InRange(frames * Engine.FrameTime, 2.3f, 2.8f);
        // The reward text counts up from 5 to the level's 50, and by then the coins and the
        // unlocked level count are saved.
        Assert.Equal("5", Game.RewardText.text);
        Engine.Run(1);
        Assert.Equal("50", Game.RewardText.text);
        Assert.Equal(50, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Levels"));
    }

    [Fact]
    public void FailOffersOneReviveThenTheFailPanel()
    {
        StartFight();
        // Negative health is a defeat; within 0.2 s the fail camera is on and the crowd boos.
        Player.CHealth = -1;
        Click("wait 0.2");
        Assert.True(Game.FailCam.GetComponent<Camera>().enabled && Playing(Game.CrowdBoo));
        Until(() => Game.RevivePanel.activeSelf);
        Click("Revive");
        // Revive restores half of THealth and resumes the fight, and 3.5 s later no panel has come
        // back and the enemy is not in isFail.
        Assert.Equal(Player.THealth / 2, Player.CHealth, 0);
        Assert.True(GameManagerScripting.isFight);
        Click("wait 3.5");
        Assert.False(Game.RevivePanel.activeSelf || Game.MissionFailPanel.activeSelf);
        Assert.NotEqual("isFail", Enemy.GetComponent<Animator>().stateName);
        // A second defeat leads to the fail panel, and the revive panel stays hidden even a second
        // later, so only one revive is offered.
        Player.CHealth = -1;
        Until(() => Game.MissionFailPanel.activeSelf);
        Engine.Run(1);
        Assert.False(Game.RevivePanel.activeSelf);

        Click("Retry", "wait 1");
        StartFight();
        Player.CHealth = -1;
        Until(() => Game.RevivePanel.activeSelf);
        // After Retry, declining the revive opens the fail panel at once.
        Click("DontRevive");
        Assert.True(Game.MissionFailPanel.activeSelf);
    }

    [Fact]
    public void PauseResumeAndTheWaysOut()
    {
        StartFight();
        Click("Pause");
        // Pause freezes scaled time at 0; Resume and Retry from the pause panel both put it back
        // to 1.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Game.MissionPausePanel.activeSelf);
        Click("Resume");
        Assert.Equal(1f, Time.timeScale);
        Click("Pause", "Retry");
        Assert.Equal(1f, Time.timeScale);
        StartFight();
        Click("Pause", "Home");
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(Scenes.Menu.MainMenuPanel.activeSelf);

        Click("Play", "SelectLevel 1", "wait 1.5");
        StartFight();
        // Calling isComplete directly brings up the end buttons without playing the fight out.
        Game.isComplete();
        var output = new StringWriter();
        // Console output is captured because OpenURL reports the address by printing it.
        Console.SetOut(output);
        Click("MoreGames", "Retry");
        Assert.Contains("OpenURL " + Game.url, output.ToString());
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Game.TouchToSkip.activeSelf);
        Game.isComplete();
        // Next from a finished fight returns to the menu with level selection open, not the main
        // menu.
        Click("Next");
        Assert.True(Scenes.Menu.LevelSelectionPanel.activeSelf);
        Assert.False(Scenes.Menu.MainMenuPanel.activeSelf);
    }

    [Fact]
    public void CrowdAnimatorsGetTheirValues()
    {
        // Only active fans are checked; each Animator must hold under randomint the AnimValue its
        // CrowdScripting picked.
        var fans = Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<CrowdScripting>() != null).ToList();
        Assert.NotEmpty(fans);
        Assert.All(fans, f => Assert.Equal(f.GetComponent<CrowdScripting>().AnimValue, f.GetComponent<Animator>().GetInteger("randomint")));
    }
}
