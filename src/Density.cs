// Occlusion weight of what stands between an emitter and the listener; OcclusionEmitter sums the values.
public enum Density
{
    None = 0,
    Light = 1,
    Medium = 2,
    Heavy = 4
}
