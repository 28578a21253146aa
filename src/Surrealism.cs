/*
 * Runs once, on the player's first entry: it lerps the lighting from the current time to the
 * surreal hallway time and turns on the fisheye effect at 0.2 on both axes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

public class Surrealism : MonoBehaviour
{
    public LightingCycles lc;
    bool done = false;

    public Fisheye fisheye;

    private void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.CompareTag("Player") && done == false)
        {
            done = true;
            StartSurrealism();
        }
    }

    public void StartSurrealism()
    {
        // The coroutine is started on lc, so it runs on that component rather than this one.
        lc.StartCoroutine(lc.lerpLighting(TimeDate.currentHour, TimeDate.currentMinute, TimeDate.hallwaySurrealHour, TimeDate.hallwaySurrealMinute, 1, TimeDate.currentDay, TimeDate.currentMonth, TimeDate.currentYear, true));

        fisheye.enabled = true;
        fisheye.strengthX = 0.2f;
        fisheye.strengthY = 0.2f;
    }
}
