using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using FMODUnity;

public class FlashbackController : InteractableObject
{
    /**************************
    * Programmers Description *
    ***************************
    * The core of the 70s flashback. This controls the loading of the flashback
    * and also coordinates many of the other 70s scripts through method calls. 
    * 
    * 
    * The process works as follows:
    * 
    * Player clicks on the radio to initiate the phone. This triggers the beginning
    * of the flashback/memory.
    * 
    * Pull player position from their current spot to the front of the fireplace quickly
    * 
    * While the pulling and rotating is occuring the method for setting up the 70s scene is
    * called and starts running before the end of the lerp. The 70s scene works against setting
    * up objects that the player cannot see/is turned away from. The processes are as follows:
    * 
    * First in the Flash method the objects from the 70s are set to be visible and the present objects
    * are set to not be visible. The objects themselves can be as rooms, though are predominantly the 
    * furnature in each room. For example all chairs would be one object, all cabinets another and so on.
    * The objects also have the FadeToGrey script attached to them, which itself has details on what
    * materials to be set to and their settings.
    * 
    * The next part occurs in the fade and colourSpread functions. The fade function slowly dissolves all
    * the objects in the scene, be it from the present to grey, or grey to colour. The fade function works
    * on every object in the list of objects to appear and disappear per second much like a light slowly
    * increasing and decreasing in intensity.
    * 
    * The colourSpread function happens at the conclusion of the fade and when its activated it iterates
    * over every object in the list like the fade methods, however they're affected individually based
    * off their FadeToGrey settings.
    * 
    * Prior to the Colour Spread happening for each object their normal colour texture is being blended in
    * by multimplicative blending with an appropriate starting colour corresponding to the amount of light
    * in the scene, and then the colour spread itself occurs.
    * 
    * Colour Spread leaves a fresh FadeToGrey material for each object that must be reapplied once the flashback
    * has closed.
    * 
    * Player control returns after the colour spread has concluded in the fade method.
    */

    public AudioSubManager audioSubtitle;

    public PauseMenu pauseMenu;
    public Canvas radioCanvas;
    public Canvas UIGameCanvas;
    public RadioTune dial;

    public Shader fadeToGreyLit;
    public Shader fadeToGreyLitTransparent;
    public DisplayMemories_FPC displayMemories;
    public FirstPersonController fpc;

    public GameObject loungeLight;

    public Lightswitch_Cord lightswitch;
    public LightingCycles lc;
    private bool interactedOnce = false;

    public bool inFlashback = false;

    [Header("Pull Player")]
    public GameObject moveToPos;
    public GameObject lookAtPos;
    public bool movePlayer;
    bool movePlayerStarted;

    public MemoryRain memoryRain;
    public RainScene rainScene;

    #region FTG*

    public GameObject[] fadeMaterials;
    public string tagName;

    public GameObject dylan70sAudioTrigger;
    public AudioTarget audioTarget;
    public SceneTransitions sceneTransitions;

    [Header("Save Manager")]
    public bool saveFTG;
    public FTGObjects FTGobject;
    #endregion

    private bool frequencyDone;
    public List<int> audioSubIndex70s = new List<int>();
    public List<int> audioSubWaitForSeconds70s = new List<int>();


    /// <summary>
    /// The frequency to find for the initialisation of the flashback
    /// </summary>
    public float frequencyToFind = 106.0f;

    /// <summary>
    /// Add 70s objects here that are to be seen
    /// </summary>
    public List<GameObject> seventiesObjects = new List<GameObject>();

    /// <summary>
    /// Add present day objects here that are to fade out
    /// </summary>
    public List<GameObject> presentDayObjects = new List<GameObject>();

    /// <summary>
    /// Add 70s objects here that are hidden until the flashback
    /// </summary>
    public List<GameObject> seventiesObjDisable = new List<GameObject>();

    /// <summary>
    /// Add present day objects here that are to be hidden
    /// </summary>
    public List<GameObject> presentDayObjDisable = new List<GameObject>();
    public AnimationCurve animCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
    public float fadeRate = 0.5f;
    private List<Renderer> opaqueMats = new List<Renderer>();
    public Vector3 wakeUpPosition = new Vector3(-48.0f, 5.5f, 1.0f);

