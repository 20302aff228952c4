/*
 * Tests of the menu scene built by Program.BuildMenuScene. Each test builds the scene and advances
 * the host's clock with Host.Run so the scene's start-up and timed steps run. It then checks which
 * screen objects are active, the label text, the saved player data, the audio and sleep settings,
 * or the active scene's build index. Timing matters: a screen change is checked both just before
 * and just after the two-second mark.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void MenuStartShowsSavedMatchPointsKeepsScreenAwakeAndAppliesSavedVolume()
    {
        // The save is written before the scene is built, so the 42 points and 0.25 volume are
        // already on disk when the scene starts and reads them.
        DataSerialization.Save(new PlayerData().FileName,
            new PlayerData { matchPoints = 42, volume = 0.25f, countryData = new CountryData[0] });
        // Setting the timeout to 0 first means the NeverSleep check below can only pass if the
        // menu's start-up changed it.
        Screen.sleepTimeout = 0;
        MenuManager menuManager = Program.BuildMenuScene();

        // A tenth of a second of simulated time lets the scene's start-up code run before anything
        // is checked.
        Host.Run(0.1f);

        Assert.Equal("42", menuManager.GetComponent<Text>().text);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal(0.25f, AudioListener.volume);
        Assert.True(menuManager.homeScreen.gameObject.activeSelf);
        Assert.False(menuManager.countryScreen.gameObject.activeSelf);
    }

    [Fact]
    public void MenuInTournamentModeOpensOnTheCountryScreen()
    {
        MenuManager menuManager = Program.BuildMenuScene();
        // The mode is set after building but before Host.Run, so it is already in place when the
        // menu starts and picks its first screen.
        Object.FindObjectOfType<PlayerManager>().gameMode = GameMode.Tournament;

        Host.Run(0.1f);

        Assert.True(menuManager.countryScreen.gameObject.activeSelf);
        Assert.False(menuManager.homeScreen.gameObject.activeSelf);
    }

    [Fact]
    public void LoadScreenShowsLoadingAtOnceThenSwapsTheScreensAfterTwoSeconds()
    {
        MenuManager menuManager = Program.BuildMenuScene();
        // The stadium object sits in a private field, so reflection reads it to check that it
        // hides on the country screen and returns on the home screen.
        GameObject stadium = (GameObject) typeof(MenuManager)
            .GetField("m_Stadium", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(menuManager);
        Host.Run(0.1f);

        menuManager.LoadScreen(ScreenType.Home, ScreenType.Country);
        // The loading screen shows at once, before any time passes.
        Assert.True(menuManager.loadingScreen.gameObject.activeSelf);
        // At 1.9 seconds the old screen is still up, and the extra 0.1 below brings the total to
        // 2.0, so the swap falls between those two times.
        Host.Run(1.9f);
        Assert.True(menuManager.homeScreen.gameObject.activeSelf);
        Host.Run(0.1f);

        Assert.False(menuManager.homeScreen.gameObject.activeSelf);
        Assert.False(stadium.activeSelf);
        Assert.True(menuManager.countryScreen.gameObject.activeSelf);
        Assert.False(menuManager.loadingScreen.gameObject.activeSelf);

        // Going from Country back to Home also shows the stadium object again.
        menuManager.LoadScreen(ScreenType.Country, ScreenType.Home);
        Host.Run(2);
        Assert.True(menuManager.homeScreen.gameObject.activeSelf);
        Assert.True(stadium.activeSelf);
        Assert.False(menuManager.countryScreen.gameObject.activeSelf);
    }

    [Fact]
    public void EachScreenTypeHidesAndShowsItsOwnScreenAndExitHidesNothing()
    {
        MenuManager menuManager = Program.BuildMenuScene();
        Host.Run(0.1f);
        (ScreenType type, MonoBehaviour screen)[] screens =
        {
            (ScreenType.Country, menuManager.countryScreen), (ScreenType.Stadium, menuManager.stadiumScreen),
            (ScreenType.SelectMatch, menuManager.selectMatchScreen),
            (ScreenType.SelectTeam, menuManager.selectTeamScreen), (ScreenType.Settings, menuManager.settingsScreen),
            (ScreenType.UnlockCountry, menuManager.unlockCountryPopUp),
            (ScreenType.LowMatchPoint, menuManager.lowMatchPointPopUp), (ScreenType.Country, menuManager.countryScreen)
        };

        // With Exit as the screen to leave, the home screen is still active afterwards.
        menuManager.LoadScreen(ScreenType.Exit, ScreenType.Country);
        Host.Run(2);
        Assert.True(menuManager.homeScreen.gameObject.activeSelf);
        // Each step leaves the previous entry and opens the current one, for example Country to
        // Stadium when index is 1. The list ends on Country again, so the last step also checks
        // that the LowMatchPoint pop-up is hidden.
        for (int index = 1; index < screens.Length; index++)
        {
            menuManager.LoadScreen(screens[index - 1].type, screens[index].type);
            Host.Run(2);
            Assert.False(screens[index - 1].screen.gameObject.activeSelf);
            Assert.True(screens[index].screen.gameObject.activeSelf);
        }
    }

    [Fact]
    public void SettingMatchPointsUpdatesPlayerDataAndTheLabel()
    {
        MenuManager menuManager = Program.BuildMenuScene();
        Host.Run(0.1f);

        // The setter updates the player data and the label at once, with no Host.Run needed.
        menuManager.MatchPoint = 55;

        Assert.Equal(55, PlayerManager.Instance.playerData.matchPoints);
        Assert.Equal(55, menuManager.MatchPoint);
        Assert.Equal("55", menuManager.GetComponent<Text>().text);
    }

    [Fact]
    public void LoadSceneLoadsEachScenesBuildIndex()
    {
        MenuManager menuManager = Program.BuildMenuScene();
        Host.Run(0.1f);

        menuManager.LoadScene(SceneType.Tutorial);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        menuManager.LoadScene(SceneType.Menu);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        // Over 100 loads of the game scene, exactly build indexes 2 and 3 must turn up, and no
        // others.
        var gameScenes = new HashSet<int>();
        for (int load = 0; load < 100; load++)
        {
            menuManager.LoadScene(SceneType.Game);
            gameScenes.Add(SceneManager.GetActiveScene().buildIndex);
        }

        Assert.Equal(new[] { 2, 3 }, gameScenes.OrderBy(index => index));
    }

    [Fact]
    public void ThePlayerManagerIsKeptAcrossSceneLoadsAndALaterCopyDestroysItself()
    {
        MenuManager menuManager = Program.BuildMenuScene();
        Host.Run(0.1f);
        PlayerManager first = PlayerManager.Instance;
        menuManager.LoadScene(SceneType.Menu);

        // The second manager is built after the first has survived a scene reload.
        PlayerManager second = Program.BuildPlayerManager();
        Host.Run(0.1f);

        // Unity's overloaded == reports a destroyed object as null, which is how the
        // self-destroyed copy is detected.
        Assert.True(second == null);
        Assert.Same(first, PlayerManager.Instance);
    }
}
