/*
 * Holds one public float, rate, defaulting to 0.02 and editable in the Unity Inspector.
 */
using UnityEngine;

public class GardenRainRate : MonoBehaviour
{
    public float rate = 0.02f;
}
