/*
 * Ends the lounge section when the player enters the trigger. A one-time coroutine starts a piano
 * event, slows the player to a stop and dissolves a cloud vignette in. Halfway through, it loads
 * the Garden scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;

public class ExitLoungeToGarden : MonoBehaviour {

    /// <summary>
    /// Set on the first player entry, so later entries do not restart the fade.
    /// </summary>
    bool done;
    public FirstPersonController fpc;

    public GameObject cloudVignette;



    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !done)
        {
            done = true;
            StartCoroutine(FadeInWhiteScreen());
        }
    }

    public IEnumerator FadeInWhiteScreen()
    {
        float i = 0;
        // This local shadows the field and only guards the single scene load.
        bool done = false;

        AudioManager.instance.PianoNotes = AudioManager.instance.CreateEventInstance(AudioManager.Events.PianoNotes);
        AudioManager.instance.PlayEvent(AudioManager.instance.PianoNotes);

        while (i < 1f)
        {
            // At 0.1 per second, i reaches 0.5 after about 5 seconds. Because the lerps use i * 2,
            // walk speed falls from 4.5 to 0 and the dissolve rises from 0 to 1 by then, which is
            // the same moment the scene load fires.
            i += Time.deltaTime * 0.1f;
            fpc.m_WalkSpeed = Mathf.Lerp(4.5f, 0f, i * 2f);
            cloudVignette.GetComponent<Image>().material.SetFloat("_DissolveAmount", Mathf.Lerp(0f, 1f, i * 2f));
            if (i > 0.5 && !done)
            {
                done = true;
                SceneManager.LoadScene("Garden");
            }
            yield return new WaitForEndOfFrame();
        }
    }
}
