/*
 * Saves and restores game progress, menu options and language through Unity PlayerPrefs, with one
 * key for each flag or setting. Save methods write small integer states for each story scene, and
 * most skip writing while GlobalReferences.demo is true. Many of them also store the player
 * position through SavePlayerTransform, which advances some in-progress scene states by one when
 * the player moves. Load reads the keys in a fixed order; for each set flag it finds the scene
 * object with FindObjectOfType and calls its restore method, then restores menu music and the
 * in-game clock. Load_MainMenuOptions applies settings, using defaults for absent keys.
 * NewGameRefresh deletes progress keys and ResetOptions deletes option keys, so the two groups are
 * cleared separately.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

//this script handles saving,loading and reseting progress

public static class SaveManager
{
    
    //saves the language
    public static void SaveLanguagePreference(int language)
    {
        // Stored as an int and also copied into GlobalReferences.language, so the new choice
        // applies at once without waiting for LoadLanguage.
        PlayerPrefs.SetInt("language", language);

        GlobalReferences.language = language;
    }


    //player positions
    public static void SavePlayerTransform(Vector3 player)
    {

        // In demo builds nothing is written here, including the scene-state advances below, so
        // every caller that saves position through this method saves nothing in demo.
        if (GlobalReferences.demo == false)
        {
            // The icon is looked up on each use; when the scene has none, the animation is skipped
            // but the rest of the save still runs.
            if (UnityEngine.Object.FindObjectOfType<AutosaveIcon>())
            {
                //start the autosave animation
                UnityEngine.Object.FindObjectOfType<AutosaveIcon>().StartCoroutine(UnityEngine.Object.FindObjectOfType<AutosaveIcon>().AnimateIcon());
            }

            //some sort of movement was done
            if (PlayerPrefs.HasKey("saveExists") == false) PlayerPrefs.SetInt("saveExists", 1);

            //player moved during the bathroom mirror sting so the loop is now over
            if (PlayerPrefs.GetInt("bathroomLoop") == 2) PlayerPrefs.SetInt("bathroomLoop", 3);

            //player moved during the starmap trigger so the starmap has to be stopped prematurely
            if (PlayerPrefs.GetInt("starmap") == 2) PlayerPrefs.SetInt("starmap", 3);

            //player moved during the telescope trigger so the telesope has to be stopped prematurely
            if (PlayerPrefs.GetInt("telescope") == 2) PlayerPrefs.SetInt("telescope", 3);

            //player moved during the seventies flashback trigger so this has to be skipped
            if (PlayerPrefs.GetInt("70sFlashback") == 3) PlayerPrefs.SetInt("70sFlashback", 4);

            // Only the position is stored, not rotation; LoadPlayerTransform restores it only when
            // all three keys exist.
            PlayerPrefs.SetFloat("playerPosX", player.x);
            PlayerPrefs.SetFloat("playerPosY", player.y);
            PlayerPrefs.SetFloat("playerPosZ", player.z);
        }
    }


    //time and date
    public static void Save_TimeAndDate(int hour, int minute, int day, int month, int year)
    {
        // No demo check here, so the clock is saved in demo builds too; Load uses the presence of
        // timeDay to decide whether a clock was ever saved, and LoadTimeAndDate reads these five
        // keys back.
        PlayerPrefs.SetInt("timeHour", hour);
        PlayerPrefs.SetInt("timeMinute", minute);
        PlayerPrefs.SetInt("timeDay", day);
        PlayerPrefs.SetInt("timeMonth", month);
        PlayerPrefs.SetInt("timeYear", year);

    }



    //coloured objects that have been turned back to black and white to 
    //remind the player that they control the flow of time
    public static void Save_FTGObject(FTGObjects objectToSave)
    {
        // The enum member name is the key, so each FTGObjects value has its own flag;
        // ResetColourFades deletes the same names through Enum.GetNames.
        if (GlobalReferences.demo == false) PlayerPrefs.SetInt(objectToSave.ToString(), 1);
    }


    //glasses
    public static void Save_GotGlasses(Vector3 player)
    {
        if (GlobalReferences.demo == false)
        {
            // Position is saved before the flag, so any scene-state advance inside
            // SavePlayerTransform happens first.
            SavePlayerTransform(player);
            PlayerPrefs.SetInt("gotGlasses", 1);
        }
    }


    //rain scene
    public static void Save_RainSceneDone(Vector3 player, int rainScene)
    {
        if (GlobalReferences.demo == false)
        {
            SavePlayerTransform(player);

            // Values 1 to 3 set the three rain keys and 4 sets breakfastDone; any other value
            // saves only the position. Load checks each key on its own and passes the matching
            // number to CompleteRainScene, for example breakfastDone leads to
            // CompleteRainScene(4).
            if (rainScene == 1) PlayerPrefs.SetInt("rainOneDone", 1);
            if (rainScene == 2) PlayerPrefs.SetInt("rainTwoDone", 1);
            if (rainScene == 3) PlayerPrefs.SetInt("rainThreeDone", 1);
            if (rainScene == 4) PlayerPrefs.SetInt("breakfastDone", 1);
        }
    }



    //studying - mysterious dylan noises
    public static void Save_DylanThemeMasterBedroom(Vector3 player, int state)
    {
        if (GlobalReferences.demo == false)
        {
            // State 1 saves position and flag; state 2 only rewrites the flag and keeps the last
            // stored position. Load starts the theme coroutine only when the stored value is 1.
            if (state == 1)
            {
                SavePlayerTransform(player);
                PlayerPrefs.SetInt("dylanThemeMBed", 1);
            }

            if (state == 2)
            {
                PlayerPrefs.SetInt("dylanThemeMBed", 2);
            }
        }

    }


    //studying - bathroom confusion
    public static void Save_BathroomLoop(Vector3 player, int state)
    {
        if (GlobalReferences.demo == false)
        {
            // The position is saved before the key is written. If the stored value is already 2,
            // SavePlayerTransform first raises it to 3 and the next line sets it back to 2. A
            // later plain position save raises 2 to 3, and Load then calls EndBathroomConfusion
            // because 3 is above 1.
            SavePlayerTransform(player);

            if (state == 1) PlayerPrefs.SetInt("bathroomLoop", 1);
            if (state == 2) PlayerPrefs.SetInt("bathroomLoop", 2);
        }

    }


    //studying - getting voicemail
    public static void Save_GotVoicemail(int state)
    {
        if (GlobalReferences.demo == false)
        {
            // No position is saved here. In Load, value 1 starts the voicemail only once
            // bathroomLoop is above 2, and value 2 marks the replay phone as interactable and
            // already triggered.
            if (state == 1) PlayerPrefs.SetInt("gotVoicemail", 1);
            if (state == 2) PlayerPrefs.SetInt("gotVoicemail", 2);
        }


    }


    //starmap
    public static void Save_StarmapScene(Vector3 player, int state)
    {
        if (GlobalReferences.demo == false)
        {
            // Both states save position first, then the key. A stored 2 becomes 3 on any later
            // position save, which Load maps to EndStarMapScene(false) instead of
            // EndStarMapScene(true).
            if (state == 1)
            {
                SavePlayerTransform(player);
                PlayerPrefs.SetInt("starmap", 1);
            }

            if (state == 2)
            {
                SavePlayerTransform(player);
                PlayerPrefs.SetInt("starmap", 2);
            }

        }

    }

    //telescope
    public static void Save_TelescopeScene(Vector3 player, int state)
    {

        if (GlobalReferences.demo == false)
        {

            // Follows the starmap pattern: Load restarts on 1 with startStarGazing2Scene, ends
            // with EndSceneTelescope(true) on 2, and with false on 3 once a later position save
            // has raised 2 to 3.
            if (state == 1)
            {
                SavePlayerTransform(player);
                PlayerPrefs.SetInt("telescope", 1);
            }

            if (state == 2)
            {
                SavePlayerTransform(player);
                PlayerPrefs.SetInt("telescope", 2);
            }
        }

    }

    //seventies flashback
    public static void Save_70sFlashback(Vector3 player, int state)
    {
        if (GlobalReferences.demo == false)
        {
            // States 1 to 3 are written after the position. A later position save while the key
            // holds 3 moves it to 4, which Load restores with FlashbackEndNoJumpCut rather than
            // FlashbackEnd.
            SavePlayerTransform(player);

            if (state == 1) PlayerPrefs.SetInt("70sFlashback", 1);
            if (state == 2) PlayerPrefs.SetInt("70sFlashback", 2);
            if (state == 3) PlayerPrefs.SetInt("70sFlashback", 3);

        }


    }

    //dinner interlude
    public static void Save_DinnerInterlude(Vector3 player, int state)
    {

        if (GlobalReferences.demo == false)
        {

            // Load replays the dinner interlude and the plate's post state only when this key is
            // 1.
            SavePlayerTransform(player);
            PlayerPrefs.SetInt("dinnerInterlude", 1);
        }

    }


    //teacup scene
    public static void Save_TeacupScene(int state)
    {

        if (GlobalReferences.demo == false)
        {

            // No position is saved for the teacup. Load acts only on value 1, which starts
            // startStarGazing3.
            if (state == 1) PlayerPrefs.SetInt("teacup", 1);
            if (state == 2) PlayerPrefs.SetInt("teacup", 2);
        }
    }


    //climax hallway
    public static void Save_ClimaxHallway(Vector3 player, int state)
    {

        if (GlobalReferences.demo == false)
        {
            // In Load, 1 restarts the hallway scene, and 2 restarts it and moves the radio to
            // HallwaySection.PartFive.
            if (state == 1)
            {
                SavePlayerTransform(player);
                PlayerPrefs.SetInt("climaxHallway", 1);
            }

            if (state == 2)
            {
                SavePlayerTransform(player);
                PlayerPrefs.SetInt("climaxHallway", 2);
            }

            
        }


    }

    //secret garden 'out back'
    public static void Save_Garden(Vector3 player)
    {

        if (GlobalReferences.demo == false)
        {
            // When this flag is set, Load switches to the Garden scene with
            // SceneManager.LoadScene, after the restore calls for the current scene have already
            // run.
            SavePlayerTransform(player);
            PlayerPrefs.SetInt("garden", 1);
        }

        
    }


    //menu music states
    public static void Save_MenuMusic(int section)
    {
        // Only sections 1 and 2 are stored, and there is no demo check. Load passes the stored
        // section to the menu music parameter, or 0 when no key exists.
        if (section == 1)  
            PlayerPrefs.SetInt("MenuSection", 1);

        if (section == 2) 
            PlayerPrefs.SetInt("MenuSection", 2);
    }




    //memory triggers
    public static void Save_MemoryTriggers(string objectName)
    {
        // The caller's name is used directly as the key. Load checks only a few fixed names (three
        // in LoadMemoryTriggers, plus the tap-running pair), and NewGameRefresh deletes a fixed
        // list of them.
        if (GlobalReferences.demo == false) PlayerPrefs.SetInt(objectName, 1);
    }


    //menu options
    public static void Save_Menu_FullScreen(int value)
    {
        // Every option setter also writes optionsSet = 1, and ResetOptions removes that key along
        // with the option values.
        PlayerPrefs.SetInt("optionsSet", 1);
        PlayerPrefs.SetInt("fullScreen", value);
    }


    /// <summary>
    /// Load passes this index to QualitySettings.SetQualityLevel, or uses level 3 when nothing was
    /// saved.
    /// </summary>
    public static void Save_Menu_GraphicsQuality(int value)
    {
        PlayerPrefs.SetInt("optionsSet", 1);
        PlayerPrefs.SetInt("graphicsQuality", value);
    }


    /// <summary>
    /// On load, 0 calls UpdateTextContrast(false) and 1 calls it with true; any other stored value
    /// makes no call. A missing key also gives false.
    /// </summary>
    public static void Save_Menu_TextContrast(int value)
    {
        PlayerPrefs.SetInt("optionsSet", 1);
        PlayerPrefs.SetInt("textContrast", value);
    }


    /// <summary>
    /// Load does not read this value itself; when the key exists it only calls UpdateTextSize.
    /// </summary>
    public static void Save_Menu_TextSize(float value)
    {
        PlayerPrefs.SetInt("optionsSet", 1);
        PlayerPrefs.SetFloat("textSize", value);
    }


    /// <summary>
    /// Load passes this to AudioManager.SetVCA; the default is 1 when the key is missing.
    /// </summary>
    public static void Save_Menu_AudioVolume(float value)
    {
        PlayerPrefs.SetInt("optionsSet", 1);
        PlayerPrefs.SetFloat("audioVolume", value);
    }


    /// <summary>
    /// On load only 1 turns subtitles on; any other value, or a missing key, turns every subtitle
    /// entry off.
    /// </summary>
    public static void Save_Menu_AudioSubs(int value)
    {
        PlayerPrefs.SetInt("optionsSet", 1);
        PlayerPrefs.SetInt("audioSubtitles", value);
    }


    /// <summary>
    /// Load passes this to AdjustSensitivity, or uses 2 when the key is missing.
    /// </summary>
    public static void Save_Menu_Sensitivity(float value)
    {
        PlayerPrefs.SetInt("optionsSet", 1);
        PlayerPrefs.SetFloat("sensitivity", value);
    }
    
    public static void Save_Menu_InvertX(bool on)
    {
        PlayerPrefs.SetInt("optionsSet", 1);

        // Stored as a multiplier, -1 when inverted and 1 otherwise. Load copies it straight into
        // xRotInvert and uses 1 when the key is missing.
        if(on == true)PlayerPrefs.SetInt("invertX", -1);
        if (on == false) PlayerPrefs.SetInt("invertX", 1);
    }

    public static void Save_Menu_InvertY(bool on)
    {
        PlayerPrefs.SetInt("optionsSet", 1);

        // Same multiplier scheme as the X axis, copied into yRotInvert on load.
        if (on == true) PlayerPrefs.SetInt("invertY", -1);
        if (on == false) PlayerPrefs.SetInt("invertY", 1);
    }

    public static void Save_Commentary(bool on)
    {
        // The runtime flag and the stored key are set together, so after this call they agree.
        if (on == true)
        {
            GlobalReferences.developerCommentaryEnabled = true;
            PlayerPrefs.SetInt("commentary", 1);
        }
        else
        {
            GlobalReferences.developerCommentaryEnabled = false;
            PlayerPrefs.SetInt("commentary", 0);
        }
    }

    public static bool Load_Commentary()
    {
        bool on = false;

        // GetInt returns 0 for a missing key, so commentary counts as off unless 1 was saved.
        if (PlayerPrefs.GetInt("commentary") == 1) on = true;

        return on;
    }

    //menu photos
    public static void Save_MenuPhotos(int photo)
    {
        // The key is "menuPhoto0" followed by the number, so photo 3 becomes menuPhoto03.
        // Load_MenuPhotos and NewGameRefresh handle only 0 to 4.
        PlayerPrefs.SetInt("menuPhoto0" + photo, 1);
    }

    public static void Load_MenuPhotos()
    {
       // Only the presence of each key matters, not its value. The MenuPhotos lookup result is
       // used without a check, so one must exist whenever a key is found.
       for(int i = 0; i < 5; i++)
        {
            if (PlayerPrefs.HasKey("menuPhoto0" + i))
            {
                UnityEngine.Object.FindObjectOfType<MenuPhotos>().ShowPhoto(i);
            }
        }
    }
    public static void LoadLanguage()
    {

        // Without a saved key, language 1 is used, and that default is not written back to
        // PlayerPrefs.
        if (PlayerPrefs.HasKey("language"))
        {
            GlobalReferences.language = PlayerPrefs.GetInt("language");
        }
        else
        {
            GlobalReferences.language = 1;
        }


    }
    




    //load player prefs
    public static void Load(Transform player)
    {

        // Steps run in a fixed order: language, position, memory triggers and photos, then each
        // story flag, then menu music and the clock. Some checks depend on keys also used earlier,
        // such as the voicemail branch needing bathroomLoop above 2.
        LoadLanguage();

        //set position
        LoadPlayerTransform(player);

        //Memory Triggers
        LoadMemoryTriggers();

        Load_MenuPhotos();

        // GetInt returns 0 for missing keys, so an unset flag never equals 1 and its restore is
        // skipped.
        if (PlayerPrefs.GetInt("gotGlasses") == 1 && UnityEngine.Object.FindObjectOfType<Glasses>())
            UnityEngine.Object.FindObjectOfType<Glasses>().StartCoroutine(UnityEngine.Object.FindObjectOfType<Glasses>().glassesOn());


        if (PlayerPrefs.GetInt("rainOneDone") == 1 && UnityEngine.Object.FindObjectOfType<RainScene>())
            UnityEngine.Object.FindObjectOfType<RainScene>().CompleteRainScene(1);

        if (PlayerPrefs.GetInt("breakfastDone") == 1 && UnityEngine.Object.FindObjectOfType<RainScene>())
            UnityEngine.Object.FindObjectOfType<RainScene>().CompleteRainScene(4);


        if (PlayerPrefs.GetInt("dylanThemeMBed") == 1 && UnityEngine.Object.FindObjectOfType<StudyDylanThemeTrigger>())
            UnityEngine.Object.FindObjectOfType<StudyDylanThemeTrigger>().StartCoroutine(UnityEngine.Object.FindObjectOfType<StudyDylanThemeTrigger>().DylanThemeSaveManager());

        // A value of 1 sets the bathroom confusion up again; 2 or 3 ends it straight away.
        if (PlayerPrefs.GetInt("bathroomLoop") == 1)
        {
            if (UnityEngine.Object.FindObjectOfType<BathroomConfusion>()) UnityEngine.Object.FindObjectOfType<BathroomConfusion>().BathroomConfusionSetupInitial();
        }
        else if (PlayerPrefs.GetInt("bathroomLoop") > 1)
        {
            if(UnityEngine.Object.FindObjectOfType<BathroomConfusion>())
                UnityEngine.Object.FindObjectOfType<BathroomConfusion>().EndBathroomConfusion();
        }

        // Example: gotVoicemail 1 with bathroomLoop 3 starts the voicemail coroutine, while
        // bathroomLoop 2 does nothing. gotVoicemail 2 goes to the else branch and enables replay
        // instead.
        if (PlayerPrefs.GetInt("gotVoicemail") == 1 && PlayerPrefs.GetInt("bathroomLoop") > 2)
        {
            if (UnityEngine.Object.FindObjectOfType<AlarmClock>()) UnityEngine.Object.FindObjectOfType<AlarmClock>().StartCoroutine(UnityEngine.Object.FindObjectOfType<AlarmClock>().StartVoicemail());
        }
        else if (PlayerPrefs.GetInt("gotVoicemail") == 2)
        {
            if (UnityEngine.Object.FindObjectOfType<PhoneReplayVoicemail>())
            {
                UnityEngine.Object.FindObjectOfType<PhoneReplayVoicemail>().canInteractWith = true;
                UnityEngine.Object.FindObjectOfType<PhoneReplayVoicemail>().hasTriggeredVoicemail = true;
            }
        }

        // A value of 1 restarts the starmap scene; 2 ends it with true, and 3 (after the player
        // moved mid-scene) ends it with false.
        if (PlayerPrefs.GetInt("starmap") == 1)
        {
            if (UnityEngine.Object.FindObjectOfType<SceneTransitions>()) UnityEngine.Object.FindObjectOfType<SceneTransitions>().startStarGazing1Scene();
        }
        else if (PlayerPrefs.GetInt("starmap") == 2)
        {
            if (UnityEngine.Object.FindObjectOfType<EndStarGazingScene>()) 
                UnityEngine.Object.FindObjectOfType<EndStarGazingScene>().EndStarMapScene(true);
        }
        else if (PlayerPrefs.GetInt("starmap") == 3)
        {
            if (UnityEngine.Object.FindObjectOfType<EndStarGazingScene>()) 
                UnityEngine.Object.FindObjectOfType<EndStarGazingScene>().EndStarMapScene(false);
        }

        // The tap-running trigger is re-enabled only while rain scene two has no saved completion.
        if (PlayerPrefs.GetInt("TapRunningTrigger") == 1 && PlayerPrefs.HasKey("rainTwoDone") == false)
        {
            UnityEngine.Object.FindObjectOfType<StartupSettings>().tapRunningTrigger.SetActive(true);
        }

        // Either the rainTwoDone flag or the tap-off trigger counts as rain scene 2 being
        // complete.
        if (PlayerPrefs.GetInt("rainTwoDone") == 1 || PlayerPrefs.GetInt("TapRunningOffTrigger") == 1)
        {
            UnityEngine.Object.FindObjectOfType<RainScene>().CompleteRainScene(2);
        }

        if (PlayerPrefs.GetInt("telescope") == 1)
        {
            if (UnityEngine.Object.FindObjectOfType<SceneTransitions>()) UnityEngine.Object.FindObjectOfType<SceneTransitions>().startStarGazing2Scene();
        }
        else if (PlayerPrefs.GetInt("telescope") == 2)
        {
            if (UnityEngine.Object.FindObjectOfType<EndStarGazingScene>()) 
                UnityEngine.Object.FindObjectOfType<EndStarGazingScene>().EndSceneTelescope(true);
        }
        else if (PlayerPrefs.GetInt("telescope") == 3)
        {
            if (UnityEngine.Object.FindObjectOfType<EndStarGazingScene>())
                UnityEngine.Object.FindObjectOfType<EndStarGazingScene>().EndSceneTelescope(false);
        }

        // A value of 1 restores the pre-flashback state; 2 also ends the interaction. Values 3 and
        // 4 restore the post state, with FlashbackEnd or FlashbackEndNoJumpCut respectively.
        if (PlayerPrefs.GetInt("70sFlashback") == 1)
        {
           if (UnityEngine.Object.FindObjectOfType<SceneTransitions>()) UnityEngine.Object.FindObjectOfType<SceneTransitions>().SeventiesFlashbackPre();
        }

        else if(PlayerPrefs.GetInt("70sFlashback") == 2)
        {
            if (UnityEngine.Object.FindObjectOfType<SceneTransitions>()) 
                UnityEngine.Object.FindObjectOfType<SceneTransitions>().SeventiesFlashbackPre();

            if (UnityEngine.Object.FindObjectOfType<FlashbackController>()) UnityEngine.Object.FindObjectOfType<FlashbackController>().EndInteractLoadGame();
        }

        else if (PlayerPrefs.GetInt("70sFlashback") == 3)
        {
            if (UnityEngine.Object.FindObjectOfType<SceneTransitions>())
                UnityEngine.Object.FindObjectOfType<SceneTransitions>().SeventiesFlashbackPost();

            if (UnityEngine.Object.FindObjectOfType<FlashbackController>()) UnityEngine.Object.FindObjectOfType<FlashbackController>().FlashbackEnd();
        }

        else if (PlayerPrefs.GetInt("70sFlashback") == 4)
        {
            if (UnityEngine.Object.FindObjectOfType<SceneTransitions>())
                UnityEngine.Object.FindObjectOfType<SceneTransitions>().SeventiesFlashbackPost();

            if (UnityEngine.Object.FindObjectOfType<FlashbackController>()) UnityEngine.Object.FindObjectOfType<FlashbackController>().FlashbackEndNoJumpCut();
        }


        // Rain scene 3 is completed here, after the flashback states have been restored.
        if (PlayerPrefs.GetInt("rainThreeDone") == 1)
            UnityEngine.Object.FindObjectOfType<RainScene>().CompleteRainScene(3);

        // The dinner interlude and the plate's post state are restored together from the single
        // flag.
        if (PlayerPrefs.GetInt("dinnerInterlude") == 1)
        {
            if (UnityEngine.Object.FindObjectOfType<SceneTransitions>())
                UnityEngine.Object.FindObjectOfType<SceneTransitions>().EnableDinnerInterlude();

            if (UnityEngine.Object.FindObjectOfType<DinnerPlate>())
                UnityEngine.Object.FindObjectOfType<DinnerPlate>().DinnerPlatePost();
        }

        if(PlayerPrefs.GetInt("teacup") == 1)
        {
            if (UnityEngine.Object.FindObjectOfType<SceneTransitions>()) UnityEngine.Object.FindObjectOfType<SceneTransitions>().startStarGazing3();

        }


        // Both hallway states restart the scene; only state 2 also moves the radio on to PartFive.
        if (PlayerPrefs.GetInt("climaxHallway") == 1)
        {
            if (UnityEngine.Object.FindObjectOfType<SceneTransitions>())
                UnityEngine.Object.FindObjectOfType<SceneTransitions>().startHallwayScene();
        }
        else if (PlayerPrefs.GetInt("climaxHallway") == 2)
        {
            if (UnityEngine.Object.FindObjectOfType<SceneTransitions>())
                UnityEngine.Object.FindObjectOfType<SceneTransitions>().startHallwayScene();

            if (UnityEngine.Object.FindObjectOfType<RadioHallway>())
                UnityEngine.Object.FindObjectOfType<RadioHallway>().UpdateHallwaySection(HallwaySection.PartFive);
        }


        // The Garden scene load is requested here, but the rest of Load still runs within this
        // call.
        if (PlayerPrefs.GetInt("garden") == 1)
        {
            SceneManager.LoadScene("Garden");
        }


        //menu music loading

        if (PlayerPrefs.HasKey("MenuSection"))
        {
            // Values other than 1 or 2 under an existing key leave the music parameter unchanged.
            if(PlayerPrefs.GetInt("MenuSection") == 1)
            {
                AudioManager.instance.MenuMusic.setParameterValue("MenuSection", 1);
            }
            else if (PlayerPrefs.GetInt("MenuSection") == 2)
            {
                AudioManager.instance.MenuMusic.setParameterValue("MenuSection", 2);

            }
        }
        else
        {
            // With no saved section, the parameter is set to 0.
            AudioManager.instance.MenuMusic.setParameterValue("MenuSection", 0);

        }

        //time and date
        if (PlayerPrefs.HasKey("timeDay"))
        {
            LoadTimeAndDate();
        }
        else //no save yet so do the first run so we can use date for phone items
        {
            // On the first run the TimeDate start values are written and then loaded, so the clock
            // and lighting have a date even without a save.
            Save_TimeAndDate(TimeDate.startHour, TimeDate.startMinute, TimeDate.dayOne_12, TimeDate.startMonth, TimeDate.startYear);

            LoadTimeAndDate();

        }


    }



    //Player Transform
    public static void LoadPlayerTransform(Transform player)
    {
        // All three coordinates are required; otherwise the player keeps its position in the
        // scene.
        if (PlayerPrefs.HasKey("playerPosX") && PlayerPrefs.HasKey("playerPosY") && PlayerPrefs.HasKey("playerPosZ"))
        {
            player.position = new Vector3(PlayerPrefs.GetFloat("playerPosX"), PlayerPrefs.GetFloat("playerPosY"), PlayerPrefs.GetFloat("playerPosZ"));
        }
    }


    //Time And Date
    public static void LoadTimeAndDate()
    {
        //add lighting update after the load
        UnityEngine.Object.FindObjectOfType<LightingCycles>().convertAndSetTime(PlayerPrefs.GetInt("timeHour"),
            PlayerPrefs.GetInt("timeMinute"), PlayerPrefs.GetInt("timeDay"), PlayerPrefs.GetInt("timeMonth"), PlayerPrefs.GetInt("timeYear"));

        // Called after convertAndSetTime, so the lighting is set once the saved time has been
        // applied.
        UnityEngine.Object.FindObjectOfType<LightingCycles>().ChangeLighting();
    }




    //Memory Triggers
    public static void LoadMemoryTriggers()
    {
        // Replays the interaction with true and then deactivates the tagged object, but only if it
        // is found in the scene.
        if (PlayerPrefs.HasKey("WhereAmITrigger"))
        {
            if (GameObject.FindGameObjectWithTag("TAGWhereAmI"))
            {
                GameObject.FindGameObjectWithTag("TAGWhereAmI").GetComponent<MemoryTrigger>().EnterInteraction(true);
                GameObject.FindGameObjectWithTag("TAGWhereAmI").gameObject.SetActive(false);
            }
        }


        // Deactivates this trigger's tagged object when the key exists.
        if (PlayerPrefs.HasKey("DylanAreYouHereTrigger"))
        {
            if (GameObject.FindGameObjectWithTag("TAGAreYouHere")) GameObject.FindGameObjectWithTag("TAGAreYouHere").gameObject.SetActive(false);

            //make sure they didnt wake up after the confusion for the save
            if (!PlayerPrefs.HasKey("bathroomLoop"))
            {
                // The bathroom trigger and its sphere collider are switched on only when no
                // bathroomLoop key exists, meaning the confusion sequence has not been saved yet.
                UnityEngine.Object.FindObjectOfType<StartupSettings>().bathroomTrigger.SetActive(true);
                UnityEngine.Object.FindObjectOfType<StartupSettings>().bathroomTrigger.GetComponent<SphereCollider>().enabled = true;
            }
        }



        // Unlike the first trigger, this one is replayed but its object stays active.
        if (PlayerPrefs.HasKey("BlackHoleRugOffTrigger"))
        {
            if (GameObject.FindGameObjectWithTag("TAGBlackHoleRugOff"))
                GameObject.FindGameObjectWithTag("TAGBlackHoleRugOff").GetComponent<MemoryTrigger>().EnterInteraction(true);
        }

    }

    //Main Menu Options
    public static void Load_MainMenuOptions(DisplayMemories_FPC displayMemories, UnityStandardAssets.Characters.FirstPerson.FirstPersonController fpc)
    {


        // A saved quality index is applied with expensive changes allowed; the default is level 3.
        if (PlayerPrefs.HasKey("graphicsQuality"))
        {
            QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("graphicsQuality"), true);
        }
        else
        {
            QualitySettings.SetQualityLevel(3, true);
        }


        //full screen
        if (PlayerPrefs.HasKey("fullScreen"))
        {
            // Only 1 means fullscreen. Without a key, the current screen mode is left as it is.
            if (PlayerPrefs.GetInt("fullScreen") == 1)
            {
                Screen.fullScreen = true;
            }
            else
            {
                Screen.fullScreen = false;
            }
        }


        //sensitivity
        if (PlayerPrefs.HasKey("sensitivity"))
        {
            fpc.AdjustSensitivity(PlayerPrefs.GetFloat("sensitivity"));
        }
        else
        {
            fpc.AdjustSensitivity(2);
        }


        //invert X
        if (PlayerPrefs.HasKey("invertX"))
        {
            fpc.m_MouseLook.xRotInvert = PlayerPrefs.GetInt("invertX");
        }
        else
        {
            fpc.m_MouseLook.xRotInvert = 1;
        }


        //invert Y
        if (PlayerPrefs.HasKey("invertY"))
        {
            fpc.m_MouseLook.yRotInvert = PlayerPrefs.GetInt("invertY");
        }
        else
        {
            fpc.m_MouseLook.yRotInvert = 1;
        }


        //audio volume
        if (PlayerPrefs.HasKey("audioVolume"))
        {
            // The VCA comes from the SetVCA component found in the scene; the volume defaults to
            // 1.
            AudioManager.instance.SetVCA(UnityEngine.Object.FindObjectOfType<SetVCA>().VCA , PlayerPrefs.GetFloat("audioVolume"));
        }
        else
        {
            AudioManager.instance.SetVCA(UnityEngine.Object.FindObjectOfType<SetVCA>().VCA, 1);
        }

        //audio subtitles
        if (PlayerPrefs.HasKey("audioSubtitles"))
        {
            if (PlayerPrefs.GetInt("audioSubtitles") == 1)
            {
                // Sets the flag on each entry of audioSubManager, using the AudioSubtitles object
                // looked up again on each pass.
                for (int i = 0; i < UnityEngine.Object.FindObjectOfType<AudioSubtitles>().audioSubManager.Count; i++)
                {
                    UnityEngine.Object.FindObjectOfType<AudioSubtitles>().audioSubManager[i].audioSubsOn = true;
                }
            }
            else
            {

                for (int i = 0; i < UnityEngine.Object.FindObjectOfType<AudioSubtitles>().audioSubManager.Count; i++)
                {
                    UnityEngine.Object.FindObjectOfType<AudioSubtitles>().audioSubManager[i].audioSubsOn = false;
                }
            }
        }
        else
        {
            for (int i = 0; i < UnityEngine.Object.FindObjectOfType<AudioSubtitles>().audioSubManager.Count; i++)
            {
                UnityEngine.Object.FindObjectOfType<AudioSubtitles>().audioSubManager[i].audioSubsOn = false;
            }
        }


        //text size
        if (PlayerPrefs.HasKey("textSize"))
        {
            // The stored size is not passed here; UpdateTextSize is only called when a size was
            // saved.
            UnityEngine.Object.FindObjectOfType<TextSizeAndContrast>().UpdateTextSize();
        }

        //text contrast
        if (PlayerPrefs.HasKey("textContrast"))
        {
            // Only 0 and 1 are handled; a missing key turns contrast off.
            if (PlayerPrefs.GetInt("textContrast") == 0)
            {
                UnityEngine.Object.FindObjectOfType<TextSizeAndContrast>().UpdateTextContrast(false);
            }
            else if (PlayerPrefs.GetInt("textContrast") == 1)
            {
                UnityEngine.Object.FindObjectOfType<TextSizeAndContrast>().UpdateTextContrast(true);
            }
        }
        else
        {
            UnityEngine.Object.FindObjectOfType<TextSizeAndContrast>().UpdateTextContrast(false);
        }
    }

    //new game resets all game prefs but leaves all options
    public static void NewGameRefresh(bool debug)
    {
        //everything in the game
        PlayerPrefs.DeleteKey("saveExists");
        // Deletes progress keys: positions, scene states, memory triggers and the clock. Options,
        // language, commentary and MenuSection are left untouched.
        PlayerPrefs.DeleteKey("playerPosX");
        PlayerPrefs.DeleteKey("playerPosY");
        PlayerPrefs.DeleteKey("playerPosZ");
        PlayerPrefs.DeleteKey("gotGlasses");
        PlayerPrefs.DeleteKey("rainOneDone");
        PlayerPrefs.DeleteKey("rainTwoDone");
        PlayerPrefs.DeleteKey("rainThreeDone");
        PlayerPrefs.DeleteKey("breakfastDone");
        PlayerPrefs.DeleteKey("dylanThemeMBed");
        PlayerPrefs.DeleteKey("bathroomLoop");
        PlayerPrefs.DeleteKey("gotVoicemail");
        PlayerPrefs.DeleteKey("starmap");
        PlayerPrefs.DeleteKey("telescope");
        PlayerPrefs.DeleteKey("teacup");
        PlayerPrefs.DeleteKey("70sFlashback");
        PlayerPrefs.DeleteKey("dinnerInterlude");
        PlayerPrefs.DeleteKey("climaxHallway");
        PlayerPrefs.DeleteKey("garden");
        PlayerPrefs.DeleteKey("WhereAmITrigger");
        PlayerPrefs.DeleteKey("DylanAreYouHereTrigger");
        PlayerPrefs.DeleteKey("VoicemailAudioSubTrigger");
        PlayerPrefs.DeleteKey("WhatWasIDoingTrigger");
        PlayerPrefs.DeleteKey("TapRunningTrigger");
        PlayerPrefs.DeleteKey("TapRunningOffTrigger");
        PlayerPrefs.DeleteKey("BlackHoleRugOffTrigger");
        PlayerPrefs.DeleteKey("timeHour");
        PlayerPrefs.DeleteKey("timeMinute");
        PlayerPrefs.DeleteKey("timeDay");
        PlayerPrefs.DeleteKey("timeMonth");
        PlayerPrefs.DeleteKey("timeYear");

        //menu photos
        PlayerPrefs.DeleteKey("menuPhoto00");
        // The same five photo keys, 00 to 04, that Load_MenuPhotos checks.
        PlayerPrefs.DeleteKey("menuPhoto01");
        PlayerPrefs.DeleteKey("menuPhoto02");
        PlayerPrefs.DeleteKey("menuPhoto03");
        PlayerPrefs.DeleteKey("menuPhoto04");

        //colour keys
        if (!debug) ResetColourFades();

    }

    /// <summary>
    /// Deletes one key for each FTGObjects name, matching the keys written by Save_FTGObject.
    /// NewGameRefresh skips this when debug is true.
    /// </summary>
    public static void ResetColourFades()
    {
        //for each of the objects in the FTG list
        foreach (string item in Enum.GetNames(typeof(FTGObjects)))
        {
            //find the key and delete it
            PlayerPrefs.DeleteKey(item);
        }
    }

    /// <summary>
    /// Clears only the option keys and optionsSet; progress, language, commentary and menu photos
    /// are kept, so Load_MainMenuOptions falls back to its defaults afterwards.
    /// </summary>
    public static void ResetOptions()
    {
        PlayerPrefs.DeleteKey("optionsSet");
        PlayerPrefs.DeleteKey("graphicsQuality");
        PlayerPrefs.DeleteKey("fullScreen");
        PlayerPrefs.DeleteKey("sensitivity");
        PlayerPrefs.DeleteKey("invertX");
        PlayerPrefs.DeleteKey("invertY");
        PlayerPrefs.DeleteKey("audioVolume");
        PlayerPrefs.DeleteKey("audioSubtitles");
        PlayerPrefs.DeleteKey("textSize");
        PlayerPrefs.DeleteKey("textContrast");
    }
}
