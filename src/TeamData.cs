/// <summary>
/// Serializable team, holding its players; eleven in the sample data.
/// </summary>
[System.Serializable]
public class TeamData
{
    public TeamPlayersData[] teamPlayersData;
}
