/// <summary>
/// A serializable player entry with no fields of its own.
/// </summary>
[System.Serializable]
public class TeamPlayersData
{
}
