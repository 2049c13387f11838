/// <summary>
/// Where a tap lands; Center is a tap outside Left and Right.
/// </summary>
public enum TapRegion
{
    Left,
    Right,
    Center
}
