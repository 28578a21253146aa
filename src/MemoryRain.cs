/*
 * Drives one rain particle system in one of three modes chosen by rainType. Start plays hallway
 * rain at once and keeps the other modes stopped until StartRain is called. StartRain resets the
 * fade and sets a flag for its mode, and Update reads that flag each frame. Memory and jump-cut
 * rain raise the particle tint alpha along animCurve, and memory rain also stops its particles
 * once fully opaque. Both fades share the same timer, colour and curve value.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public enum RainType
{
    MEMORY,
    JUMPCUT,
    HALLWAY
}

public class MemoryRain : MonoBehaviour
{
    public RainType rainType;
    [Header("Memory Rain")]
    public AnimationCurve animCurve;
    bool startMemoryFade;
    float fadeT;
    float alpha;
    public ParticleSystemRenderer rend;
    Color tint;

    [Header("JumpCut Rain")]
    public FirstPersonController fpc;
    bool startJumpCutFade;

    bool startHallwayRain;

    public float rate = 1.0f;

    public void Start()
    {
        // Grey tint with zero alpha, so the rain starts invisible; StartRain rebuilds this colour
        // for each new fade.
        tint = new Color(0.75f, 0.75f, 0.75f, 0.0f);

        if (rainType == RainType.HALLWAY)
        {
            GetComponent<ParticleSystem>().Play();
        }
        else
        {
            GetComponent<ParticleSystem>().Stop();
        }
    }
    public void Update()
    {
        if (startMemoryFade)
        {
            // With rate 1 the curve is sampled in seconds; rate 2 walks it twice as fast.
            fadeT += Time.deltaTime * rate;
            alpha = Mathf.Lerp(0f, 1f, animCurve.Evaluate(fadeT));
            
            tint.a = alpha;
            rend.material.SetColor("_TintColor", tint);

            // Lerp clamps its weight to 0..1, so alpha is the curve value capped at 1, and the fade
            // ends only once the curve reaches 1.
            if (alpha >= 1f)
            {
                startMemoryFade = false;
                GetComponent<ParticleSystem>().Stop();
            }
        }

        if (startJumpCutFade)
        {
            fadeT += Time.deltaTime * rate;
            alpha = Mathf.Lerp(0f, 1f, animCurve.Evaluate(fadeT));
            tint.a = alpha;
            rend.material.SetColor("_TintColor", tint);

            if (alpha >= 1f)
            {
                // Unlike memory rain, the particles keep playing after the fade reaches full
                // opacity.
                startJumpCutFade = false;
            }
        }

        if (startHallwayRain)
        {
            GetComponent<ParticleSystem>().Play();
        }
    }

    public void StartRain()
    {
        switch (rainType)
        {
            case RainType.MEMORY:
                fadeT = 0.0f;
                tint = new Color(0.75f, 0.75f, 0.75f, 0.0f);
                startMemoryFade = true;
                GetComponent<ParticleSystem>().Play();
                break;
            case RainType.JUMPCUT:
                // Moves the emitter over the player's horizontal position while keeping the
                // emitter's own height.
                Vector3 fpcPos = fpc.transform.position;
                fpcPos.y = transform.position.y;
                transform.position = fpcPos;
                fadeT = 0.0f;
                tint = new Color(0.75f, 0.75f, 0.75f, 0.0f);
                startJumpCutFade = true;
                GetComponent<ParticleSystem>().Play();
                break;
            case RainType.HALLWAY:
                startHallwayRain = true;
                break;
            default:
                break;
        }
    }
}
