/*
 * Builds the menu scene in code with the setup the inspector would give it, then drives the host.
 * A first short run wakes every active object, a LoadScreen call plays the country tap, and
 * Application.Quit sends OnApplicationQuit to the behaviours on active objects. The tests call
 * BuildPlayerManager too and build their game scenes on its sample data.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the Unity host's part for the menu scene, scene 0: builds it with the game's scripts and sample inspector
/// data, runs it, taps Country, and quits, which saves. A second start loads that save.
/// </summary>
public static class Program
{
    public static void Main()
    {
        MenuManager menuManager = BuildMenuScene();
        // 0.1 s is ceil(0.1 × 64) = 7 frames of 1/64 s, and the first of them calls Awake,
        // OnEnable and Start on every active object.
        Host.Run(0.1f);
        // The Text was added to the MenuManager's own object and set as m_MatchPointText, so
        // GetComponent finds that same component.
        Console.WriteLine($"Match points: {menuManager.GetComponent<Text>().text}");
        Console.WriteLine($"Screen: {ActiveScreen(menuManager)}");

        menuManager.LoadScreen(ScreenType.Home, ScreenType.Country);
        Host.Run(2);
        Console.WriteLine($"Screen: {ActiveScreen(menuManager)}");

        Application.Quit();
    }

    /// <summary>
    /// The player manager with the inspector's data: three countries of three stadiums, two quick play countries,
    /// and ten teams of eleven players, in the order of the Team values.
    /// </summary>
    public static PlayerManager BuildPlayerManager()
    {
        PlayerManager playerManager = new GameObject("PlayerManager").AddComponent<PlayerManager>();
        playerManager.playerData.matchPoints = 100;
        playerManager.playerData.countryData = new[]
        {
            Country(true, Team.India, Team.Pakistan, Team.SriLanka),
            Country(false, Team.Australia, Team.NewZealand, Team.England),
            Country(false, Team.SouthAfrica, Team.WestIndies, Team.Afghanistan)
        };
        playerManager.quickPlayData = new[] { Country(true, Team.Bangladesh), Country(true, Team.England) };
        playerManager.teamDataList = Enumerable.Range(0, 10).Select(team => new TeamData
        {
            teamPlayersData = Enumerable.Range(0, 11).Select(player => new TeamPlayersData()).ToArray()
        }).ToArray();
        return playerManager;
    }

    public static MenuManager BuildMenuScene()
    {
        BuildPlayerManager();
        GameObject menu = new GameObject("MenuManager");
        MenuManager menuManager = menu.AddComponent<MenuManager>();
        // Home is the only screen built active; the others wake only when something activates
        // their object.
        menuManager.homeScreen = Screen<HomeScreen>(true);
        menuManager.countryScreen = Screen<CountryScreen>(false);
        menuManager.stadiumScreen = Screen<StadiumScreen>(false);
        menuManager.selectMatchScreen = Screen<SelectMatchScreen>(false);
        menuManager.selectTeamScreen = Screen<SelectTeamScreen>(false);
        menuManager.loadingScreen = Screen<LoadingScreen>(false);
        menuManager.settingsScreen = Screen<SettingsScreen>(false);
        menuManager.unlockCountryPopUp = Screen<UnlockCountryPopUp>(false);
        menuManager.lowMatchPointPopUp = Screen<LowMatchPointPopUp>(false);
        // m_MatchPointText and m_Stadium are private inspector fields, so reflection sets them.
        Host.Set(menuManager, "m_MatchPointText", menu.AddComponent<Text>());
        Host.Set(menuManager, "m_Stadium", new GameObject("Stadium"));
        return menuManager;
    }

    /// <summary>
    /// Stadium i earns 10 × (i + 1) points, so three stadiums earn 10, 20 and 30; only the first is
    /// unlocked, and only when isUnlocked is true.
    /// </summary>
    private static CountryData Country(bool isUnlocked, params Team[] homeTeams)
    {
        return new CountryData
        {
            stadiumData = homeTeams.Select((team, index) => new StadiumData
            {
                homeTeam = team, isUnlocked = isUnlocked && index == 0, matchPointEarn = 10 * (index + 1)
            }).ToArray()
        };
    }

    /// <summary>
    /// The object is named after the type, and AddComponent copies that name onto the component,
    /// which is the name ActiveScreen prints.
    /// </summary>
    private static T Screen<T>(bool isActive) where T : MonoBehaviour, new()
    {
        GameObject screen = new GameObject(typeof(T).Name);
        screen.SetActive(isActive);
        return screen.AddComponent<T>();
    }

    private static string ActiveScreen(MenuManager menuManager)
    {
        MonoBehaviour[] screens =
        {
            menuManager.homeScreen, menuManager.countryScreen, menuManager.stadiumScreen,
            menuManager.selectMatchScreen, menuManager.selectTeamScreen, menuManager.loadingScreen,
            menuManager.settingsScreen, menuManager.unlockCountryPopUp, menuManager.lowMatchPointPopUp
        };
        return string.Join(", ", screens.Where(screen => screen.gameObject.activeSelf).Select(screen => screen.name));
    }
}
