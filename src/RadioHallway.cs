/*
 * Runs a scripted hallway sequence that starts when the player interacts with this object.
 * Interact locks pausing, turns the player's camera toward a marker, dissolves the blocking wall
 * and swaps the radio for hallway music. The camera coroutine then walks the player to the wall. A
 * chain of timed jump cuts follows: countdownToJumpcut waits for the current section's time and
 * calls UpdateHallwaySection with the next section. For parts two to four, that call starts the
 * next countdown, so the chain ends at part five.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.ImageEffects;

public class RadioHallway : InteractableObject
{
    public FirstPersonController fpc;
    public GameObject wall;
    public Renderer wallRenderer;
    public Renderer skirtingRenderer;
    public GameObject moveToPos;
    public GameObject lookAtPos;
    Vector3 startPos = new Vector3(0.0f, 0.0f, 0.0f);
    public Vector3 moveTo;

    public Material fadeToGreyLitTransparentWALL;
    public Material fadeToGreyLitTransparentSKIRTING;

    float dissolveAmount = 1.0f;
    public float fadeRate = 1.0f;
    /// <summary>
    /// Set by Interact. Update then lowers dissolveAmount every frame and clears this flag once it
    /// reaches 0.
    /// </summary>
    bool startFade = false;

    public GameObject invisibleWall;

    public PauseMenu pauseMenu;

    /// <summary>
    /// Wait in seconds before each cut, indexed by the current section's enum value.
    /// </summary>
    public List<float> jumpCutTimes = new List<float>();
	public List<GameObject> hallwaySectionsGameObjects = new List<GameObject>();
    
    public HallwaySection hallwaySection = HallwaySection.PartOne;

	public List<GameObject> sectionStartPos = new List<GameObject>();

	public Fisheye fisheye;

	public LightingCycles lc;

	public List<GameObject> audioDoorTriggers = new List<GameObject>();

	public FMODUnity.StudioEventEmitter pickUpSound;

    public OcclusionEmitter radioAudio;

    // Use this for initialization
    void Start()
    {
        moveTo = moveToPos.transform.position;
        // The player is moved to this marker at a fixed height of 5.5, the same height every
        // section teleport uses.
        moveTo.y = 5.5f;
    }

    // Update is called once per frame
    void Update()
    {
        if(startFade && dissolveAmount > 0.0f)
        {    
			dissolveAmount -= Time.deltaTime * fadeRate;

			// Clamped so the shader never receives a negative dissolve value. At fadeRate 1 the
			// wall dissolves in about a second.
			if (dissolveAmount < 0.0f)
			{
				dissolveAmount = 0.0f;
				startFade = false;
			}

			// The dissolve acts on the materials that FadeOutWall put in place, so FadeOutWall has
			// to run before startFade is set.
			wallRenderer.material.SetFloat("_DissolveAmount", dissolveAmount);
			skirtingRenderer.material.SetFloat("_DissolveAmount", dissolveAmount);
		}
    }

    public override void Interact()
    {
        canInteractWith = false;

        // The position is recorded now because moveTowardsWall, which lerpLookAtY starts later,
        // lerps from it.
        startPos = fpc.transform.position;

		StartCoroutine(lerpLookAtY());

		wall.GetComponent<Collider>().enabled = false;

		FadeOutWall();

		startFade = true;

		// Gameplay stays paused while the camera turns, and lerpLookAtY clears both flags when it
		// finishes. canPause stays false until part five.
		pauseMenu.paused = true;
		pauseMenu.focusPaused = true;

		pauseMenu.canPause = false;

		pickUpSound.Play();

		AudioManager.instance.StopEventInstance(AudioManager.instance.Radio, FMOD.Studio.STOP_MODE.IMMEDIATE, false);
		// Reuses an existing HallwayMusic instance, and creates one only when it has no handle.
		if (!AudioManager.instance.HallwayMusic.hasHandle())
		{
			AudioManager.instance.HallwayMusic = AudioManager.instance.CreateEventInstance(AudioManager.Events.HallwayMusic);
		}

		AudioManager.instance.PlayEvent(AudioManager.instance.HallwayMusic);

		// Part one sets the slow walk speed and starts the timed jump-cut chain.
		UpdateHallwaySection(HallwaySection.PartOne);
        StartCoroutine(countdownToJumpcut(hallwaySection));
	}

	void FadeOutWall()
    {
		wallRenderer.material = fadeToGreyLitTransparentWALL;
		wallRenderer.material.mainTexture = wallRenderer.gameObject.GetComponent<FadeToGrey>().colourTexture;
		skirtingRenderer.material = fadeToGreyLitTransparentSKIRTING;
		skirtingRenderer.material.mainTexture = skirtingRenderer.gameObject.GetComponent<FadeToGrey>().colourTexture;
	}

	IEnumerator moveTowardsWall()
    {
        float i = 0.0f;

        while (i < 1.0f)
        {
            i += Time.deltaTime * 0.35f;
            fpc.gameObject.transform.position = Vector3.Lerp(startPos, moveTo, i);
            yield return new WaitForEndOfFrame();
        }

		invisibleWall.SetActive(true);
        wall.SetActive(false);
    }

	IEnumerator lerpLookAtY()
	{
        GameObject fpcCamera = fpc.GetComponentInChildren<Camera>().gameObject;

		Quaternion lerpRotation = fpcCamera.transform.rotation;
		Quaternion startLerpRotation = fpcCamera.transform.rotation;

        float i = 0.0f;

		while (i < 1.0f)
        {
            // At 0.35 per second, the turn and the later walk each take about 2.9 seconds.
            i += Time.deltaTime * 0.35f;

			lerpRotation = Quaternion.Lerp(startLerpRotation, lookAtPos.transform.rotation, i);
            fpc.m_MouseLook.ManualRotationUpdate(fpc.transform, fpc.GetComponentInChildren<Camera>().transform, lerpRotation.eulerAngles.x, lerpRotation.eulerAngles.y);

			yield return new WaitForEndOfFrame();
		}

		// Mouse look is re-initialised from the camera's new rotation before control returns to
		// the player.
		fpc.m_MouseLook.Init(fpc.transform, fpc.GetComponentInChildren<Camera>().transform);

		pauseMenu.paused = false;
		pauseMenu.focusPaused = false;
        StartCoroutine(moveTowardsWall());
    }

    public IEnumerator countdownToJumpcut(HallwaySection section)
	{
        bool done = false;

		while (done == false)
		{
            // The loop body runs once, so this is a single wait.
            yield return new WaitForSeconds(jumpCutTimes[(int)section]);
            done = true;
		}

        // Only parts one to four advance; a countdown for part five changes nothing.
        if(section == HallwaySection.PartOne)
        {
            UpdateHallwaySection(HallwaySection.PartTwo);
        }
        else if(section == HallwaySection.PartTwo)
        {
            UpdateHallwaySection(HallwaySection.PartThree);
        }
        else if (section == HallwaySection.PartThree)
        {
            UpdateHallwaySection(HallwaySection.PartFour);
        }
        else if (section == HallwaySection.PartFour)
        {
            UpdateHallwaySection(HallwaySection.PartFive);
        }
	}

    /// <summary>
    /// The lists are indexed directly, so hallwaySectionsGameObjects needs five entries and
    /// sectionStartPos needs four.
    /// </summary>
    public void UpdateHallwaySection(HallwaySection state)
    {
        hallwaySection = state;

		switch (hallwaySection)
        {
			case HallwaySection.PartOne:
                {
					fpc.m_WalkSpeed = 2.0f;
					fpc.maxWalkSpeed = 2.0f;
				}
				break;
			case HallwaySection.PartTwo:
				{
					// Each cut activates the next section before hiding the current one, then
					// places the player at that section's start facing yaw 180.
					hallwaySectionsGameObjects[1].SetActive(true);
                    hallwaySectionsGameObjects[0].SetActive(false);
			        StartCoroutine(countdownToJumpcut(hallwaySection));
                    fpc.m_WalkSpeed = 3.5f;
					fpc.maxWalkSpeed = 3.5f;
                    Vector3 tmp = sectionStartPos[0].transform.position;
                    tmp.y = 5.5f;
                    fpc.transform.position = tmp;
                    fisheye.strengthX = 0.25f;
                    fisheye.strengthY = 0.25f;
                    fpc.m_MouseLook.ManualRotationUpdate(fpc.transform, fpc.GetComponentInChildren<Camera>().transform, 0.0f, 180.0f);
				}
				break;
			case HallwaySection.PartThree:
				{
					hallwaySectionsGameObjects[2].SetActive(true);
					hallwaySectionsGameObjects[1].SetActive(false);
					StartCoroutine(countdownToJumpcut(hallwaySection));
					// Walk speed climbs 2, 3.5, 5.5 and 8 across parts one to four, while fisheye
					// strength rises by 0.05 with each cut.
					fpc.m_WalkSpeed = 5.5f;
                    Vector3 tmp = sectionStartPos[1].transform.position;
                    tmp.y = 5.5f;
                    fpc.transform.position = tmp;
					fisheye.strengthX = 0.3f;
					fisheye.strengthY = 0.3f;
					fpc.m_MouseLook.ManualRotationUpdate(fpc.transform, fpc.GetComponentInChildren<Camera>().transform, 0.0f, 180.0f);
				}
				break;
			case HallwaySection.PartFour:
				{
					hallwaySectionsGameObjects[3].SetActive(true);
					hallwaySectionsGameObjects[2].SetActive(false);
					StartCoroutine(countdownToJumpcut(hallwaySection));
					fpc.m_WalkSpeed = 8.0f;
                    Vector3 tmp = sectionStartPos[2].transform.position;
                    tmp.y = 5.5f;
                    fpc.transform.position = tmp;
                    fisheye.strengthX = 0.35f;
					fisheye.strengthY = 0.35f;
					fpc.m_MouseLook.ManualRotationUpdate(fpc.transform, fpc.GetComponentInChildren<Camera>().transform, 0.0f, 180.0f);
				}
				break;
			case HallwaySection.PartFive:
				{
					// The final part brings back the first section object alongside the fifth,
					// drops speed to 3.5 and turns the fisheye off. It also saves the position and
					// allows pausing again.
					hallwaySectionsGameObjects[0].SetActive(true);
					hallwaySectionsGameObjects[4].SetActive(true);
					hallwaySectionsGameObjects[3].SetActive(false);
					fpc.m_WalkSpeed = 3.5f;
                    Vector3 tmp = sectionStartPos[3].transform.position;
                    tmp.y = 5.5f;
                    fpc.transform.position = tmp;
					fisheye.strengthX = 0.0f;
					fisheye.strengthY = 0.0f;
                    fisheye.enabled = false;
					fpc.m_MouseLook.ManualRotationUpdate(fpc.transform, fpc.GetComponentInChildren<Camera>().transform, 0.0f, 180.0f);
					SaveManager.Save_ClimaxHallway(fpc.transform.position, 2);
                    pauseMenu.canPause = true;
				}
				break;
		}
	}
}
