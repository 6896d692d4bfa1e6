/// <summary>
/// Four display modes numbered 0 to 3, so Compact is the default value.
/// </summary>
public enum ViewMode
{
    Compact = 0,
    Detailed = 1,
    Tiles = 2,
    Icons = 3,
}
