/// <summary>
/// The player's save data, written as JSON to FileName.
/// </summary>
[System.Serializable]
public class PlayerData
{
    public int matchPoints;
    public float volume = 1;
    public CountryData[] countryData;
    public CountryData currentCountryData;

    public string FileName => "PlayerData.json";
}
