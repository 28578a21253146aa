/*
 * Gives a collider's object a Density value that occlusion raycasts add up.
 */
using UnityEngine;

public class OcclusionDensity : MonoBehaviour
{
    public Density Density;
}
