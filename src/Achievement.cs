/// <summary>
/// Achievement identifiers: SHEETMUSIC is 0 and ACHIEVEMENT_TWO is 1.
/// </summary>
public enum Achievement
{
    SHEETMUSIC = 0,
    ACHIEVEMENT_TWO = 1
}