    Vector3 moveTo = new Vector3(0.0f, 0.0f, 0.0f);
    public Vector3 lookAt = new Vector3(0.0f, 0.0f, 0.0f);

    List<MeshRenderer> seventiesMeshRenderers = new List<MeshRenderer>();
    List<MeshRenderer> presentMeshRenderers = new List<MeshRenderer>();

    List<Material> fadeOutMats = new List<Material>();
    List<Material> fadeInMats = new List<Material>();

    List<Collider> seventiesColliders = new List<Collider>();
    List<Collider> presentColliders = new List<Collider>();

    List<MeshRenderer> seventiesDisableMeshRenderers = new List<MeshRenderer>();
    List<MeshRenderer> presentDisableMeshRenderers = new List<MeshRenderer>();

    void Start()
    {
        //Checks through each object that is to be animated and performs the following actions
        //Checks for colliders in the children of objects. Collider is overwritten to a Trigger function.

        // Many objects are baked into the house with each having their own renderers. This would incur numerous
        // 'fade up/down' calls if they were seperate scripts, so instead we got around it by compartmentalising
        // all objects we need into two lists; objects that need to fade and objects that do not. All objects in
        // the FadeOut list fade to grey and the opposite for the FadeIn list. 

        //All 70s objects
        for (int i = 0; i < seventiesObjects.Count; i++)
        {            
            //I don't want it to effect children with a mesh collider, as its interfering with the players interaction ray.
            foreach (Collider col in seventiesObjects[i].GetComponentsInChildren<Collider>())
            {
                if (!col.gameObject.GetComponent<MeshCollider>())
                {
                    col.isTrigger = true;
                    seventiesColliders.Add(col);
                }
            }
            seventiesObjects[i].SetActive(true);

            //Loops through the selected object hierarchy to find the renderers we want to change.
            foreach (MeshRenderer rend in seventiesObjects[i].GetComponentsInChildren<MeshRenderer>())
            {
                seventiesMeshRenderers.Add(rend);

                //Swaps text for blend texture
                if (rend.gameObject.GetComponent<FadeToGrey>() && rend.gameObject.GetComponent<FadeToGrey>().FTGTransparentMaterial)
                {
                    rend.material = rend.gameObject.GetComponent<FadeToGrey>().FTGTransparentMaterial;
                }

                //Remove shadows before dissolving for it to look better.
                rend.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                rend.material.SetFloat("_DissolveAmount", 0.0f);

                //Add to the overall materials list
                fadeInMats.Add(rend.material);
            }
            
        }

        //All disabled 70s objects
        for (int i = 0; i < seventiesObjDisable.Count; i++)
        {
            foreach (MeshRenderer rend in seventiesObjDisable[i].GetComponentsInChildren<MeshRenderer>())
            {
                seventiesDisableMeshRenderers.Add(rend);
            }
        }

        //Present day objects
        //Effectively same as above, minor change is to ignore colliders in the mesh collider. This
        //is important because the removal of each objects 'box collider' would cause them to merge with 
        //others in the 70s.
        for (int i = 0; i < presentDayObjects.Count; i++)
        {            
            foreach (Collider col in presentDayObjects[i].GetComponentsInChildren<Collider>())
            {
                if (!col.gameObject.GetComponent<MeshCollider>())
                {
                    col.isTrigger = false;
                    presentColliders.Add(col);
                }
            }
            presentDayObjects[i].SetActive(true);
            
            foreach (MeshRenderer rend in presentDayObjects[i].GetComponentsInChildren<MeshRenderer>())
            {
                presentMeshRenderers.Add(rend);

                if (rend.gameObject.GetComponent<FadeToGrey>() && rend.gameObject.GetComponent<FadeToGrey>().FTGNormalMaterial)
                {
                    rend.material = rend.gameObject.GetComponent<FadeToGrey>().FTGNormalMaterial;
                }

                rend.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;

                //Not using a transparent shader so we lose the shadows in the 70s. This is intentional, its to save feature cost and
                //because render ordering matters way less with this setup combined with Lit rendering being perfectly fine unlike in
                //transition with the other materials
                rend.material.shader = fadeToGreyLit;

                rend.material.SetFloat("_Cutoff", 0.0f);
                fadeOutMats.Add(rend.material);
            }           
        }

        //All disabled day objects
        for (int i = 0; i < presentDayObjDisable.Count; i++)
        {
            foreach (MeshRenderer rend in presentDayObjDisable[i].GetComponentsInChildren<MeshRenderer>())
            {
                presentDisableMeshRenderers.Add(rend);
            }
        }

        //We do after the for loops as this involves turning off objects. Some of these objects turned off
        //share materials with other objects, so we want those gathered before we start disabling objects.
        for (int i = 0; i < presentDayObjDisable.Count; i++)
        {
            presentDayObjDisable[i].SetActive(true);
        }
        
        for (int i = 0; i < seventiesObjDisable.Count; i++)
        {
            seventiesObjDisable[i].SetActive(false);
        }

        CheckForFadeOnStart();
    }

