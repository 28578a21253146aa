/// <summary>
/// Surface kinds Wood, Carpet, Tile and Grass, valued zero to three.
/// </summary>
public enum SurfaceMaterial
{
    Wood,
    Carpet,
    Tile,
    Grass
}
