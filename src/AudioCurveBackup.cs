/*
 * Keeps an animation curve in a serialized field on a game object.
 */
using UnityEngine;

public class AudioCurveBackup : MonoBehaviour
{
    public AnimationCurve backup;
  
}
