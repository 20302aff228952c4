/*
 * Keeps the player's saved progress and the current match setup alive across scenes. On start it
 * loads saved PlayerData from disk, or saves the defaults when no file exists. It then links each
 * stadium in both the tournament and quick-play data to its home team's TeamData. After that,
 * Inspector switches may apply dummy, test or tutorial setups that start a game directly. Country,
 * stadium and quick-play indices are 1-based, so every lookup subtracts one, and star results,
 * match points and unlocks are written to playerData and saved at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// CurrentStadium only tells QuickPlay and Tournament apart; every other mode falls back to the
/// first quick-play stadium.
/// </summary>
public enum GameMode
{
    QuickPlay,
    Tournament,
    Next,
    Tutorial,
    Free
}

/// <summary>
/// A stadium's home team; None is zero, so a team's data is teamDataList[team - 1].
/// </summary>
public enum Team
{
    None,
    India,
    Australia,
    England,
    Pakistan,
    SouthAfrica,
    NewZealand,
    SriLanka,
    WestIndies,
    Bangladesh,
    Afghanistan
}

public class PlayerManager : MonoBehaviour
{
    public PlayerData playerData;
    [HideInInspector] public GameObject player;
    public TeamData[] teamDataList;

    /// <summary>
    /// All three indices are 1-based: a value of 0 would index -1 in every lookup that uses them.
    /// </summary>
    [HideInInspector] public int currentCountryIndex;
    [HideInInspector] public int currentStadiumIndex;
    [HideInInspector] public int currentQuickPlayIndex;

    /// <summary>
    /// homeTeam and awayTeam record the fixture, and currentTeam and oppositeTeam record which side
    /// the player controls; the dummy and tutorial setups make currentTeam the home team.
    /// </summary>
    [HideInInspector] public TeamData homeTeam;
    [HideInInspector] public TeamData awayTeam;
    [HideInInspector] public TeamData currentTeam;
    [HideInInspector] public TeamData oppositeTeam;

    [HideInInspector] public TeamPlayersData currentPlayer;
    [HideInInspector] public GameMode gameMode;

    public CountryData[] quickPlayData;

    /// <summary>
    /// Inspector switches: m_DummyData sets a fixed tournament fixture, testPlayer starts a match
    /// at once, and isTutorial starts the tutorial match.
    /// </summary>
    public bool isTutorial;
    [SerializeField] private bool m_DummyData;
    public bool testPlayer;
    private static PlayerManager _instance;

    public static PlayerManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PlayerManager>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// The first instance keeps itself as the singleton and a later one destroys its own
    /// GameObject; DontDestroyOnLoad lets the kept instance and its data survive scene loads.
    /// </summary>
    private void Awake()
    {
        if (!_instance)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Order matters: LoadData may replace playerData, so the team links made by LoadCountryData
    /// must come after it, and the dummy, test and tutorial setups read the linked data.
    /// </summary>
    private void Start()
    {
        LoadData();
        LoadCountryData();
        LoadQuickPlayData();
        LoadDummyData();
        LoadTutorialData();
    }

    /// <summary>
    /// Example: a stadium whose homeTeam is India (value 1) gets teamDataList[0]; a stadium with
    /// Team.None keeps whatever teamData it had. teamDataList must therefore follow the Team enum
    /// order starting from India.
    /// </summary>
    private void LoadCountryData()
    {
        for (int countryIndex = 0; countryIndex < playerData.countryData.Length; countryIndex++)
        {
            for (int stadiumIndex = 0; stadiumIndex < playerData.countryData[countryIndex].stadiumData.Length;
                stadiumIndex++)
            {
                if (playerData.countryData[countryIndex].stadiumData[stadiumIndex].homeTeam != Team.None)
                {
                    playerData.countryData[countryIndex].stadiumData[stadiumIndex].teamData =
                        teamDataList[
                            (int) playerData.countryData[countryIndex].stadiumData[stadiumIndex].homeTeam - 1];
                }
            }
        }
    }

    /// <summary>
    /// Same linking as LoadCountryData, applied to the quick-play list set in the Inspector, which
    /// is not loaded from disk.
    /// </summary>
    private void LoadQuickPlayData()
    {
        for (int countryIndex = 0; countryIndex < quickPlayData.Length; countryIndex++)
        {
            for (int stadiumIndex = 0; stadiumIndex < quickPlayData[countryIndex].stadiumData.Length; stadiumIndex++)
            {
                if (quickPlayData[countryIndex].stadiumData[stadiumIndex].homeTeam != Team.None)
                {
                    quickPlayData[countryIndex].stadiumData[stadiumIndex].teamData =
                        teamDataList[(int) quickPlayData[countryIndex].stadiumData[stadiumIndex].homeTeam - 1];
                }
            }
        }
    }

    private void LoadDummyData()
    {
        if (m_DummyData)
        {
            // Dummy data, like the lookups above, indexes teamDataList with the Team value less one.
            Instance.gameMode = GameMode.Tournament;
            currentCountryIndex = 1;
            currentStadiumIndex = 1;
            playerData.currentCountryData = playerData.countryData[0];
            homeTeam = teamDataList[(int) playerData.currentCountryData.stadiumData[0].homeTeam - 1];
            awayTeam = teamDataList[7];
            currentTeam = homeTeam;
            oppositeTeam = awayTeam;
        }

        // currentTeam must already be set, and within Start only the dummy block above sets it.
        // The player at index 3 becomes the current player, then the game starts with the input
        // screen shown.
        if (testPlayer)
        {
            Instance.gameMode = GameMode.Tournament;
            currentPlayer = currentTeam.teamPlayersData[3];
            GameManager.Instance.StartGame();
            UIManager.Instance.inputScreen.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// A saved file wholly replaces the playerData set in the Inspector; with no file, the
    /// Inspector defaults are written so that the next launch loads them.
    /// </summary>
    private void LoadData()
    {
        if (DataSerialization.IsFileExists(playerData.FileName))
        {
            playerData = DataSerialization.Load<PlayerData>(playerData.FileName);
            ResetTempData();
        }
        else
        {
            SaveData();
        }
    }

    /// <summary>
    /// Does nothing unless isTutorial is set. homeTeam comes from stadiumData[1] of the first
    /// country, and the first player of that team becomes the current player before the game
    /// starts.
    /// </summary>
    public void LoadTutorialData()
    {
        if (isTutorial)
        {
            Instance.gameMode = GameMode.Tutorial;
            currentCountryIndex = 1;
            currentStadiumIndex = 1;
            playerData.currentCountryData = playerData.countryData[0];
            homeTeam = teamDataList[(int) playerData.currentCountryData.stadiumData[1].homeTeam - 1];
            awayTeam = teamDataList[6];
            currentTeam = homeTeam;
            oppositeTeam = awayTeam;
            currentPlayer = currentTeam.teamPlayersData[0];
            GameManager.Instance.StartGame();
            UIManager.Instance.inputScreen.gameObject.SetActive(true);
        }
    }

    public void SaveData()
    {
        DataSerialization.Save(playerData.FileName, playerData);
    }

    private void DeleteData()
    {
        DataSerialization.Save(playerData.FileName, string.Empty);
    }

    public void ResetTempData()
    {
    }

    /// <summary>
    /// Saves on quit, so progress is kept even when no other save point ran since the last change.
    /// </summary>
    private void OnApplicationQuit()
    {
        ResetTempData();
        SaveData();
    }

    /// <summary>
    /// Example: stored 2 stars and 3 earned gives 3 in both copies, a country total up by 1, the
    /// next stadium unlocked and match points up by 3. Stored 3 and 1 earned leaves stars at 3 with
    /// nothing unlocked, but match points still rise by 1.
    /// </summary>
    public void UpdateCurrentLevelStar(int starsEarned)
    {
        StadiumData stadiumData = playerData.countryData[currentCountryIndex - 1].stadiumData[currentStadiumIndex - 1];
        int preStarsEarned = stadiumData.starsAchieved;

        // Both the current country copy and the country list keep the best score, since they may be
        // separate objects after loading.
        playerData.currentCountryData.stadiumData[currentStadiumIndex - 1].starsAchieved = Mathf.Max(preStarsEarned, starsEarned);
        stadiumData.starsAchieved = Mathf.Max(preStarsEarned, starsEarned);

        // The improvement is added to the country total whenever the new score ties or beats the
        // old one, and the next stadium unlocks in that case.
        if (preStarsEarned <= starsEarned)
        {
            playerData.countryData[currentCountryIndex - 1].starsAchieved += starsEarned - preStarsEarned;
            UnlockNextLevel();
        }

        playerData.matchPoints += starsEarned;

        SaveData();
    }

    /// <summary>
    /// Adds the current stadium's matchPointEarn, which depends on gameMode through CurrentStadium,
    /// then saves.
    /// </summary>
    public void UpdateMatchPoint()
    {
        playerData.matchPoints += CurrentStadium.matchPointEarn;
        SaveData();
    }

    /// <summary>
    /// currentStadiumIndex is 1-based, so stadiumData[currentStadiumIndex] is the next stadium.
    /// Example: with 3 stadiums, clearing stadium 2 unlocks index 2, the third one; clearing
    /// stadium 3 unlocks nothing.
    /// </summary>
    public void UnlockNextLevel()
    {
        playerData.countryData[currentCountryIndex - 1].stadiumData[currentStadiumIndex - 1].isLevelCleared = true;

        // Only unlocks if a later stadium exists; the last stadium of a country has none to unlock.
        if (currentStadiumIndex < playerData.countryData[currentCountryIndex - 1].stadiumData.Length)
        {
            playerData.countryData[currentCountryIndex - 1].stadiumData[currentStadiumIndex].isUnlocked = true;
        }
    }

    /// <summary>
    /// QuickPlay reads the first stadium of the selected quick-play entry (currentQuickPlayIndex 1
    /// gives quickPlayData[0]); Tournament reads from currentCountryData rather than countryData;
    /// any other mode gets the first quick-play stadium.
    /// </summary>
    public StadiumData CurrentStadium
    {
        get
        {
            if (gameMode == GameMode.QuickPlay)
            {
                return quickPlayData[currentQuickPlayIndex - 1].stadiumData[0];
            }

            if (gameMode == GameMode.Tournament)
            {
                return playerData.currentCountryData.stadiumData[currentStadiumIndex - 1];
            }
            
            return quickPlayData[0].stadiumData[0];
        }
    }
}