    public void CheckForFadeOnStart()
    {
        if (saveFTG && PlayerPrefs.HasKey(FTGobject.ToString()))
        {
            fadeMaterials = GameObject.FindGameObjectsWithTag(tagName);

            foreach (GameObject obj in fadeMaterials)
            {
                if (obj.GetComponent<FadeToGrey>())
                {
                    obj.GetComponent<FadeToGrey>().StartFade(obj.GetComponent<FadeToGrey>().rate);
                }
            }
        }
    }

    // Update is called once per frame
    public void Update()
    {
        if (radioCanvas.gameObject.activeSelf)
        {
            AudioManager.instance.SetParameterValue(AudioManager.instance.Radio, "RadioFreq", dial.FMFrequency);

            float end = frequencyToFind + 0.2f;

            if (dial.FMFrequency > frequencyToFind && dial.FMFrequency < end && frequencyDone == false)
            {
                frequencyDone = true;
                StartCoroutine(FrequencyFound(false));
            }
        }

        //Previously had an issue with player locking to 0 & objects colliding with the player breaking
        //the lerp. This fixes any sort of minor lag behind.
        if (movePlayer)
        {
            fpc.gameObject.transform.position = Vector3.MoveTowards(fpc.gameObject.transform.position,
                moveTo, Time.deltaTime * 2);
            if (Vector3.Distance(fpc.gameObject.transform.position, moveTo) < 0.1f)
            {
                movePlayer = false;
            }
        }

        if (movePlayerStarted)
        {
            StartCoroutine(lerpLookAtY());
        }
    }

    public override void Interact()
    {
        pauseMenu.inAnotherUI = true;
        pauseMenu.paused = true;
        pauseMenu.focusPaused = true;
        pauseMenu.canPause = false;
        radioCanvas.gameObject.SetActive(true);
        audioSubtitle.radioPlaying = true;
        AudioManager.instance.GetSnapshotInstance(AudioManager.Snapshots.TurnKitchenClockDown).start();
    }

    public IEnumerator FrequencyFound(bool loadFromSave)
    {
        if (!interactedOnce)
        {
            //If loaded from save the player is placed in the radioCanvas (radio location) at the time they entered into saving it
            //and would normally have to click the radio to get to the interact sequence. Having this if here allows this to occur
            //without having to worry about infinite sequence loops or any of that. (if loadFromSave is true we want to skip doing the rest)
            if (loadFromSave == false)
            {
                dial.frequencyFound = true;
                for (float i = 0; i < 1; i += Time.deltaTime)
                {
                    yield return new WaitForEndOfFrame();
                }
            }

            EndInteract();

            SaveManager.Save_70sFlashback(fpc.transform.position, 2);

            interactedOnce = true;
            canInteractWith = false;
           
            GlobalReferences.inFlashback = true;

            if (audioTarget.audioTarget && audioTarget.audioTarget.GetComponent<OcclusionEmitter>())
            {
                audioTarget.audioTarget.GetComponent<OcclusionEmitter>().StopOccluding();
            }
            
            //Lets the radio no longer sit on top of the player and will now behave as any other 3D sound emitter
            //when they pass through the parent worldspace audio volume
            AudioManager.instance.SetParameterValue(AudioManager.instance.Radio, "RadioFilter", 0f);
            AudioManager.instance.SetParameterValue(AudioManager.instance.Radio, "Radio2d", 0f);

            //Start party ambient audio event
            AudioManager.instance.PartyAmbience = AudioManager.instance.CreateEventInstance(AudioManager.Events.PartyAmbience);
            AudioManager.instance.Attach(AudioManager.instance.PartyAmbience, AudioManager.instance.PartyAmbienceTransform);
            AudioManager.instance.PlayEvent(AudioManager.instance.PartyAmbience);

            StartCoroutine(SetRadioPosToRecordPlayer());

            //We normally don't want subtitles on when the player enters the 70s scene, this script overrides that functionality
            audioSubtitle.showAudioSub(0, audioSubIndex70s, audioSubWaitForSeconds70s, true, "seventiesFlashback");
        }
    }

