/// <summary>
/// Rain-scene snippets ONE, TWO, THREE and BREAKFAST, valued zero to three.
/// </summary>
public enum RainSceneSnippet
{
    ONE,
    TWO,
    THREE,
    BREAKFAST
}
