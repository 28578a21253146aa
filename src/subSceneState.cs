/// <summary>
/// Nine sub-scene states, from LOADING at zero to RAINSCENE at eight.
/// </summary>
public enum subSceneState
{
    LOADING,
    MAIN,
    STARGAZING1,
    STARGAZING2,
    STARGAZING3,
    HALLWAY,
    GARDEN,
    CREDITS,
    RAINSCENE
}
