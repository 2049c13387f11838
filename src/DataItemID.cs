/// <summary>
/// Keys for stored data; HighScore is the only key, with value 0.
/// </summary>
public enum DataItemID
{
    HighScore
}
