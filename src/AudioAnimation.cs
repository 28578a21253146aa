/*
 * Asset holding an FMOD event choice, the raw per-frame frequency curve, the trimmed curve, and
 * the trimmed curve's key count.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "Audio Animation", menuName ="Audio Animation", order = 220)]
public class AudioAnimation : ScriptableObject
{

    public AudioManager.Events EventName;
    public AnimationCurve FFTCurve;
    public AnimationCurve frequenciesCurve;


    public int Count { get; private set; }

    void Awake()
    {
       
        Count = frequenciesCurve.length;
    }

}