    IEnumerator SetRadioPosToRecordPlayer()
    {
        yield return new WaitForSeconds(10);
        AudioManager.instance.SetRadioObject(1);
        AudioManager.instance.SetParameterValue(AudioManager.instance.Radio, "RadioToVinyl", 1f);
    }

    public void EndInteract() //On idle dismissal from radio
    {
        AudioManager.instance.GetSnapshotInstance(AudioManager.Snapshots.TurnKitchenClockDown).stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        AudioManager.instance.GetSnapshotInstance(AudioManager.Snapshots.TurnKitchenClockDown).release();

        //Reset NEW rotated cam
        fpc.GetComponentInChildren<Camera>().gameObject.transform.localRotation = new Quaternion(-0.25f, 0.0f, 0.0f, -1.0f);
        fpc.m_MouseLook.Init(fpc.transform, fpc.GetComponentInChildren<Camera>().transform);

        pauseMenu.paused = false;
        pauseMenu.inAnotherUI = false;
        radioCanvas.gameObject.SetActive(false);

        //Causes colour spread and the scene to transition to 70s Flashback
        PullPlayerToDiningRoom();

        fadeMaterials = GameObject.FindGameObjectsWithTag(tagName);

        foreach (GameObject obj in fadeMaterials)
        {
            if (obj.GetComponent<FadeToGrey>())
            {
                obj.GetComponent<FadeToGrey>().audioFade = false;
                obj.GetComponent<FadeToGrey>().StartFade(obj.GetComponent<FadeToGrey>().rate);
            }
        }

        if (saveFTG)
        {
            SaveManager.Save_FTGObject(FTGobject);
        }
    }

    public void EndInteractLoadGame()
    {
        if (!AudioManager.instance.Radio.hasHandle())
        {
            AudioManager.instance.Radio = AudioManager.instance.CreateEventInstance(AudioManager.Events.Radio);
        }
        
        AudioManager.instance.SetRadioObject(0);
        AudioManager.instance.PlayEvent(AudioManager.instance.Radio);
        AudioManager.instance.SetParameterValue(AudioManager.instance.Radio, "RadioFreq", 106f);
        StartCoroutine(FrequencyFound(true));

        GlobalReferences.inFlashback = true;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        Vector3 tempPos = lookAtPos.transform.position;
        tempPos.y = fpc.transform.position.y;
        fpc.transform.position = tempPos;
    }

    public void PullPlayerToDiningRoom()
    {
        fpc.canInteract = false;
        fpc.canMove = false;
        moveTo = new Vector3(moveToPos.transform.position.x, fpc.transform.position.y, moveToPos.transform.position.z);

        pauseMenu.canPause = false;
        pauseMenu.paused = true;
        pauseMenu.focusPaused = true;

        movePlayerStarted = true;
        movePlayer = true;        
    }

    IEnumerator lerpLookAtY()
    {
        movePlayerStarted = false;
        GameObject fpcCamera = fpc.GetComponentInChildren<Camera>().gameObject;
        Quaternion lerpRotation = fpcCamera.transform.rotation;
        Quaternion startLerpRotation = fpcCamera.transform.rotation;

        fpc.canRotate = false;

        float i = 0.0f;
        while (i < 1f)
        {
            i += Time.deltaTime * 0.4f;
            lerpRotation = Quaternion.Lerp(startLerpRotation, lookAtPos.transform.rotation, i);

            //lerpRotation.eulerAngles returns the euler angles stored in the quaternion as a vector3
            fpc.m_MouseLook.ManualRotationUpdate(fpc.transform, fpc.GetComponentInChildren<Camera>().transform, lerpRotation.eulerAngles.x, lerpRotation.eulerAngles.y);
            yield return new WaitForEndOfFrame();
        }
        
        flash(fadeRate);
        loungeLight.SetActive(true);

        //We sift the time of the scene to 70s
        lc.StartCoroutine(lc.lerpLighting(TimeDate.currentHour, TimeDate.currentMinute, 
            TimeDate.seventiesHour, TimeDate.seventiesMinute, 1f, 
            TimeDate.seventiesDay, TimeDate.seventiesMonth, TimeDate.seventiesYear, true));
        fpc.m_MouseLook.Init(fpc.transform, fpc.GetComponentInChildren<Camera>().transform);
    }

