/// <summary>
/// Quality levels kept in PlayerData.quality, from Best down to Lowest.
/// </summary>
public enum GameQuality
{
    Best,
    Medium,
    Low,
    Lower,
    Lowest
}
