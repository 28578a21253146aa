/// <summary>
/// Five hallway parts, PartOne to PartFive, valued zero to four.
/// </summary>
public enum HallwaySection
{
    PartOne,
    PartTwo,
    PartThree,
    PartFour,
    PartFive
}
