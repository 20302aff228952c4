/*
 * Tests PlayerManager's save data: its first save, loading on a later start, saving on quit,
 * linking stadiums to team data, recording star results and earning match points. The helpers
 * start a manager and read the save file back from disk. That lets each test compare the data in
 * memory with what was written. Country and stadium indexes on the manager count from one: country
 * 1 and stadium 2 refer to countryData[0] and stadiumData[1].
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerDataTests : SceneTest
{
    /// <summary>
    /// Runs a tenth of a second so the manager's start-up load or save has finished before the
    /// caller reads its data.
    /// </summary>
    private static PlayerManager StartPlayerManager()
    {
        PlayerManager playerManager = Program.BuildPlayerManager();
        Host.Run(0.1f);
        return playerManager;
    }

    /// <summary>
    /// Reads the file on disk rather than the manager's memory, so an assertion shows what was
    /// actually saved.
    /// </summary>
    private static PlayerData Saved() => DataSerialization.Load<PlayerData>(new PlayerData().FileName);

    [Fact]
    public void FirstStartSavesTheDefaultsALaterStartLoadsThemAndQuittingSaves()
    {
        PlayerManager first = StartPlayerManager();
        // With an empty save folder, the first start writes the defaults, including 100 match
        // points.
        Assert.Equal(100, Saved().matchPoints);

        first.playerData.matchPoints = 7;
        first.playerData.volume = 0.5f;
        first.playerData.countryData[0].stadiumData[0].starsAchieved = 3;
        // Quitting saves the changed values. The file outlives Host.Reset, so the second manager
        // loads 7, 0.5 and 3.
        Application.Quit();
        Host.Reset();
        PlayerManager second = StartPlayerManager();

        Assert.Equal(7, second.playerData.matchPoints);
        Assert.Equal(0.5f, second.playerData.volume);
        Assert.Equal(3, second.playerData.countryData[0].stadiumData[0].starsAchieved);
    }

    [Fact]
    public void EachStadiumIsLinkedToItsHomeTeamsDataAndNoneToNothing()
    {
        PlayerManager playerManager = Program.BuildPlayerManager();
        // These changes come before Host.Run, so they are in place when the links are made at
        // start-up.
        playerManager.playerData.countryData[1].stadiumData[2].homeTeam = Team.None;
        playerManager.quickPlayData[1].stadiumData[0].homeTeam = Team.None;
        Host.Run(0.1f);

        foreach (StadiumData stadium in playerManager.playerData.countryData.Concat(playerManager.quickPlayData)
            .SelectMany(country => country.stadiumData))
        {
            if (stadium.homeTeam == Team.None)
            {
                Assert.DoesNotContain(stadium.teamData, playerManager.teamDataList);
            }
            else
            {
                // The team data is found at homeTeam's value minus one; for example, a team whose
                // value is 3 links to teamDataList[2].
                Assert.Same(playerManager.teamDataList[(int) stadium.homeTeam - 1], stadium.teamData);
            }
        }
    }

    private static PlayerManager PlayingStadium(int stadiumIndex)
    {
        PlayerManager playerManager = StartPlayerManager();
        playerManager.currentCountryIndex = 1;
        playerManager.currentStadiumIndex = stadiumIndex;
        // A separate copy of the country, as after loading a save.
        playerManager.playerData.currentCountryData =
            JsonUtility.FromJson<CountryData>(JsonUtility.ToJson(playerManager.playerData.countryData[0]));
        return playerManager;
    }

    [Fact]
    public void ALevelResultRecordsStarsUnlocksTheNextStadiumAddsMatchPointsAndSaves()
    {
        // Stadium index 2 is stadiumData[1], and stadiumData[2] is the next stadium to unlock.
        PlayerManager playerManager = PlayingStadium(2);

        playerManager.UpdateCurrentLevelStar(3);

        CountryData country = playerManager.playerData.countryData[0];
        Assert.Equal(3, country.stadiumData[1].starsAchieved);
        Assert.Equal(3, playerManager.playerData.currentCountryData.stadiumData[1].starsAchieved);
        Assert.Equal(3, country.starsAchieved);
        Assert.True(country.stadiumData[1].isLevelCleared);
        Assert.True(country.stadiumData[2].isUnlocked);
        // Three stars add 3 to the default 100, giving 103.
        Assert.Equal(103, playerManager.playerData.matchPoints);
        Assert.Equal(103, Saved().matchPoints);
        Assert.Equal(3, Saved().countryData[0].stadiumData[1].starsAchieved);
    }

    [Fact]
    public void AReplayAddsOnlyTheImprovementKeepsTheBestScoreAndTheLastStadiumUnlocksNothing()
    {
        // Stadium 3 is the last of the three stadiums in country 0.
        PlayerManager playerManager = PlayingStadium(3);

        playerManager.UpdateCurrentLevelStar(2);
        playerManager.UpdateCurrentLevelStar(3);
        playerManager.UpdateCurrentLevelStar(1);

        CountryData country = playerManager.playerData.countryData[0];
        Assert.Equal(3, country.stadiumData[2].starsAchieved);
        Assert.Equal(3, playerManager.playerData.currentCountryData.stadiumData[2].starsAchieved);
        Assert.Equal(3, country.starsAchieved);
        // Best stars stay 3 after the later result of 1. Match points rise by 6 over the start of
        // 100, which equals 2 + 3 + 1.
        Assert.Equal(106, playerManager.playerData.matchPoints);
        Assert.Equal(new[] { true, false, false }, country.stadiumData.Select(stadium => stadium.isUnlocked));
    }

    [Fact]
    public void AMatchEarnsTheCurrentStadiumsMatchPointsInEachMode()
    {
        PlayerManager playerManager = StartPlayerManager();
        playerManager.quickPlayData[0].stadiumData[0].matchPointEarn = 1;
        playerManager.quickPlayData[1].stadiumData[0].matchPointEarn = 5;
        // The same object is used here, not a copy.
        playerManager.playerData.currentCountryData = playerManager.playerData.countryData[0];
        playerManager.currentQuickPlayIndex = 2;
        playerManager.currentStadiumIndex = 3;

        playerManager.gameMode = GameMode.QuickPlay;
        playerManager.UpdateMatchPoint();
        // Quick-play index 2 is quickPlayData[1], whose earn of 5 gives 105.
        Assert.Equal(105, playerManager.playerData.matchPoints);

        playerManager.gameMode = GameMode.Tournament;
        playerManager.UpdateMatchPoint();
        // Tournament mode earns from stadium 3 of country 0 and adds 30 here.
        Assert.Equal(135, playerManager.playerData.matchPoints);

        playerManager.gameMode = GameMode.Free;
        playerManager.UpdateMatchPoint();
        // Free mode adds 1, the value given to the first quick-play stadium above, giving 136,
        // which is also saved.
        Assert.Equal(136, playerManager.playerData.matchPoints);
        Assert.Equal(136, Saved().matchPoints);
    }
}
