/*
 * Jumps the game to any chapter for testing. It writes the save data a real playthrough would have
 * left at that point, then reloads the Main scene. Pressing M shows or hides the menu canvas and
 * sets the pause flag on the linked PauseMenu to match. Each chapter method writes only the save
 * changes of its own step. Each matching Test method clears the save with NewGameRefresh(true),
 * replays every step from the first rain scene up to that chapter in story order, then calls
 * LoadGame. The order matters because later steps raise stage numbers and overwrite the player
 * position written by earlier ones.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.SceneManagement;

public class DebugMenu : MonoBehaviour
{
    /// <summary>
    /// Menu canvas, hidden in Start and toggled with M in Update.
    /// </summary>
    public Canvas canvas;
    /// <summary>
    /// Player controller whose transform is handed to SaveManager.Load when a chapter is loaded.
    /// </summary>
    public FirstPersonController fpc;
    /// <summary>
    /// Its paused flag is set true while the menu is open and false when it closes.
    /// </summary>
    public PauseMenu pauseMenu;

    /// <summary>
    /// Spawn positions written into the save for each chapter. All default to the origin, so each
    /// must be set in the Inspector or the player is saved at 0,0,0. Some are shared between steps,
    /// such as testBathroomLoopPosition, testStudyChessPosition, testRainScene3Position and
    /// testLoungePosition.
    /// </summary>
    public Vector3 testRainScene1Position = new Vector3(0.0f,0.0f,0.0f);
    public Vector3 testStudyPosition = new Vector3(0.0f,0.0f,0.0f);
    public Vector3 testMasterBedroomPosition = new Vector3(0.0f,0.0f,0.0f);
    public Vector3 testBathroomLoopPosition = new Vector3(0.0f,0.0f,0.0f);
    public Vector3 testSecondBedroomPosition = new Vector3(0.0f,0.0f,0.0f);
    public Vector3 testStarmapPosition = new Vector3(0.0f,0.0f,0.0f);
    public Vector3 testRainScene2Position = new Vector3(0.0f,0.0f,0.0f);
    public Vector3 testKitchenPosition = new Vector3(0.0f,0.0f,0.0f);
    public Vector3 testTelescopePosition = new Vector3(0.0f,0.0f,0.0f);
    public Vector3 testStudyChessPosition = new Vector3(0.0f,0.0f,0.0f);
    /// <summary>
    /// test70sFlashbackPosition is the spawn saved by KitchenPreFlashback; the start position below
    /// is the one Flashback passes to stage 2.
    /// </summary>
    public Vector3 test70sFlashbackPosition = new Vector3(0.0f,0.0f,0.0f);
    public Vector3 test70sFlashbackStartPosition = new Vector3(0.0f,0.0f,0.0f);
    public Vector3 testRainScene3Position = new Vector3(0.0f,0.0f,0.0f);
    public Vector3 testTeacupPosition = new Vector3(0.0f,0.0f,0.0f);
    /// <summary>
    /// Used by the wardrobe step only, while testLoungePosition below serves both
    /// ClimaxHallwayPreLounge and Garden.
    /// </summary>
    public Vector3 testClimaxHallwayPosition = new Vector3(0.0f,0.0f,0.0f);
    public Vector3 testLoungePosition = new Vector3(0.0f,0.0f,0.0f);

    // Start is called before the first frame update
    void Start()
    {
        // The menu always starts hidden, whatever state the canvas was saved in.
        canvas.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        //check if m pressed
        if(Input.GetKeyDown(KeyCode.M) && canvas.gameObject.activeSelf == true)
        {
            // Closing hides the canvas and clears the pause flag; the else if below keeps one M
            // press from closing and reopening the menu in the same frame.
            canvas.gameObject.SetActive(false);
            pauseMenu.paused = false;
        }
        else if (Input.GetKeyDown(KeyCode.M) && canvas.gameObject.activeSelf == false)
        {
            // Opening shows the canvas and pauses.
            canvas.gameObject.SetActive(true);
            pauseMenu.paused = true;
        }
    }

    public void RestartGame()
    {
        // Passes false, unlike the Test methods, which pass true before replaying steps.
        SaveManager.NewGameRefresh(false);
        SceneManager.LoadScene("Main");
    }

    public void LoadGame()
    {
        // LoadScene takes effect at the start of the next frame, so the Load call below still runs
        // in this frame with the transform of the current fpc.
        SceneManager.LoadScene("Main");
        SaveManager.Load(fpc.transform);
    }

    public void ResetColourFades()
    {
        SaveManager.ResetColourFades();
    }

    public void RainScene1()
    {
        // First step: records the first memory trigger and the glasses pickup with the first rain
        // scene spawn.
        SaveManager.Save_MemoryTriggers("WhereAmITrigger");
        SaveManager.Save_GotGlasses(testRainScene1Position);
    }

    /// <summary>
    /// All Test methods share this pattern: clear the save, replay every step up to and including
    /// the target, then reload.
    /// </summary>
    public void TestRainScene1()
    {
        SaveManager.NewGameRefresh(true);
        RainScene1();
        LoadGame();
    }

    public void Study()
    {
        // Marks rain scene stage 1 as done; RainScene2 and DiningRoomDinner later write stages 2
        // and 3 through the same call.
        SaveManager.Save_RainSceneDone(testStudyPosition, 1);
    }

    public void TestStudy()
    {
        SaveManager.NewGameRefresh(true);
        RainScene1();
        Study();
        LoadGame();
    }

    public void MasterBedroomPreBathroomLoop()
    {
        // Stage 1 of the master bedroom theme; BathroomLoop raises it to 2.
        SaveManager.Save_DylanThemeMasterBedroom(testMasterBedroomPosition, 1);
    }

    public void TestMasterBedroomPreBathroomLoop()
    {
        // Steps run in story order, so a later stage value is always the last one written;
        // swapping two calls would leave the earlier stage saved.
        SaveManager.NewGameRefresh(true);
        RainScene1();
        Study();
        MasterBedroomPreBathroomLoop();
        LoadGame();
    }

    public void BathroomLoop()
    {
        // Two memory triggers passed on the way to the bathroom. Then the bedroom theme moves to
        // stage 2 and the bathroom loop to stage 1, both at the bathroom spawn.
        SaveManager.Save_MemoryTriggers("DylanAreYouHereTrigger");
        SaveManager.Save_MemoryTriggers("ToiletAccidentTrigger");
        SaveManager.Save_DylanThemeMasterBedroom(testBathroomLoopPosition, 2);
        SaveManager.Save_BathroomLoop(testBathroomLoopPosition, 1);
    }

    public void TestBathroomLoop()
    {
        SaveManager.NewGameRefresh(true);
        RainScene1();
        Study();
        MasterBedroomPreBathroomLoop();
        BathroomLoop();
        LoadGame();
    }

    public void MasterBedroomPostBathroomLoop()
    {
        // Bathroom loop stage 2 reuses testBathroomLoopPosition, so this chapter is saved at the
        // same spot as the loop; voicemail goes to stage 1.
        SaveManager.Save_MemoryTriggers("ThisIsntRightTrigger");
        SaveManager.Save_BathroomLoop(testBathroomLoopPosition, 2);
        SaveManager.Save_GotVoicemail(1);
    }

    public void TestMasterBedroomPostBathroomLoop()
    {
        SaveManager.NewGameRefresh(true);
        RainScene1();
        Study();
        MasterBedroomPreBathroomLoop();
        BathroomLoop();
        MasterBedroomPostBathroomLoop();
        LoadGame();
    }

    public void SecondBedroomPreStarmap()
    {
        SaveManager.Save_MemoryTriggers("VoicemailAudioSubTrigger");
        // Sets the bathroomLoop PlayerPrefs value straight to 3 without a SaveManager call, then
        // writes voicemail stage 2 and the second bedroom spawn.
        PlayerPrefs.SetInt("bathroomLoop", 3);
        SaveManager.Save_GotVoicemail(2);
        SaveManager.SavePlayerTransform(testSecondBedroomPosition);
    }

    public void TestSecondBedroomPreStarmap()
    {
        SaveManager.NewGameRefresh(true);
        RainScene1();
        Study();
        MasterBedroomPreBathroomLoop();
        BathroomLoop();
        MasterBedroomPostBathroomLoop();
        SecondBedroomPreStarmap();
        LoadGame();
    }

    public void StarmapScene()
    {
        // Starmap stage 1; SecondBedroomPostStarmap writes stage 2 with the same position.
        SaveManager.Save_StarmapScene(testStarmapPosition, 1);
    }

    public void TestStarmapScene()
    {
        SaveManager.NewGameRefresh(true);
        RainScene1();
        Study();
        MasterBedroomPreBathroomLoop();
        BathroomLoop();
        MasterBedroomPostBathroomLoop();
        SecondBedroomPreStarmap();
        StarmapScene();
        LoadGame();
    }

    public void SecondBedroomPostStarmap()
    {
        SaveManager.Save_StarmapScene(testStarmapPosition, 2);
    }

    public void TestSecondBedroomPostStarmap()
    {
        SaveManager.NewGameRefresh(true);
        RainScene1();
        Study();
        MasterBedroomPreBathroomLoop();
        BathroomLoop();
        MasterBedroomPostBathroomLoop();
        SecondBedroomPreStarmap();
        StarmapScene();
        SecondBedroomPostStarmap();
        LoadGame();
    }

    public void RainScene2()
    {
        // Sets the starmap PlayerPrefs value straight to 3. Then it records the three memory
        // triggers of this stretch and writes rain scene stage 2.
        PlayerPrefs.SetInt("starmap", 3);
        SaveManager.Save_MemoryTriggers("WhatWasIDoingTrigger");
        SaveManager.Save_MemoryTriggers("TapRunningTrigger");
        SaveManager.Save_MemoryTriggers("TapRunningOffTrigger");
        SaveManager.Save_RainSceneDone(testRainScene2Position, 2);
    }

    public void TestRainScene2()
    {
        SaveManager.NewGameRefresh(true);
        RainScene1();
        Study();
        MasterBedroomPreBathroomLoop();
        BathroomLoop();
        MasterBedroomPostBathroomLoop();
        SecondBedroomPreStarmap();
        StarmapScene();
        SecondBedroomPostStarmap();
        RainScene2();
        LoadGame();
    }

    public void Kitchen()
    {
        // Only a memory trigger and the kitchen spawn are written here; no stage counter moves.
        SaveManager.Save_MemoryTriggers("BlackHoleRugOffTrigger");
        SaveManager.SavePlayerTransform(testKitchenPosition);
    }

    public void TestKitchen()
    {
        SaveManager.NewGameRefresh(true);
        RainScene1();
        Study();
        MasterBedroomPreBathroomLoop();
        BathroomLoop();
        MasterBedroomPostBathroomLoop();
        SecondBedroomPreStarmap();
        StarmapScene();
        SecondBedroomPostStarmap();
        RainScene2();
        Kitchen();
        LoadGame();
    }

    public void TelescopeScene()
    {
        // Telescope stage 1; StudyPostTelescope writes stage 2 with testStudyChessPosition.
        SaveManager.Save_TelescopeScene(testTelescopePosition, 1);
    }

    public void TestTelescopeScene()
    {
        SaveManager.NewGameRefresh(true);
        RainScene1();
        Study();
        MasterBedroomPreBathroomLoop();
        BathroomLoop();
        MasterBedroomPostBathroomLoop();
        SecondBedroomPreStarmap();
        StarmapScene();
        SecondBedroomPostStarmap();
        RainScene2();
        Kitchen();
        TelescopeScene();
        LoadGame();
    }

    public void StudyPostTelescope()
    {
        SaveManager.Save_TelescopeScene(testStudyChessPosition, 2);
    }

    public void TestStudyPostTelescope()
    {
        SaveManager.NewGameRefresh(true);
        RainScene1();
        Study();
        MasterBedroomPreBathroomLoop();
        BathroomLoop();
        MasterBedroomPostBathroomLoop();
        SecondBedroomPreStarmap();
        StarmapScene();
        SecondBedroomPostStarmap();
        RainScene2();
        Kitchen();
        TelescopeScene();
        StudyPostTelescope();
        LoadGame();
    }

    public void KitchenPreFlashback()
    {
        // Sets telescope straight to 3, then writes flashback stage 1. SavePlayerTransform comes
        // last, so test70sFlashbackPosition is written after the chess position passed to
        // Save_70sFlashback.
        PlayerPrefs.SetInt("telescope", 3);
        SaveManager.Save_70sFlashback(testStudyChessPosition, 1);
        SaveManager.SavePlayerTransform(test70sFlashbackPosition);
    }

    public void TestKitchenPreFlashback()
    {
        SaveManager.NewGameRefresh(true);
        RainScene1();
        Study();
        MasterBedroomPreBathroomLoop();
        BathroomLoop();
        MasterBedroomPostBathroomLoop();
        SecondBedroomPreStarmap();
        StarmapScene();
        SecondBedroomPostStarmap();
        RainScene2();
        Kitchen();
        TelescopeScene();
        StudyPostTelescope();
        KitchenPreFlashback();
        LoadGame();
    }

    public void Flashback()
    {
        // Flashback stage 2 at the flashback start spawn; RainScene3 writes stage 3.
        SaveManager.Save_70sFlashback(test70sFlashbackStartPosition, 2);
    }

    public void TestFlashback()
    {
        SaveManager.NewGameRefresh(true);
        RainScene1();
        Study();
        MasterBedroomPreBathroomLoop();
        BathroomLoop();
        MasterBedroomPostBathroomLoop();
        SecondBedroomPreStarmap();
        StarmapScene();
        SecondBedroomPostStarmap();
        RainScene2();
        Kitchen();
        TelescopeScene();
        StudyPostTelescope();
        KitchenPreFlashback();
        Flashback();
        LoadGame();
    }

    public void RainScene3()
    {
        SaveManager.Save_70sFlashback(testRainScene3Position, 3);
    }

    public void TestRainScene3()
    {
        SaveManager.NewGameRefresh(true);
        RainScene1();
        Study();
        MasterBedroomPreBathroomLoop();
        BathroomLoop();
        MasterBedroomPostBathroomLoop();
        SecondBedroomPreStarmap();
        StarmapScene();
        SecondBedroomPostStarmap();
        RainScene2();
        Kitchen();
        TelescopeScene();
        StudyPostTelescope();
        KitchenPreFlashback();
        Flashback();
        RainScene3();
        LoadGame();
    }

    public void DiningRoomDinner()
    {
        // Sets 70sFlashback straight to 4, one past the 3 written by RainScene3, then writes rain
        // scene stage 3.
        PlayerPrefs.SetInt("70sFlashback", 4);
        SaveManager.Save_RainSceneDone(testRainScene3Position, 3);
    }

    public void TestDiningRoomDinner()
    {
        SaveManager.NewGameRefresh(true);
        RainScene1();
        Study();
        MasterBedroomPreBathroomLoop();
        BathroomLoop();
        MasterBedroomPostBathroomLoop();
        SecondBedroomPreStarmap();
        StarmapScene();
        SecondBedroomPostStarmap();
        RainScene2();
        Kitchen();
        TelescopeScene();
        StudyPostTelescope();
        KitchenPreFlashback();
        Flashback();
        RainScene3();
        DiningRoomDinner();
        LoadGame();
    }

    public void DiningRoomPreTeacup()
    {
        // Dinner interlude stage 1, reusing the rain scene 3 spawn.
        SaveManager.Save_DinnerInterlude(testRainScene3Position, 1);
    }

    public void TestDiningRoomPreTeacup()
    {
        SaveManager.NewGameRefresh(true);
        RainScene1();
        Study();
        MasterBedroomPreBathroomLoop();
        BathroomLoop();
        MasterBedroomPostBathroomLoop();
        SecondBedroomPreStarmap();
        StarmapScene();
        SecondBedroomPostStarmap();
        RainScene2();
        Kitchen();
        TelescopeScene();
        StudyPostTelescope();
        KitchenPreFlashback();
        Flashback();
        RainScene3();
        DiningRoomDinner();
        DiningRoomPreTeacup();
        LoadGame();
    }

    public void TeacupScene()
    {
        // Teacup stage 1, given only a stage number and no position; ClimaxHallwayWardobe raises
        // it to 2.
        SaveManager.Save_TeacupScene(1);
    }

    public void TestTeacupScene()
    {
        SaveManager.NewGameRefresh(true);
        RainScene1();
        Study();
        MasterBedroomPreBathroomLoop();
        BathroomLoop();
        MasterBedroomPostBathroomLoop();
        SecondBedroomPreStarmap();
        StarmapScene();
        SecondBedroomPostStarmap();
        RainScene2();
        Kitchen();
        TelescopeScene();
        StudyPostTelescope();
        KitchenPreFlashback();
        Flashback();
        RainScene3();
        DiningRoomDinner();
        DiningRoomPreTeacup();
        TeacupScene();
        LoadGame();
    }

    public void ClimaxHallwayWardobe()
    {
        // Teacup stage 2 is written before climax hallway stage 1.
        SaveManager.Save_TeacupScene(2);
        SaveManager.Save_ClimaxHallway(testClimaxHallwayPosition, 1);
    }

    public void TestClimaxHallwayWardobe()
    {
        SaveManager.NewGameRefresh(true);
        RainScene1();
        Study();
        MasterBedroomPreBathroomLoop();
        BathroomLoop();
        MasterBedroomPostBathroomLoop();
        SecondBedroomPreStarmap();
        StarmapScene();
        SecondBedroomPostStarmap();
        RainScene2();
        Kitchen();
        TelescopeScene();
        StudyPostTelescope();
        KitchenPreFlashback();
        Flashback();
        RainScene3();
        DiningRoomDinner();
        DiningRoomPreTeacup();
        TeacupScene();
        ClimaxHallwayWardobe();
        LoadGame();
    }

    public void ClimaxHallwayPreLounge()
    {
        // Climax hallway stage 2 at testLoungePosition, which Garden also passes for stage 3.
        SaveManager.Save_ClimaxHallway(testLoungePosition, 2);
    }

    public void TestClimaxHallwayPreLounge()
    {
        SaveManager.NewGameRefresh(true);
        RainScene1();
        Study();
        MasterBedroomPreBathroomLoop();
        BathroomLoop();
        MasterBedroomPostBathroomLoop();
        SecondBedroomPreStarmap();
        StarmapScene();
        SecondBedroomPostStarmap();
        RainScene2();
        Kitchen();
        TelescopeScene();
        StudyPostTelescope();
        KitchenPreFlashback();
        Flashback();
        RainScene3();
        DiningRoomDinner();
        DiningRoomPreTeacup();
        TeacupScene();
        ClimaxHallwayWardobe();
        ClimaxHallwayPreLounge();
        LoadGame();
    }

    public void Garden()
    {
        // Climax hallway stage 3 and the garden save share the lounge position, then this step
        // requests the Garden scene itself.
        SaveManager.Save_ClimaxHallway(testLoungePosition, 3);
        SaveManager.Save_Garden(testLoungePosition);
        SceneManager.LoadScene("Garden");
    }

    public void TestGarden()
    {
        SaveManager.NewGameRefresh(true);
        RainScene1();
        Study();
        MasterBedroomPreBathroomLoop();
        BathroomLoop();
        MasterBedroomPostBathroomLoop();
        SecondBedroomPreStarmap();
        StarmapScene();
        SecondBedroomPostStarmap();
        RainScene2();
        Kitchen();
        TelescopeScene();
        StudyPostTelescope();
        KitchenPreFlashback();
        Flashback();
        RainScene3();
        DiningRoomDinner();
        DiningRoomPreTeacup();
        TeacupScene();
        ClimaxHallwayWardobe();
        ClimaxHallwayPreLounge();
        Garden();
        LoadGame();
    }
}
