/// <summary>
/// Serializable stadium state, saved inside a CountryData's stadium array.
/// </summary>
[System.Serializable]
public class StadiumData
{
    public Team homeTeam;
    public TeamData teamData;
    public int starsAchieved;
    public bool isLevelCleared;
    public bool isUnlocked;
    public int matchPointEarn;
}