    public void FlashbackEnd()
    {
        //Force quit any pictures open
        displayMemories.forceQuit = true;
        GlobalReferences.inFlashback = false;

        //End Save.
        SaveManager.Save_70sFlashback(fpc.transform.position, 3);

        //Stop party ambience and radios FMOD events
        AudioManager.instance.StopEventInstance(AudioManager.instance.PartyAmbience, FMOD.Studio.STOP_MODE.ALLOWFADEOUT, true);
        AudioManager.instance.StopEventInstance(AudioManager.instance.Radio, FMOD.Studio.STOP_MODE.ALLOWFADEOUT, true);
        
        dylan70sAudioTrigger.SetActive(false);
        lightswitch.TurnOffLights();
        rainScene.startRainScene(RainSceneSnippet.THREE);

        if (!PlayerPrefs.HasKey("dinnerInterlude"))
        {
            sceneTransitions.EnableDinnerInterlude();
        }
    }

    public void FlashbackEndNoJumpCut()
    {
        GlobalReferences.inFlashback = false;
        lc.convertAndSetTime(TimeDate.postSeventiesHour, TimeDate.postSeventiesMinute, TimeDate.dayFour_15, TimeDate.startMonth, TimeDate.startYear);
        lc.ChangeLighting();
        lightswitch.TurnOffLights();

        if (!PlayerPrefs.HasKey("dinnerInterlude"))
        {
            sceneTransitions.EnableDinnerInterlude();
        }
    }

