/*
 * Pans a sky layer behind a telescope view and counts the constellation stars the player finds.
 * Update drives a pulsing search sound and, while canMove is set, moves the sky from look or stick
 * input within the bounds. A star collider entering the trigger counts toward each constellation
 * whose tag it shares, provided the scene manager is in that constellation's state. Each find
 * plays a rising found sound. A completed constellation activates the next one, pans the sky to a
 * stored position and advances the scene state. The constellation lists are parallel and indexed
 * together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;

public class TelescopeMove : MonoBehaviour {

    /// <summary>
    /// Update moves the sky only while this is true.
    /// </summary>
    public bool canMove = false;
    public Transform sky;
    public Transform starParent;
    public List<Transform> stars;
    public StarGazingScene sceneManager = null;
    public SpriteRenderer fadeOverlay = null;
    public bool pulseGo = false;
    public int currentConstellation = 0;

    // For controller input.
    public float moveSpeed = 0.5f;


    /// <summary>
    /// Working copy of the sky position. Update reads it from sky each frame before applying input.
    /// </summary>
    [HideInInspector]
    public float x = 0;
    [HideInInspector]
    public float y = 0;
    /// <summary>
    /// Copy of the inspector's star list taken in Start. returnSky restores stars from it.
    /// </summary>
    private List<Transform> starArray = null;
    /// <summary>
    /// Pulsing star of the constellation being searched for. The search sound is attached to it.
    /// </summary>
    public Transform currentConstellationPos = null;

    [HeaderAttribute("Audio")]
    public float previousDistance;
    private float currentDistance;
    private float previousVolumeValue;
    /// <summary>
    /// Recomputed every frame as a sine wave mapped into the 0 to 1 range.
    /// </summary>
    private float currentVolume;

    // Bounds (sky cannot exist beyond this boundaries)
    [HeaderAttribute("Bounds")]
    public float boundsTop = 13;
    /// <summary>
    /// World-space limits for the sky. Update clamps x and y into them after each move.
    /// </summary>
    public float boundsBottom = -1;
    public float boundsLeft = -20;
    public float boundsRight = 20;

    public List<GameObject> hiddenInTelescope = new List<GameObject>();

    [HeaderAttribute("Constellations")]
    public List<GameObject> constallations = new List<GameObject>();
    /// <summary>
    /// Positions the sky pans to after each constellation completes. Delay uses index constNo minus
    /// one.
    /// </summary>
    public List<Vector2> constellationPositions = new List<Vector2>();
    /// <summary>
    /// A star hit counts for constellation i only while the scene manager is in sceneStates[i].
    /// </summary>
    public List<sceneState> sceneStates = new List<sceneState>();
    public List<int> constellationCounter = new List<int>();
    /// <summary>
    /// Filled in Start with one entry per CircleCollider2D under each constellation. A
    /// constellation is complete when its counter equals this.
    /// </summary>
    public List<int> constellationMaxCount = new List<int>();
    /// <summary>
    /// Indexed like sceneStates. The entry matching the current state stops pulsing when a
    /// constellation completes.
    /// </summary>
    public List<GameObject> pulsingStars = new List<GameObject>();
    [SerializeField]
    public float pulseRate = 4.0f;
    [Range(0, 100)]
    public float pulseMultiplier = 50f;
    private void Start() {



        starArray = new List<Transform>();

        if (stars.Count > 0) {
            starArray.AddRange(stars);
        }

        for (int i = 0; i < constallations.Count; i++) {
            constellationCounter.Add(0);
            // Counters start at zero and line up with constallations by index.
            constellationMaxCount.Add(constallations[i].GetComponentsInChildren<CircleCollider2D>().Length);
        }

        // Star Found Sound.
        tempStarFoundInstance = AudioManager.instance.CreateEventInstance(AudioManager.Events.StarFound);
        // Three instances of the same event take turns in FoundStar, so a new found sound can
        // start while the previous one fades out.
        currentStarFoundSound = AudioManager.instance.CreateEventInstance(AudioManager.Events.StarFound);
        previousStarFoundSound = AudioManager.instance.CreateEventInstance(AudioManager.Events.StarFound);

        // Constellation 0 must have a StarPulse child. That child becomes the first search target.
        GameObject coma = constallations[0].GetComponentInChildren<StarPulse>().gameObject;
        currentConstellationPos = coma.transform;

        // The Vector2 cast drops z, so this is the distance in the XY plane only.
        currentDistance = ((Vector2)(currentConstellationPos.position - transform.position)).magnitude;
    }

    private void OnDestroy() {
        // Each of the three instances created in Start is released here.
        tempStarFoundInstance.release();
        currentStarFoundSound.release();
        previousStarFoundSound.release();
    }


    public void AttachSoundToCurrentStar()
    {
        // Called whenever the target star changes, so the searching event follows the new star.
        AudioManager.instance.Attach(AudioManager.instance.Searching, currentConstellationPos);
    }

    // Star Simulation.
    private FMOD.Studio.EventInstance tempStarFoundInstance;
    private FMOD.Studio.EventInstance currentStarFoundSound;
    private FMOD.Studio.EventInstance previousStarFoundSound;
    private float moveX;
    private float moveY;
    private float leftStickX;
    private float rightStickX;
    private float leftStickY;
    private float rightStickY;
    private void Update() {

        // The sine runs from -1 to 1. Adding 1 and halving maps it to 0 to 1: a sine of -1 gives
        // 0, and a sine of 1 gives 1.
        currentVolume = (Mathf.Sin(Time.time * pulseRate) + 1.0f) / 2.0f;
        AudioManager.instance.SetParameterValue(AudioManager.instance.Searching, "SearchPulse", currentVolume);

        if (canMove) {
            // Input is divided by screen width. For example, an axis of 100 on a 1920-wide screen
            // at 0.016 s and moveSpeed 0.5 moves the sky about 0.0004 units.
            float screenWidth = Screen.width;

            x = sky.position.x;
            y = sky.position.y;

            
            if (InputReference.GetActiveController() == ControllerType.Joystick) {

                leftStickX = InputReference.GetHorizontalMovementInput();
                rightStickX = InputReference.GetHorizontalLookInput();
                // The stick pushed further wins, so either stick pans the sky. On a tie, the right
                // stick's value is used.
                moveX = Mathf.Abs(leftStickX) > Mathf.Abs(rightStickX) ? leftStickX : rightStickX;

                leftStickY = InputReference.GetVerticalMovementInput();
                rightStickY = InputReference.GetVerticalLookInput();
                moveY = Mathf.Abs(leftStickY) > Mathf.Abs(rightStickY) ? leftStickY : rightStickY;

            } else {
                // Mouse and keyboard use only the look axes.
                moveX = InputReference.GetHorizontalLookInput();
                moveY = InputReference.GetVerticalLookInput();
            }

            if (moveX != 0) {
                // Positive input lowers x, so the sky moves against the look direction. A saved
                // invertX multiplies the step, so -1 flips it. With no saved key, the factor is 1.
                x -= (moveX / screenWidth) * Time.deltaTime * moveSpeed * (PlayerPrefs.HasKey("invertX") ? PlayerPrefs.GetInt("invertX") : 1);
                if (x < boundsLeft) {
                    x = boundsLeft;
                }
                if (x > boundsRight) {
                    x = boundsRight;
                }

            }

            if (moveY != 0) {
                y -= (moveY / screenWidth) * Time.deltaTime * moveSpeed * (PlayerPrefs.HasKey("invertY") ? PlayerPrefs.GetInt("invertY") : 1);
                if (y < boundsBottom) {
                    y = boundsBottom;
                }
                if (y > boundsTop) {
                    y = boundsTop;
                }
            }

            
            // Converting Vector2 to Vector3 sets the sky's z to 0.
            sky.position = new Vector2(x, y);
        }

        

    }

    public void OnTriggerEnter2D(Collider2D c) {


        for (int i = 0; i < constallations.Count; i++) {
            // The star's tag must match the constellation's tag, and the scene must be in that
            // constellation's state.
            if (sceneManager.SceneState == sceneStates[i] && c.gameObject.CompareTag(constallations[i].tag)) {
                constellationCounter[i]++;
                // Passes constNo as i + 1. This is the one-based constellation number, and it is
                // also the index of the next constellation.
                FoundStar(c.gameObject, constellationCounter[i], constellationMaxCount[i], i + 1);
            }
        }

    }

    private void FoundStar(GameObject star, int currentCount, int maxCount, int constNo) {



        // The first child is shown as the found marker. Disabling the collider stops the same star
        // from counting again.
        star.transform.GetChild(0).gameObject.SetActive(true);
        star.GetComponent<Collider2D>().enabled = false;

        if (sceneManager.telescopeScene || sceneManager.teacupScene) {
            star.GetComponent<SpriteRenderer>().material.SetColor("_Color", Color.yellow);
        }

        // Star Found Sound.
        {
            // Rotates the three instances: the spare becomes current, the old current becomes
            // previous and fades out, and the old previous becomes the next spare.
            previousStarFoundSound = currentStarFoundSound;
            currentStarFoundSound = tempStarFoundInstance;
            if (maxCount == 1)
            {
                // A one-star constellation jumps straight to the parameter's maximum instead of 0.
                currentStarFoundSound.setParameterValue("StarCount", AudioManager.instance.GetParameterMaxValue(currentStarFoundSound, "StarCount"));
            }
            else
            {
                // This reduces to currentCount - 1. With five stars, the first find sets 0 and the
                // fifth sets 4.
                currentStarFoundSound.setParameterValue("StarCount", maxCount - (maxCount - currentCount) - 1);
            }
            currentStarFoundSound.start();
            previousStarFoundSound.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            tempStarFoundInstance = previousStarFoundSound;


            // Layering for India
            if (AudioManager.instance.IsMatchingEvent(AudioManager.instance.StarGazingAmbience, AudioManager.Events.IndiaAmbience))
            {
                AudioManager.instance.PlayOneShot(AudioManager.Events.StarFoundIndiaLayer);
            }
        }

        // Logic to move onto the next scene once the constellation has been found.
        if (currentCount == maxCount) {

            // Completion stops the search sound. If another constellation follows, the sound moves
            // to its pulsing star and that constellation is activated.
            AudioManager.instance.StopEventInstance(AudioManager.instance.Searching, FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            if (constNo < constallations.Count) {
                // Passing true includes inactive children, because the next constellation is
                // activated only after this lookup.
                currentConstellationPos = constallations[constNo].GetComponentInChildren<StarPulse>(true).transform;
                AttachSoundToCurrentStar();
                constallations[constNo].gameObject.SetActive(true);
                currentConstellation++;
            }

            // Stops the pulse of the star tied to the current scene state.
            for (int i = 0; i < sceneStates.Count; i++) {
                if (sceneManager.SceneState == sceneStates[i]) {
                    pulsingStars[i].GetComponent<StarPulse>().pulse = false;
                }
            }

            Delay(constNo);
        }
    }

    /// <summary>
    /// Plays the constellation-found event. For constellation numbers 1 to 6, it pans the sky to
    /// constellationPositions[constNo - 1] and sets the next scene state. Any other number only
    /// plays the event.
    /// </summary>
    private void Delay(int constNo) {

        AudioManager.instance.PlayEvent(AudioManager.instance.ConstellationFound);

        if (constNo == 1) {

            StartCoroutine(lerpToConstellationPos(sky.position, constellationPositions[0], false));

            sceneManager.SceneState = sceneState.CONSTONEDURING;
            sceneManager.updateSceneState(sceneManager.SceneState);
        }

        else if (constNo == 2) {

            // With the magnifier overlay, constellation 2 enters an extra intermediate state, and
            // the camera lerps once the pan ends.
            if (sceneManager.overlayMagGlass) {
                sceneManager.SceneState = sceneState.CONSTONEDURING2;
                AudioManager.instance.PlayOneShot(AudioManager.Events.MagnifierOut);
                StartCoroutine(lerpToConstellationPos(sky.position, constellationPositions[1], true));
            } else {
                sceneManager.SceneState = sceneState.CONSTONEDONE;
                StartCoroutine(lerpToConstellationPos(sky.position, constellationPositions[1], false));
            }
            
            sceneManager.updateSceneState(sceneManager.SceneState);
        }

        else if (constNo == 3) {



            StartCoroutine(lerpToConstellationPos(sky.position, constellationPositions[2], false));
     
            // With the overlay, constellation 3 reaches CONSTONEDONE, the state constellation 2
            // reaches without it. The overlay shifts the sequence by one.
            if (sceneManager.overlayMagGlass) {
                sceneManager.SceneState = sceneState.CONSTONEDONE;
            } else {
                sceneManager.SceneState = sceneState.CONSTTWODURING;
            }
            sceneManager.updateSceneState(sceneManager.SceneState);
        }

        else if (constNo == 4) {

            StartCoroutine(lerpToConstellationPos(sky.position, constellationPositions[3], false));
            sceneManager.SceneState = sceneState.CONSTTWODONE;
            sceneManager.updateSceneState(sceneManager.SceneState);
        }

        else if (constNo == 5) {

            StartCoroutine(lerpToConstellationPos(sky.position, constellationPositions[4], false));
            sceneManager.SceneState = sceneState.CONSTTHREEDURING;
            sceneManager.updateSceneState(sceneManager.SceneState);
        }

        else if (constNo == 6) {

            StartCoroutine(lerpToConstellationPos(sky.position, constellationPositions[5], false));
            sceneManager.SceneState = sceneState.CONSTTHREEDONE;
            sceneManager.updateSceneState(sceneManager.SceneState);
        }


    }

    /// <summary>
    /// Moves and scales the telescope back over about two seconds. Both lerps start from z = 1. If
    /// zoom is set, it then starts zoomScope from the x scale reached.
    /// </summary>
    public IEnumerator returnTelescopeToOrigin(Vector3 endPoint, Vector3 endScale, bool zoom) {
        float i = 0.0f;

        Vector3 startPos = transform.localPosition;
        Vector3 startScale = transform.localScale;
        while (i < 1.0) {
            i += Time.deltaTime * 0.5f;
            transform.localPosition = Vector3.Lerp(new Vector3(startPos.x, startPos.y, 1.0f), endPoint, i);
            transform.localScale = Vector3.Lerp(new Vector3(startScale.x, startScale.y, 1.0f), endScale, i);
            yield return new WaitForEndOfFrame();
        }

        if (zoom) {
            sceneManager.StartCoroutine(sceneManager.zoomScope(transform.localScale.x, 3.5f, false, false));
        }
    }

    /// <summary>
    /// Fades to black over about a second and resets stars, the star parent and the sky to their
    /// origins while hidden. It then fades back in and applies the given scene state.
    /// </summary>
    public IEnumerator returnSky(sceneState scene) {

        float i = 0.0f;
        while (i < 1.0f) {
            i += Time.deltaTime;
            fadeOverlay.color = new Color(0.0f, 0.0f, 0.0f, i);
            yield return new WaitForEndOfFrame();
        }

        bool done = false;
        // The loop body runs once, because done is set at its end.
        while (!done) {
            if (stars.Count > 0) {
                // Refills the list from the Start copy and zeroes each star's local position.
                stars.Clear();
                stars.AddRange(starArray);
                foreach (Transform star in stars) {
                    star.localPosition = Vector3.zero;
                }
            }

            starParent.localPosition = Vector3.zero;
            sky.localPosition = Vector3.zero;
            // hideObjects(false) fades the hidden objects back in over about a second, running
            // alongside this coroutine's half-second wait before the zoom.
            StartCoroutine(hideObjects(false));
            yield return new WaitForSeconds(0.5f);
            sceneManager.StartCoroutine(sceneManager.zoomScope(1.6f, 3.5f, false, false));
            done = true;
        }

        i = 1.0f;
        while (i > 0.0f) {
            i -= Time.deltaTime;
            fadeOverlay.color = new Color(0.0f, 0.0f, 0.0f, i);
            yield return new WaitForEndOfFrame();
        }

        // The state changes only after the fade-in ends.
        sceneManager.SceneState = scene;
        sceneManager.updateSceneState(scene);
    }

    /// <summary>
    /// Fading out takes about two seconds and fading in about one. Every object in
    /// hiddenInTelescope gets white with the current alpha, which replaces any tint it had.
    /// </summary>
    public IEnumerator hideObjects(bool hide) {
        float i = 0.0f;

        if (hide) {
            Color c = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            while (i < 1.0f) {
                i += Time.deltaTime * 0.5f;
                c.a = Mathf.Lerp(1.0f, 0.0f, i);

                if (hiddenInTelescope.Count > 0) {
                    foreach (GameObject star in hiddenInTelescope) {
                        star.GetComponent<SpriteRenderer>().color = c;
                    }
                }

                yield return new WaitForEndOfFrame();
            }
        } else if (!hide) {

            Color c = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            while (i < 1.0f) {
                i += Time.deltaTime;
                c.a = Mathf.Lerp(0.0f, 1.0f, i);

                if (hiddenInTelescope.Count > 0) {
                    foreach (GameObject star in hiddenInTelescope) {
                        star.GetComponent<SpriteRenderer>().color = c;
                    }
                }

                yield return new WaitForEndOfFrame();
            }
        }
    }

    /// <summary>
    /// Pans the sky over about one second. Vector2.Lerp clamps the overshoot on the last step, so
    /// the sky ends exactly at end.
    /// </summary>
    public IEnumerator lerpToConstellationPos(Vector2 start, Vector2 end, bool lerpCameraAtEnd) {
        float i = 0.0f;

        while (i < 1.0f) {
            i += Time.deltaTime;
            Vector2 pos = Vector2.Lerp(start, end, i);
            sky.position = pos;
            yield return new WaitForEndOfFrame();
        }

        if (lerpCameraAtEnd) {
            sceneManager.StartCoroutine(sceneManager.lerpCamera(5, 17, new Vector3(-6f, - 6f, -10.0f), new Vector3(0.0f, - 8.0f, - 10.0f), 0.25f));
        }

    }
}
