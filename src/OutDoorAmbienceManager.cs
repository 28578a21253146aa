/*
 * Spawns random ambient one-shots under this object and removes finished ones. Every 5 seconds,
 * starting after 5, it instantiates a random prefab as a child and plays a random animation clip
 * on it. Every 3 seconds, starting after 1, it destroys descendants whose FMOD emitter is no
 * longer playing.
 */
using System;
using UnityEngine;

public class OutDoorAmbienceManager : MonoBehaviour
{
    public GameObject[] Prefabs;
    public AnimationClip[] Animations;

    

    public void Start()
    {
        InvokeRepeating("CleanUp", 1f, 3f);
        InvokeRepeating("PlayAnimatedOneShot", 5f, 5f);
    }

    public void PlayAnimatedOneShot()
    {
        GameObject randomOneShot = Prefabs[UnityEngine.Random.Range(0, Prefabs.Length)];
        AnimationClip randomAnimation = Animations[UnityEngine.Random.Range(0, Animations.Length)];

        GameObject tempOneShot = Instantiate(randomOneShot, transform);
        Animation tempOneShotAnimation = tempOneShot.GetComponent<Animation>();
        tempOneShotAnimation.clip = randomAnimation;
        tempOneShotAnimation.Play();
    }

    private void CleanUp()
    {
        Transform[] CurrentEmitters = GetComponentsInChildren<Transform>();

        foreach (Transform child in CurrentEmitters)
        {
            // GetComponentsInChildren includes this object's own Transform, which is skipped.
            // Every other descendant needs a StudioEventEmitter.
            if (child.gameObject != gameObject)
            {
                var emitter = child.GetComponent<FMODUnity.StudioEventEmitter>();
                if (!emitter.IsPlaying())
                {
                    Destroy(child.gameObject);
                }
            }

        }
    }
}
