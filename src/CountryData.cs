/// <summary>
/// Serializable save data for one country: its stadiums and stars.
/// </summary>
[System.Serializable]
public class CountryData
{
    public StadiumData[] stadiumData;
    public int starsAchieved;
}
