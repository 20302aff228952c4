/*
 * Controls the menu scene by switching between the home, country, stadium, match, team and
 * settings screens and two pop-ups, with a loading screen shown for two seconds during each
 * switch. It reads and writes the player's match points through PlayerManager and mirrors them in
 * a text label. On enable it jumps straight to the country screen when the game mode is
 * Tournament. On start it keeps the device screen awake, shows the stored match points and applies
 * the saved volume. Other code reaches it through the lazily found static Instance.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Names each screen or pop-up that LoadScreen can hide or show; Exit matches no object, so passing
/// it does nothing for that side of the switch.
/// </summary>
public enum ScreenType
{
    Home,
    Country,
    Stadium,
    SelectMatch,
    SelectTeam,
    Settings,
    Exit,
    UnlockCountry,
    LowMatchPoint
}

public class MenuManager : UIManagerBase
{
    [Header("Screens")] 
    public HomeScreen homeScreen;
    public CountryScreen countryScreen;
    public StadiumScreen stadiumScreen;
    public SelectMatchScreen selectMatchScreen;
    public SelectTeamScreen selectTeamScreen;
    public LoadingScreen loadingScreen;
    public SettingsScreen settingsScreen;

    [Header("PopUps")] 
    public UnlockCountryPopUp unlockCountryPopUp;
    public LowMatchPointPopUp lowMatchPointPopUp;
    public GameObject waitForUpdatePopUp;

    [Header("Other")]
    [SerializeField] private Text m_MatchPointText;

    /// <summary>
    /// Stadium object shown only together with the home screen; both switches in
    /// WaitAndEnableScreen toggle it in their Home cases.
    /// </summary>
    [Header("GameObjects")] [SerializeField] private GameObject m_Stadium;
    private static MenuManager _instance;

    /// <summary>
    /// Finds the scene's MenuManager on first access and caches it; with none in the scene it
    /// returns null and searches again on the next access.
    /// </summary>
    public static MenuManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MenuManager>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Depends on PlayerManager.Instance existing when the menu is enabled; in Tournament mode the
    /// country screen replaces the home screen.
    /// </summary>
    private void OnEnable()
    {
        if (PlayerManager.Instance.gameMode == GameMode.Tournament)
        {
            countryScreen.gameObject.SetActive(true);
            homeScreen.gameObject.SetActive(false);
        }
    }

    private void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        m_MatchPointText.text = PlayerManager.Instance.playerData.matchPoints.ToString();
        settingsScreen.SetVolume();
    }

    /// <summary>
    /// The setter updates both the in-memory player data and the label but does not save;
    /// PlayerManager.SaveData must be called for the change to persist.
    /// </summary>
    public int MatchPoint
    {
        get => PlayerManager.Instance.playerData.matchPoints;
        set
        {
            PlayerManager.Instance.playerData.matchPoints = value;
            m_MatchPointText.text = value.ToString();
        }
    }

    /// <summary>
    /// Example: LoadScreen(ScreenType.Home, ScreenType.Country) shows the loader, then after 2 s
    /// hides home and the stadium, shows the country screen and hides the loader.
    /// </summary>
    public void LoadScreen(ScreenType disableScreen, ScreenType enableScreen)
    {
        StartCoroutine(WaitAndEnableScreen(2, disableScreen, enableScreen));
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the switch would not finish while Time.timeScale is 0.
    /// </summary>
    IEnumerator WaitAndEnableScreen(float waitTime, ScreenType disableScreen, ScreenType enableScreen)
    {
        loadingScreen.gameObject.SetActive(true);
        yield return new WaitForSeconds(waitTime);
        switch (disableScreen)
        {
            case ScreenType.Home:
                homeScreen.gameObject.SetActive(false);
                m_Stadium.SetActive(false);
                break;

            case ScreenType.Country:
                countryScreen.gameObject.SetActive(false);
                break;

            case ScreenType.Stadium:
                stadiumScreen.gameObject.SetActive(false);
                break;

            case ScreenType.SelectMatch:
                selectMatchScreen.gameObject.SetActive(false);
                break;

            case ScreenType.SelectTeam:
                selectTeamScreen.gameObject.SetActive(false);
                break;

            case ScreenType.Settings:
                settingsScreen.gameObject.SetActive(false);
                break;

            case ScreenType.Exit:
                break;

            case ScreenType.UnlockCountry:
                unlockCountryPopUp.gameObject.SetActive(false);
                break;

            case ScreenType.LowMatchPoint:
                lowMatchPointPopUp.gameObject.SetActive(false);
                break;

            default:
                break;
        }

        // Enabling runs after disabling, so passing the same screen for both leaves it active.
        switch (enableScreen)
        {
            case ScreenType.Home:
                homeScreen.gameObject.SetActive(true);
                m_Stadium.SetActive(true);
                break;

            case ScreenType.Country:
                countryScreen.gameObject.SetActive(true);
                break;

            case ScreenType.Stadium:
                stadiumScreen.gameObject.SetActive(true);
                break;

            case ScreenType.SelectMatch:
                selectMatchScreen.gameObject.SetActive(true);
                break;

            case ScreenType.SelectTeam:
                selectTeamScreen.gameObject.SetActive(true);
                break;

            case ScreenType.Settings:
                settingsScreen.gameObject.SetActive(true);
                break;

            case ScreenType.Exit:
                break;

            case ScreenType.UnlockCountry:
                unlockCountryPopUp.gameObject.SetActive(true);
                break;

            case ScreenType.LowMatchPoint:
                lowMatchPointPopUp.gameObject.SetActive(true);
                break;

            default:
                break;
        }
        
        // The loading screen is hidden only after both switches, so it covers the whole change.
        loadingScreen.gameObject.SetActive(false);
    }
}