    public void flash(float rate)
    {
        //First we turn off objects that should not be shown
        for (int i = 0; i < seventiesMeshRenderers.Count; i++)
        {
            seventiesMeshRenderers[i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }

        for (int i = 0; i < presentMeshRenderers.Count; i++)
        {
            presentMeshRenderers[i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        for (int i = 0; i < presentDayObjDisable.Count; i++)
        {
            presentDayObjDisable[i].gameObject.SetActive(false);
        }

        foreach (GameObject obj in seventiesObjDisable)
        {
            obj.gameObject.SetActive(true);
            FadeToGrey[] fadeToGreys = obj.GetComponentsInChildren<FadeToGrey>();

            foreach (FadeToGrey child in fadeToGreys)
            {
                child.GetComponent<FadeToGrey>().StartFade(fadeRate);
            }

            if (lightswitch.lightOn)
            {
                for (int i = 0; i < seventiesDisableMeshRenderers.Count; i++)
                {
                    seventiesDisableMeshRenderers[i].material.SetColor("_Color", new Color(lightswitch.lightnessOn, lightswitch.lightnessOn, lightswitch.lightnessOn));
                }
            }
            else
            {
                for (int i = 0; i < seventiesDisableMeshRenderers.Count; i++)
                {
                    seventiesDisableMeshRenderers[i].material.SetColor("_Color", new Color(lightswitch.lightnessOff, lightswitch.lightnessOff, lightswitch.lightnessOff));
                }
            }
        }

        foreach (GameObject obj in seventiesObjects)
        {
            FadeToGrey[] fadeToGreys = obj.GetComponentsInChildren<FadeToGrey>();

            foreach (FadeToGrey child in fadeToGreys)
            {
                child.GetComponent<FadeToGrey>().StartFade(fadeRate);
            }
        }

        //Colour/Grey-scale dissolves between objects
        StartCoroutine(Fade(false, rate, presentDayObjects));
        StartCoroutine(Fade(true, rate, seventiesObjects));

        //Colour Spread
        StartCoroutine(ColourSpreadFlashback(rate, seventiesMeshRenderers));

        //Colliders
        for (int i = 0; i < presentColliders.Count; i++)
        {
            presentColliders[i].isTrigger = true;
        }

        for (int i = 0; i < seventiesColliders.Count; i++)
        {
            seventiesColliders[i].isTrigger = false;
        }
    }

    public void FlashbackReturnToPresent()
    {
        lc.convertAndSetTime(TimeDate.postSeventiesHour, TimeDate.postSeventiesMinute, TimeDate.dayFour_15, TimeDate.startMonth, TimeDate.startYear);
        lc.ChangeLighting();
        loungeLight.SetActive(false);

        fpc.transform.position = wakeUpPosition;
        fpc.m_MouseLook.ManualRotationUpdate(fpc.transform, fpc.GetComponentInChildren<Camera>().transform, 0, -40.0f);
        fpc.m_MouseLook.Init(fpc.transform, fpc.GetComponentInChildren<Camera>().transform);

        foreach (GameObject obj in seventiesObjDisable)
        {
            obj.SetActive(false);
        }

        foreach (GameObject obj in seventiesObjects)
        {
            obj.SetActive(false);
        }

        foreach (GameObject obj in presentDayObjDisable)
        {
            obj.SetActive(true);
        }
        foreach (GameObject obj in presentDayObjects)
        {
            obj.SetActive(true);
        }

        foreach (GameObject obj in seventiesObjects)
        {
            //I don't want it to effect children with a mesh collider, as its interfering with the players interaction ray.
            foreach (Collider col in obj.GetComponentsInChildren<Collider>())
            {
                if (!col.gameObject.GetComponent<MeshCollider>())
                {
                    col.isTrigger = true;
                }
            }
        }

        foreach (GameObject obj in presentDayObjects)
        {
            //I don't want it to effect children with a mesh collider, as its interfering with the players interaction ray.
            foreach (Collider col in obj.GetComponentsInChildren<Collider>())
            {
                if (!col.gameObject.GetComponent<MeshCollider>())
                {
                    col.isTrigger = false;
                }
            }
        }

        //Reset materials
        foreach (GameObject obj in presentDayObjects)
        {
            foreach (Renderer mesh in obj.GetComponentsInChildren<Renderer>())
            {
                mesh.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;

                if (mesh.gameObject.GetComponent<FadeToGrey>() && mesh.gameObject.GetComponent<FadeToGrey>().FTGNormalMaterial)
                {
                    mesh.material = mesh.gameObject.GetComponent<FadeToGrey>().FTGNormalMaterial;
                    mesh.material.mainTexture = mesh.gameObject.GetComponent<FadeToGrey>().greyTexture;
                }
            }
        }

        //Start present day music
        AudioManager.instance.MenuMusic.setParameterValue( "MenuSection", 2f);
        SaveManager.Save_MenuMusic(2);
    }

    IEnumerator Fade(bool fadeIn, float r, List<GameObject> fadeObjects)
    {
        float i = 0.0f;
        float fadeAmount = 0.0f;

        i = 0.0f;

        //Blend multiplicative texture (greyscale) for animating the background colours
        if (fadeObjects == presentDayObjects)
        {
            for (int j = 0; j < presentMeshRenderers.Count; j++)
            {
                if (presentMeshRenderers[j].gameObject.GetComponent<FadeToGrey>() && presentMeshRenderers[j].gameObject.GetComponent<FadeToGrey>().FTGTransparentMaterial)
                {
                    presentMeshRenderers[j].material = presentMeshRenderers[j].gameObject.GetComponent<FadeToGrey>().FTGTransparentMaterial;
                }
            }
        }
        else
        {
            for (int j = 0; j < seventiesMeshRenderers.Count; j++)
            {
                if (seventiesMeshRenderers[j].gameObject.GetComponent<FadeToGrey>() && seventiesMeshRenderers[j].gameObject.GetComponent<FadeToGrey>().FTGTransparentMaterial)
                {
                    seventiesMeshRenderers[j].material = seventiesMeshRenderers[j].gameObject.GetComponent<FadeToGrey>().FTGTransparentMaterial;
                    seventiesMeshRenderers[j].material.mainTexture = seventiesMeshRenderers[j].gameObject.GetComponent<FadeToGrey>().colourTexture;
                }
            }
        }

        while (i < 1.0f)
        {
            i += r * Time.deltaTime;

            if (fadeIn)
            {
                fadeAmount = animCurve.Evaluate(i);
            }
            else
            {
                fadeAmount = 1 - animCurve.Evaluate(i);
            }

            if (fadeAmount < 0.0f)
            {
                fadeAmount = 0.0f;
            }

            //We decide whether we want to adjust the dissolve for the present day materials or the 70s materials, depending on fadeIn's bool
            if (fadeObjects == presentDayObjects)
            {
                for (int j = 0; j < presentMeshRenderers.Count; j++)
                {
                    presentMeshRenderers[j].material.SetFloat("_DissolveAmount", fadeAmount);
                }
            }
            else
            {
                for (int j = 0; j < seventiesMeshRenderers.Count; j++)
                {
                    seventiesMeshRenderers[j].material.SetFloat("_DissolveAmount", fadeAmount);
                }
            }
            yield return new WaitForEndOfFrame();
        }

        //Blend normal texture (colour) for colour spreading effect
        if (fadeObjects == presentDayObjects)
        {
            for (int j = 0; j < presentMeshRenderers.Count; j++)
            {
                if (presentMeshRenderers[j].gameObject.GetComponent<FadeToGrey>() && presentMeshRenderers[j].gameObject.GetComponent<FadeToGrey>().FTGTransparentMaterial)
                {
                    presentMeshRenderers[j].material = presentMeshRenderers[j].gameObject.GetComponent<FadeToGrey>().FTGTransparentMaterial;
                    presentMeshRenderers[j].material.mainTexture = presentMeshRenderers[j].gameObject.GetComponent<FadeToGrey>().colourTexture;
                }
            }
        }
        else
        {
            for (int j = 0; j < seventiesMeshRenderers.Count; j++)
            {
                if (seventiesMeshRenderers[j].gameObject.GetComponent<FadeToGrey>() && seventiesMeshRenderers[j].gameObject.GetComponent<FadeToGrey>().FTGNormalMaterial)
                {
                    seventiesMeshRenderers[j].material = seventiesMeshRenderers[j].gameObject.GetComponent<FadeToGrey>().FTGNormalMaterial;
                    seventiesMeshRenderers[j].material.mainTexture = seventiesMeshRenderers[j].gameObject.GetComponent<FadeToGrey>().greyTexture;
                }
            }
        }
        fpc.canInteract = true;
        fpc.canMove = true;
        fpc.canRotate = true;
        pauseMenu.canPause = true;
        pauseMenu.paused = false;
        pauseMenu.focusPaused = false;
    }

    IEnumerator ColourSpreadFlashback(float r, List<MeshRenderer> renderers)
    {
        float i = 0.0f;
        float fadeAmount = 0.0f;

        foreach (MeshRenderer item in renderers)
        {
            if (item.material.HasProperty("_Cutoff"))
            {
                i = item.material.GetFloat("_Cutoff");
                fadeAmount = 0.0f;

                while (i > 0.0f)
                {
                    i -= r * Time.deltaTime;

                    fadeAmount = animCurve.Evaluate(i);

                    if (fadeAmount < 0.0f)
                    {
                        fadeAmount = 0.0f;
                    }

                    item.material.SetFloat("_Cutoff", fadeAmount);
                    yield return new WaitForEndOfFrame();
                }
            }
        }

        foreach (MeshRenderer rend in renderers)
        {
            if (rend.gameObject.GetComponent<FadeToGrey>())
            {
                rend.material.SetTexture("_SecondTex", rend.gameObject.GetComponent<FadeToGrey>().seventiesTexture);
            }
        }

        i = 0;
        fadeAmount = 0;

        while (i < 1.0f)
        {
            i += r * Time.deltaTime;

            fadeAmount = animCurve.Evaluate(i);

            if (fadeAmount < 0.0f)
            {
                fadeAmount = 0.0f;
            }

            foreach (MeshRenderer rend in renderers)
            {
                if (rend.material.HasProperty("_Cutoff"))
                {
                    rend.material.SetFloat("_Cutoff", fadeAmount);
                }
            }
            yield return new WaitForEndOfFrame();
        }
    }
}
