/*
 * Fades two more groups of lounge objects into view. Start gathers each group's mesh renderers.
 * fadeInObjectsPt1 and fadeInObjectsPt2 each start Fade for one group, which activates the group,
 * swaps in transparent grey materials, ramps _DissolveAmount, swaps back to normal materials and
 * then enables the group's interactable colliders. Finishing the first group also starts audio
 * fading on ServiceCard objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lounge : MonoBehaviour
{
    public PauseMenu pauseMenu;
    public Shader fadeToGreyLit;
    public Shader fadeToGreyLitTransparent;
    public List<GameObject> loungePt1 = new List<GameObject>();
    public List<GameObject> loungePt2 = new List<GameObject>();
    public List<GameObject> loungePt3 = new List<GameObject>();
    public List<GameObject> loungePt2Interactables = new List<GameObject>();
    public List<GameObject> loungePt3Interactables = new List<GameObject>();
    public bool part1Done;
    public bool part2Done;
    public float timeLinePosAtEndFade;
    public AnimationCurve animCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
    public List<MeshRenderer> meshRendsPart2 = new List<MeshRenderer>();
    public List<MeshRenderer> meshRendsPart3 = new List<MeshRenderer>();

    // Start is called before the first frame update
    void Start()
    {
        // Renderers are collected only once, here, so renderers added to these groups later are
        // not faded.
        for (int i = 0; i < loungePt2.Count; i++)
        {
            if (loungePt2[i].GetComponentsInChildren<MeshRenderer>() != null)
            {
                foreach (MeshRenderer mR in loungePt2[i].GetComponentsInChildren<MeshRenderer>())
                {
                    meshRendsPart2.Add(mR);
                }
            }
        }
        for (int i = 0; i < loungePt3.Count; i++)
        {
            if (loungePt3[i].GetComponentsInChildren<MeshRenderer>() != null)
            {
                foreach (MeshRenderer mR in loungePt3[i].GetComponentsInChildren<MeshRenderer>())
                {
                    meshRendsPart3.Add(mR);
                }
            }
        }
    }

    public void fadeInObjectsPt1()
    {
        // A rate of 0.1 per unpaused second makes the dissolve last about 10 seconds.
        StartCoroutine(Fade(0.1f, loungePt2, loungePt2Interactables));
    }

    public void fadeInObjectsPt2()
    {
        StartCoroutine(Fade(0.1f, loungePt3, loungePt3Interactables));
    }



    IEnumerator Fade(float r, List<GameObject> objectsToFade, List<GameObject> objectsToInteractWith)
    {
        List<MeshRenderer> transparentMeshes = meshRendsPart2;
        // The renderer list is chosen by comparing list references, so only the loungePt3 list
        // itself selects meshRendsPart3; any other list uses the part 2 renderers.
        if (objectsToFade == loungePt3)
        {
            transparentMeshes = meshRendsPart3;
        }

        for (int i = 0; i < objectsToFade.Count; i++)
        {
            objectsToFade[i].SetActive(true);
        }

        foreach (MeshRenderer mR in transparentMeshes)
        {
            mR.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            // Only renderers whose FadeToGrey has a transparent material are swapped, and they
            // take its grey texture; shadows are off for every renderer in the group while it
            // fades.
            if (mR.gameObject.GetComponent<FadeToGrey>() && mR.gameObject.GetComponent<FadeToGrey>().FTGTransparentMaterial)
            {
                mR.material = mR.gameObject.GetComponent<FadeToGrey>().FTGTransparentMaterial;
                if (mR.gameObject.GetComponent<FadeToGrey>())
                {
                    mR.GetComponent<Renderer>().material.mainTexture = mR.gameObject.GetComponent<FadeToGrey>().greyTexture;
                }
            }
        }

        float dissolveAmount = 0;
        float dissolveEval = 0;
        {
            dissolveAmount = 0.0f;

            while (dissolveAmount < 1)
            {
                // While the game is paused the amount stays put but the loop keeps yielding each
                // frame, so the fade carries on from the same point after unpausing.
                if (pauseMenu.paused == false)
                {
                    dissolveAmount += r * Time.deltaTime;
                }
                dissolveEval = animCurve.Evaluate(dissolveAmount);
                // Negative curve values are clamped to 0 before they reach any material.
                if (dissolveEval < 0)
                {
                    dissolveEval = 0;
                }
                foreach (MeshRenderer mr in transparentMeshes)
                {
                    foreach (Material m in mr.materials)
                    {
                        // Every material on each renderer gets the value, not just the first.
                        m.SetFloat("_DissolveAmount", dissolveEval);
                    }
                }
                yield return new WaitForEndOfFrame();

            }
            foreach (MeshRenderer mR in transparentMeshes)
            {
                // After the ramp, renderers swap to their normal FadeToGrey material and take the
                // grey texture again.
                if (mR.gameObject.GetComponent<FadeToGrey>() && mR.gameObject.GetComponent<FadeToGrey>().FTGNormalMaterial)
                {
                    mR.material = mR.gameObject.GetComponent<FadeToGrey>().FTGNormalMaterial;
                    if (mR.gameObject.GetComponent<FadeToGrey>())
                    {
                        mR.GetComponent<Renderer>().material.mainTexture = mR.gameObject.GetComponent<FadeToGrey>().greyTexture;
                    }
                }
            }
        }

        foreach (MeshRenderer mR in transparentMeshes)
        {
            mR.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }

        foreach (GameObject gO in objectsToInteractWith)
        {
            // Colliders on the group's interactables are enabled only now, once the fade has
            // finished.
            if (gO.gameObject.GetComponent<Collider>())
            {
                gO.gameObject.GetComponent<Collider>().enabled = true;
            }
        }

        // Only part 2 turns on audioFade, and only for ServiceCard objects whose FadeToGrey has an
        // audio animation and is not already fading.
        if (objectsToFade == loungePt2)
        {
            GameObject[] serviceCardObjects;
            serviceCardObjects = GameObject.FindGameObjectsWithTag("ServiceCard");
            foreach (GameObject gameObj in serviceCardObjects)
            {
                if (gameObj.GetComponent<FadeToGrey>() && gameObj.GetComponent<FadeToGrey>().audioAnimation != null && !gameObj.GetComponent<FadeToGrey>().audioFade)
                {
                    gameObj.GetComponent<FadeToGrey>().audioFade = true;
                }
            }
        }
    }
}
