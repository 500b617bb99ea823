/*
 * Checks the main menu: the constructor starts every test from a fresh run, and each test seeds
 * PlayerPrefs keys such as IsFirstTime, Levels, TotalCoins or ModelIndex as needed before
 * Host.Launch. Click hands each named action to Host.Do and stops on the first one refused, while
 * a bare Host.Do call is used where a refusal is the expected result. Shown and Open read which
 * fighter model is active and which level buttons can be pressed, so tests check what the menu
 * shows.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The main-menu jobs, driven through the scenes that the example builds.</summary>
public class MenuTests
{
    static MainMenuScripting Menu => Scenes.Menu;

    public MenuTests() => Fresh.Start();

    static void Click(params string[] lines)
    {
        foreach (var line in lines)
            Assert.True(Host.Do(line), line);
    }

    /// <summary>
    /// Fighters are the children of Models in order, so child index n is fighter n.
    /// </summary>
    static bool Shown(int fighter) => Menu.Models.transform.GetChild(fighter).gameObject.activeSelf;

    /// <summary>
    /// With Levels 2 saved, buttons 0 to 2 can be pressed and button 3 stays locked.
    /// </summary>
    static bool Open(int levelButton) => Menu.LevelContent.transform.GetChild(levelButton).GetComponent<Button>().interactable;

    [Fact]
    public void FirstLaunchSeedsThenLaterLaunchesRestore()
    {
        Host.Launch();
        Assert.True(MainMenuScripting.isFirstTime);
        Assert.Equal(1, PlayerPrefs.GetInt("IsFirstTime"));
        Assert.Equal("Name", Menu.PlayerName.text);
        Assert.True(Open(0));
        Assert.False(Open(1));
        Assert.True(Shown(0));
        Assert.Equal(1, PlayerPrefs.GetInt("Models0"));
        Assert.Equal("0", Menu.TotalCoins.text);

        PlayerPrefs.SetFloat("FlagValue", 0.52f);
        PlayerPrefs.SetFloat("LevelValue", 0.15f);
        PlayerPrefs.SetInt("Levels", 2);
        PlayerPrefs.SetInt("TotalCoins", 70);
        PlayerPrefs.SetInt("Models3", 1);
        PlayerPrefs.SetInt("ModelIndex", 3);
        // The second launch reads the seeded keys back: scroll positions, unlocked levels, coins
        // and fighter 3 as the owned selection.
        Host.Launch();
        Engine.Run(0.5f);
        Assert.False(MainMenuScripting.isFirstTime);
        Assert.Equal(0.52f, Menu.flagRect.horizontalNormalizedPosition);
        Assert.Equal(0.15f, Menu.LevelRect.horizontalNormalizedPosition);
        Assert.True(Open(2));
        Assert.False(Open(3));
        Assert.True(Shown(3));
        // Fighter 3's cost reads 0 because Models3 marks it owned, and the first launch's
        // ownership of fighter 0 is kept.
        Assert.Equal(0.75f, Menu.PDefenseBar.fillAmount);
        Assert.Equal("70", Menu.TotalCoins.text);
        Assert.Equal("0", Menu.ModelCost.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Models0"));
    }

    [Fact]
    public void PlayOpensCreatePlayerOnTheFirstRunAndLevelsLater()
    {
        Host.Launch();
        // On the first run Play leads to player creation; once Done has been pressed, Play goes to
        // level selection, and Edit reopens creation.
        Click("Play");
        Assert.True(Menu.CreatePlayerPanel.activeSelf);
        Assert.False(Menu.MainMenuPanel.activeSelf);
        Click("Done", "BackToMM");
        Assert.True(Menu.MainMenuPanel.activeSelf);
        Assert.False(Menu.LevelSelectionPanel.activeSelf);
        Click("Play");
        Assert.True(Menu.LevelSelectionPanel.activeSelf);
        Assert.False(Menu.CreatePlayerPanel.activeSelf);
        Click("BackToMM", "Edit");
        Assert.True(Menu.CreatePlayerPanel.activeSelf);
    }

    [Fact]
    public void CreatePlayerSavesNameAndNationality()
    {
        Host.Launch();
        // Flag 7 gives India with a scroll value of 0.52, and flag 2 gives 0.14.
        Click("Play", "type Alice", "SelectFlag 7");
        Assert.Equal("India", Menu.Nationality.text);
        Click("Done");
        Assert.Equal("Alice", PlayerPrefs.GetString("Name"));
        Assert.Equal("India", PlayerPrefs.GetString("FlagName"));
        Assert.Equal(0.52f, PlayerPrefs.GetFloat("FlagValue"));
        Assert.True(Menu.LevelSelectionPanel.activeSelf);

        // Done from an Edit opened on the main menu goes back to the main menu, not to level
        // selection.
        Click("BackToMM", "Edit", "SelectFlag 2", "Done");
        Assert.True(Menu.MainMenuPanel.activeSelf);
        Assert.Equal(0.14f, PlayerPrefs.GetFloat("FlagValue"));
    }

    [Fact]
    public void BrowsingStepsThroughSevenFightersAndStopsAtBothEnds()
    {
        Host.Launch();
        // Six Next presses reach the last of seven fighters, index 6, which must be bought for
        // 500; a seventh press is refused, as is Prev at fighter 0.
        Click("Next", "Next", "Next", "Next", "Next", "Next");
        Assert.True(Shown(6));
        Assert.False(Shown(5));
        Assert.Equal(1f, Menu.PPowerBar.fillAmount);
        Assert.Equal("500", Menu.ModelCost.text);
        Assert.True(Menu.BuyButton.activeSelf);
        Assert.False(Menu.SelectButton.activeSelf);
        Assert.False(Host.Do("Next"));
        Click("Prev", "Prev", "Prev", "Prev", "Prev", "Prev");
        Assert.True(Shown(0));
        Assert.True(Menu.SelectButton.activeSelf);
        Assert.False(Host.Do("Prev"));
        Assert.Equal(0, PlayerPrefs.GetInt("ModelIndex"));

        // Launching with fighter 6 saved as selected starts at the end, so Next is refused at
        // once.
        PlayerPrefs.SetInt("Models6", 1);
        PlayerPrefs.SetInt("ModelIndex", 6);
        Host.Launch();
        Assert.False(Host.Do("Next"));
    }

    [Fact]
    public void BuyPaysForAFighterOrOpensTheStore()
    {
        // 120 coins buy fighter 1 for 50, leaving 70, and it becomes the selected model; fighter 2
        // costs more than 70, so Buy opens the store and nothing is spent.
        PlayerPrefs.SetInt("TotalCoins", 120);
        Host.Launch();
        Click("Next", "Buy");
        Assert.Equal(1, PlayerPrefs.GetInt("Models1"));
        Assert.Equal(70, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("ModelIndex"));
        Assert.Equal("0", Menu.ModelCost.text);
        Assert.True(Menu.SelectButton.activeSelf);

        Click("Next", "Buy");
        Assert.True(Menu.InAppPanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Models2"));
        Assert.Equal(70, PlayerPrefs.GetInt("TotalCoins"));
        Click("ExitStore");
        Assert.False(Menu.InAppPanel.activeSelf);
        // The Store button also opens the store, and hides the fighter models.
        Click("Store");
        Assert.True(Menu.InAppPanel.activeSelf);
        Assert.False(Menu.Models.activeSelf);
    }

    [Fact]
    public void MusicTogglesAndTheFightKeepsIt()
    {
        // With IsFirstTime already 1, Play goes straight to level selection, and the music pause
        // set in the menu carries into the fight scene.
        PlayerPrefs.SetInt("IsFirstTime", 1);
        Host.Launch();
        Click("Music");
        Assert.True(AudioListener.pause);
        Assert.Equal("MusicOff", Menu.MusicButton.GetComponent<Button>().image.sprite.name);
        Click("Play", "SelectLevel 1", "wait 1.5");
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void ExitAsksAndYesQuits()
    {
        Host.Launch();
        var output = new StringWriter();
        Console.SetOut(output);
        // Console output is captured because Rate reports its address by printing it.
        Click("Rate", "Exit");
        Assert.Contains("OpenURL " + Menu.url, output.ToString());
        Assert.True(Menu.QuitPanel.activeSelf);
        Click("No");
        Assert.True(Menu.MainMenuPanel.activeSelf);
        Assert.False(Menu.QuitPanel.activeSelf);
        // No returns to the main menu; Yes sets Engine.quit.
        Click("Exit", "Yes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SelectLevelSetsTheOpponentAndLoadsTheFight()
    {
        PlayerPrefs.SetInt("IsFirstTime", 1);
        PlayerPrefs.SetInt("Levels", 2);
        Host.Launch();
        // Level 4 is refused while Levels is 2, since only levels 1 to 3 are open.
        Assert.False(Host.Do("SelectLevel 4"));
        Click("Play", "SelectLevel 3");
        Assert.Equal(3, MainMenuScripting.currentlevel);
        // Level 3 uses coin reward index 2, one less than the level number.
        Assert.Equal(Menu.CoinReward[2], MainMenuScripting.currentCoins);
        Assert.Equal(Menu.EnemyNames[MainMenuScripting.currentEnemy], MainMenuScripting.EnemyName);
        Assert.Equal(0.7f, MainMenuScripting.currentEDefense);
        // The fight is not loaded at once: a loading panel fills its bar, and build index 1
        // becomes current only after about a second.
        Assert.True(Menu.LoadingPanel.activeSelf);
        Assert.InRange(Menu.LoadingBar.fillAmount, 0.1f, 0.99f);
        Assert.Equal(0, Application.loadedLevel);
        Engine.Run(1.1f);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void DragOnTheRightHalfTurnsTheHero()
    {
        Host.Launch();
        var hero = Menu.Models.transform.GetChild(0);
        // On the 1280-pixel screen a drag at x 300 leaves the hero alone, while one at x 900, on
        // the right half, turns it by 10 to 30 degrees about y.
        Click("drag 300 1");
        Assert.Equal(0f, hero.eulerAngles.y);
        Click("drag 900 1");
        Assert.InRange(hero.eulerAngles.y, 10f, 30f);
    }
}
