// "Main": the seated interludes (chessboard, chair, kitchen window, dinner plate, floor cushion), the computer's
// emails and what tells the time of day (clocks, the computer's digital time, the calendar, sun and sky spin).
using TMPro;
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
    /// <summary>
    /// Builds the study, second bedroom, kitchen and under-stairs cupboard under mainScene and
    /// gives each interlude the shared player, menu and subtitle objects. Every clock, house light,
    /// the calendar and the computer's time are also registered with lightingCycles, so the day's
    /// changes reach them through those lists.
    /// </summary>
    static partial void MainInterludes()
    {
        // Controller runs for a name only when Resources.Load finds nothing by that name, so an
        // existing resource is left as it is; the controller it gets moves from PlayerSit to
        // PlayerStandUp on the "endSit" parameter.
        foreach (string name in new[] { "PlayerSit-Study", "PlayerSit-SBed" })
            if (Resources.Load(name) == null)
                Controller(name,
                    new AnimatorState { name = "PlayerSit", transitions = { new AnimatorTransition { to = "PlayerStandUp", parameter = "endSit" } } },
                    new AnimatorState { name = "PlayerStandUp" });

        // A single SunSpin, created stopped, is handed to the chessboard, the chair and the
        // window, so all three start and stop the same spin.
        SunSpin sunSpin = lightingCycles.sunPivot.Add<SunSpin>();
        sunSpin.run = false;
        // The skybox spin goes only to the chair and the window; the chessboard gets no cloudSpin.
        SkyboxEffect cloudSpin = lightingCycles.skyboxMaterial.gameObject.Add<SkyboxEffect>();

        // the study: the chessboard
        GameObject study = Build.Obj("Study", mainScene);
        // The tag is not "Untagged", so Interlude also gives the board a FadeToGrey with rate 0.5
        // and maxCutoff 1.
        Chessboard chessboard = Interlude<Chessboard>("Chessboard", study, "Chessboard", 80, -40, 5, 59.5f);
        Ambience(chessboard.gameObject);
        chessboard.pauseMenu = pauseMenu;
        // The cutscene Animator sits on the room object, not on the interlude, so each room has
        // its own.
        chessboard.cutsceneAnimator = study.Add<Animator>();
        chessboard.fpcAnimator = fpcAnimator;
        chessboard.fpc = fpc;
        // The seat is 1.5 units short of the board on z (58 against 59.5), at the same 5.5 height
        // used for the other seats and spots.
        chessboard.sittingPosition = Build.Obj("ChessboardSeat", study).At(-40, 5.5f, 58).transform;
        chessboard.lc = lightingCycles;
        chessboard.sunSpin = sunSpin;
        chessboard.uiHints = uiHints;
        chessboard.blink = blink;
        chessboard.audioSubtitle = audioSubTop;
        chessboard.chessboard = chessboard.gameObject;
        // HouseLight also puts the light in lightingCycles.houseLights, so the study light follows
        // the time of day besides being held here.
        chessboard.studyLight = HouseLight("StudyLight", study);
        chessboard.displayMemories = displayMemories;
        chessboard.memoryToDisplay = 60;
        chessboard.memoryToDisplay2 = 61;
        chessboard.FTGobject = FTGObjects.ChessboardFTG;
        chessboard.saveFTG = true;
        chessboard.gameObject.SetActive(false); // the end of star gazing switches it on
        // Built with spinning true, so its hands carry RecordSpin and the two GetComponent calls
        // below find them.
        ClockHand studyClock = Clock("StudyClock", study, true);
        // This is the emitter Clock added to the clock's own object, playing its ticking event.
        chessboard.clock = studyClock.GetComponent<FMODUnity.StudioEventEmitter>();
        chessboard.hourHand = studyClock.hourHand.GetComponent<RecordSpin>();
        chessboard.minuteHand = studyClock.minuteHand.GetComponent<RecordSpin>();

        // the second bedroom: the chair at the computer
        GameObject secondBedroom = Build.Obj("SecondBedroom", mainScene);
        // Tagged "Chair", so this interlude fades too; hover label 81.
        Sit chair = Interlude<Sit>("Chair", secondBedroom, "Chair", 81, -20, 5, 59);
        Ambience(chair.gameObject);
        chair.pauseMenu = pauseMenu;
        chair.cutsceneAnimator = secondBedroom.Add<Animator>();
        chair.fpcAnimator = fpcAnimator;
        chair.fpc = fpc;
        chair.displayMemories = displayMemories;
        chair.memoryToDisplay = 62;
        chair.lc = lightingCycles;
        chair.audioSubtitle = audioSubTop;
        chair.sunSpin = sunSpin;
        chair.cloudSpin = cloudSpin;
        chair.uiHints = uiHints;
        // Seat and view point differ only on z (59 against 57), so the view faces down the z axis.
        chair.moveToPos = Build.Obj("ChairSeat", secondBedroom).At(-20, 5.5f, 59);
        chair.lookAtPos = Build.Obj("ChairLookAt", secondBedroom).At(-20, 5.5f, 57);
        // Built with spinning false, so its hands have no RecordSpin and only the ticking emitter
        // is taken.
        chair.clock = Clock("SecondBedroomClock", secondBedroom, false).GetComponent<FMODUnity.StudioEventEmitter>();
        chair.sBedLight = HouseLight("SecondBedroomLight", secondBedroom);
        chair.FTGobject = FTGObjects.ChairFTG;
        // Computer returns the ComputerEmail's GameObject, not the component, so chair.computer
        // holds the object.
        chair.computer = Computer(secondBedroom);

        // the kitchen: the window, the dinner plate and the cupboard
        GameObject kitchen = Build.Obj("KitchenDining", mainScene);
        // Set at y 6.3, higher than the chessboard and chair at 5.
        KitchenWindow window = Interlude<KitchenWindow>("KitchenWindow", kitchen, "KitchenWindow", 83, 0, 6.3f, 61);
        Ambience(window.gameObject);
        window.pauseMenu = pauseMenu;
        window.cutsceneAnimator = kitchen.Add<Animator>();
        window.fpcAnimator = fpcAnimator;
        window.fpc = fpc;
        // Spinning, like the study clock; its emitter is later shared with the dinner plate as
        // well.
        ClockHand kitchenClock = Clock("KitchenClock", kitchen, true);
        window.hourHand = kitchenClock.hourHand.GetComponent<RecordSpin>();
        window.minuteHand = kitchenClock.minuteHand.GetComponent<RecordSpin>();
        window.clock = kitchenClock.GetComponent<FMODUnity.StudioEventEmitter>();
        window.audioSubtitle = audioSubTop;
        window.lc = lightingCycles;
        window.sunSpin = sunSpin;
        window.cloudSpin = cloudSpin;
        window.uiHints = uiHints;
        window.moveToPos = Build.Obj("KitchenWindowSpot", kitchen).At(0, 5.5f, 60);
        window.lookAtPos = Build.Obj("KitchenWindowView", kitchen).At(0, 5.5f, 57);
        window.sBedLight = HouseLight("KitchenWindowLight", kitchen);
        // The end sound has its own emitter object, separate from the Ambience emitter on the
        // window itself.
        window.endAudio = Build.Obj<FMODUnity.StudioEventEmitter>("KitchenWindowEnd", kitchen);
        window.endAudio.Event = "event:/SFX/Non-Player/SeatedInterludes/Kitchen/KitchenWindowEnd";
        window.tagName = "KitchenWindow";
        window.FTGobject = FTGObjects.KitchenWindowFTG;
        window.saveFTG = true;
        window.diningRoomLight = CordLight("DiningRoomLight", "DiningRoomLamp", kitchen);

        // the dinner plate, which the end of the flashback switches on
        sceneTransitions.postFlashbackObject = Build.Obj("PostFlashback", kitchen, false);
        // Parented to PostFlashback, which is created inactive, so the plate stays hidden and
        // cannot be used until that object is switched on.
        DinnerPlate plate = Interlude<DinnerPlate>("DinnerPlate", sceneTransitions.postFlashbackObject, "DinnerPlate", 84, 10, 5, 38.5f);
        plate.fpc = fpc;
        plate.lc = lightingCycles;
        plate.blink = blink;
        plate.cam = playerCamera.gameObject;
        // The plate reuses the kitchen clock's emitter rather than building another clock.
        plate.clock = window.clock;
        // Dylan's plate starts inactive, 2.5 units across the table from the player's plate (z 41
        // against 38.5).
        plate.dylanPlate = Build.Obj("DylanPlate", kitchen, false).At(10, 5, 41);
        plate.moveToPos1 = Build.Obj("DinnerWalk1", kitchen).At(13, 5.5f, 37);
        plate.moveToPos2 = Build.Obj("DinnerWalk2", kitchen).At(13, 5.5f, 41);
        // Unlike the two walk points, the table seat is a plain position with no object behind it.
        plate.sitAtTablePos = new Vector3(10, 5.5f, 40);
        plate.lightSource = HouseLight("CandleLight", kitchen);
        // the candle burns down to nothing over the dinner
        plate.animCurve = AnimationCurve.EaseInOut(0f, 1f, 1f, 0f);
        plate.memoryIndex = 64;
        plate.FTGobject = FTGObjects.DinnerPlateFTG;
        // Tagged "Untagged", so Interlude gives the cupboard no FadeToGrey.
        plate.cupboard = Interlude<DoorCupboard>("Cupboard", kitchen, "Untagged", 85, 6, 6.3f, 58);
        // The door transform is the cupboard's own, so the whole box is what moves when it opens.
        plate.cupboard.doorTransform = plate.cupboard.transform;
        plate.cupboard.audioEvent = AudioManager.Events.KitchenCupboardOpen;
        // These two are found by name with Named rather than built in this method, so their
        // assignments are handed to Link instead of running here.
        Link(() => plate.kitchenLight = Named<Lightswitch_Cord>("KitchenLight"));
        Link(() => plate.teacup = Named<MemoryObject>("Teacup").gameObject);

        // the kitchen calendar, whose page and environmental text follow the day
        GameObject calendar = Build.Obj<MeshRenderer>("KitchenCalendar", kitchen).gameObject.At(10, 6.3f, 42);
        // A flat 1 by 1 by 0.1 box, like a sheet hanging on the wall.
        calendar.Box(1, 1, 0.1f, false);
        calendar.Add<HasEnvironmentalText>();
        CalenderDate date = calendar.Add<CalenderDate>();
        // Days 12 to 16 inclusive give five textures, calendar12 to calendar16, in order; index 0
        // is day 12 and index 4 is day 16.
        for (int day = 12; day <= 16; day++) date.calenderDates.Add((Texture2D)Build.Blank(typeof(Texture2D), "calendar" + day));
        lightingCycles.calenderDates.Add(date);

        // the under-stairs cupboard: the floor cushion, its stand-up triggers and four letters
        GameObject cupboard = Build.Obj("UnderStairsCupboard", mainScene);
        // The cushion and the four letters all carry the "Cushion" tag, and each gets its own
        // FadeToGrey.
        SitCushion cushion = Interlude<SitCushion>("Cushion", cupboard, "Cushion", 86, 20, 4.6f, 60);
        cushion.pauseMenu = pauseMenu;
        cushion.fpc = fpc;
        // The cushion is its own sitting position, unlike the chessboard's separate seat object.
        cushion.sittingPosition = cushion.transform;
        cushion.moveToPos = Build.Obj("CushionSpot", cupboard).At(20, 5.5f, 60);
        cushion.lookAtPos = Build.Obj("CushionView", cupboard).At(20, 5.5f, 57.5f);
        // The view point is tipped 30 degrees about x.
        cushion.lookAtPos.transform.rotation = Quaternion.Euler(30, 0, 0);
        cushion.cushion = cushion.gameObject;
        // The lights container is created inactive, so the cupboard light under it stays off until
        // the container is switched on, although it is already in houseLights.
        cushion.lights = Build.Obj("CushionLights", cupboard, false);
        cushion.cupboardLight = HouseLight("CupboardLight", cushion.lights);
        cushion.cam = playerCamera.gameObject;
        MemoryObject[] letters = new MemoryObject[4];
        for (int i = 0; i < 4; i++)
        {
            // The letters sit one unit apart on x (18.5, 19.5, 20.5, 21.5) at height 3 and share
            // hover label 87.
            letters[i] = Interlude<MemoryObject>("Letter" + (i + 1), cupboard, "Cushion", 87, 18.5f + i, 3, 61.5f);
            letters[i].canInteractWith = false;
            letters[i].changeSpeedOnFade = false;
            letters[i].objectMain = letters[i].gameObject;
            // Each close-up is a child of its own letter, not of the camera as in Memory, and its
            // renderer starts disabled.
            letters[i].objectCamera = Build.Obj("Letter" + (i + 1) + "CloseUp", letters[i].gameObject);
            letters[i].objectCamera.Add<MeshRenderer>().enabled = false;
            letters[i].FTGobject = FTGObjects.CushionFTG;
            letters[i].saveFTG = true;
        }
        cushion.letter1 = letters[0];
        cushion.letter2 = letters[1];
        cushion.letter3 = letters[2];
        cushion.letter4 = letters[3];
        for (int i = 0; i < 2; i++)
        {
            // The two stand-up triggers sit at x 17 and 23, either side of the cushion at 20;
            // being "Untagged", they get no fade.
            StandCushion stand = Interlude<StandCushion>("CushionStandUp" + (i + 1), cupboard, "Untagged", 88, i == 0 ? 17 : 23, 3, 60);
            stand.gameObject.SetActive(false);
            // This replaces the 1 by 1 by 1 size set in Interlude with a box 1 wide, 3 high and 3
            // deep.
            stand.GetComponent<BoxCollider>().size = new Vector3(1, 3, 3);
            stand.pauseMenu = pauseMenu;
            stand.fpc = fpc;
            stand.displayMemories = displayMemories;
            stand.memory = 66;
            // The stand spots are at x 18 and 22, and each trigger looks at its own spot.
            stand.moveToPos = Build.Obj("CushionStandSpot" + (i + 1), cupboard).At(i == 0 ? 18 : 22, 5.5f, 58);
            stand.lookAtPos = stand.moveToPos;
            stand.lights = cushion.lights;
            stand.cupboardLight = cushion.cupboardLight;
            stand.cam = cushion.cam;
            stand.cushion = cushion;
            stand.letter1 = letters[0];
            stand.letter2 = letters[1];
            stand.letter3 = letters[2];
            stand.letter4 = letters[3];
            stand.tagName = "Cushion";
            cushion.allTriggers.Add(stand);
        }
        // This runs only after the loop, so each trigger's allTriggers gains both stand triggers,
        // itself included; inside the loop the first trigger would have missed the second.
        foreach (StandCushion stand in cushion.allTriggers) stand.allTriggers.AddRange(cushion.allTriggers);
    }

    /// <summary>An interactable of the interludes: a solid box with its hover label and colour-fade tag.</summary>
    static T Interlude<T>(string name, GameObject parent, string tag, int hoverUIIndex, float x, float y, float z) where T : InteractableObject
    {
        // The tag passed in decides the colour-fade group below; "Untagged" means no fade.
        GameObject go = Build.Obj(name, parent).At(x, y, z).Tagged(tag);
        // Every interlude shares one 1 by 1 by 1 box; callers such as the stand-up triggers resize
        // its BoxCollider afterwards.
        go.Box(1, 1, 1, false);
        go.Add<MeshRenderer>();
        T interactable = go.Add<T>();
        interactable.hoverUIIndex = hoverUIIndex;
        // Tags other than "Untagged" get a FadeToGrey, so plain interactables such as the cupboard
        // door and the stand-up triggers never fade.
        if (tag != "Untagged")
        {
            FadeToGrey fade = go.Add<FadeToGrey>();
            fade.rate = 0.5f;
            fade.maxCutoff = 1;
        }
        return interactable;
    }

    /// <summary>The sound of the room while seated, which the interlude plays and stops.</summary>
    static void Ambience(GameObject interlude)
    {
        // The event path comes from the interlude's name: "KitchenWindow" gives
        // ".../SeatedInterludes/KitchenWindowAmbience".
        interlude.Add<FMODUnity.StudioEventEmitter>().Event = "event:/SFX/Non-Player/SeatedInterludes/" + interlude.name + "Ambience";
    }

    /// <summary>A room light whose intensity follows the time of day.</summary>
    static Light HouseLight(string name, GameObject parent)
    {
        Light light = Build.Obj<Light>(name, parent);
        // Range 12 for every house light; the intensity is left for lightingCycles to drive
        // through houseLights.
        light.range = 12;
        lightingCycles.houseLights.Add(light);
        return light;
    }

    /// <summary>A wall clock: hands set to the story time, spun for time-lapses, and its ticking.</summary>
    static ClockHand Clock(string name, GameObject parent, bool spinning)
    {
        ClockHand clock = Build.Obj<ClockHand>(name, parent);
        // The ticking event is named after the clock, so "StudyClock" plays
        // ".../Clocks/StudyClock".
        clock.gameObject.Add<FMODUnity.StudioEventEmitter>().Event = "event:/SFX/Non-Player/Clocks/" + name;
        clock.axis = "z";
        clock.hourHand = Build.Obj(name + "HourHand", clock.gameObject);
        clock.minuteHand = Build.Obj(name + "MinuteHand", clock.gameObject);
        // Only spinning clocks get RecordSpin on their hands, and both start stopped.
        if (spinning)
        {
            RecordSpin hour = clock.hourHand.Add<RecordSpin>();
            RecordSpin minute = clock.minuteHand.Add<RecordSpin>();
            hour.axis = minute.axis = "z";
            hour.run = minute.run = false;
            hour.rate = 30;
            // 360 is twelve times the hour hand's 30, the ratio of a clock face: the minute hand
            // goes round once while the hour hand moves one hour mark.
            minute.rate = 360;
        }
        // Each clock goes into lightingCycles.clocks, spinning or not.
        lightingCycles.clocks.Add(clock);
        return clock;
    }

    /// <summary>The computer and its email screen: inbox buttons, the open email, the cursor and Log out.</summary>
    static GameObject Computer(GameObject parent)
    {
        // The computer stands 1.5 units past the chair on z (60.5 against 59) and 1.3 units
        // higher.
        ComputerEmail computer = Interlude<ComputerEmail>("Computer", parent, "ComputerEmail", 82, -20, 6.3f, 60.5f);
        computer.pauseMenu = pauseMenu;
        computer.gameUI = gameCanvas.GetComponent<Canvas>();
        computer.displayMemories = displayMemories;
        computer.memoryToDisplay = 63;
        computer.FTGobject = FTGObjects.ComputerFTG;
        computer.saveFTG = true;
        // The email canvas has no parent and is created inactive, so the screen stays hidden until
        // it is switched on.
        computer.emails = Build.Obj<Canvas>("ComputerEmails", null, false);
        GameObject screen = computer.emails.gameObject;
        computer.fromText = Build.Text("fromText", screen);
        computer.subjectText = Build.Text("subjectText", screen);
        computer.toText = Build.Text("toText", screen);
        computer.sentText = Build.Text("sentText", screen);
        computer.emailText = Build.Text("emailText", screen);
        // The digital time is a text on the email screen; computerTime is that text's own
        // TextMeshProUGUI, and the digitalClocks list lets lightingCycles reach it.
        DigitalTime time = Build.Text("computerTime", screen).gameObject.Add<DigitalTime>();
        time.computerTime = time.GetComponent<TextMeshProUGUI>();
        lightingCycles.digitalClocks.Add(time);

        // Log out calls the computer's LogOut directly.
        computer.logOut = Build.Button("logOut", screen, computer.LogOut);
        computer.logoutRect = Place(computer.logOut.gameObject, 12, 12, 8, 4);
        for (int i = 0; i < 4; i++)
        {
            // A copy is taken because the for loop shares one i across iterations; lambdas
            // capturing i would all see 4 after the loop ends.
            int email = i;
            Button button = Build.Button("emailButton" + (i + 1), screen, () => computer.UpdateEmailView(email));
            computer.emailButtons.Add(button);
            // The buttons stack down the inbox at x -14 and y 10, 7, 4 and 1, each 8 by 2.
            computer.emailRectTransforms.Add(Place(button.gameObject, -14, 10 - 3 * i, 8, 2));
            // Each label gets an index such as "1-from", "2-subject" or "4-sent", built from the
            // button's 1-based number.
            computer.emailTMPFrom.Add(EmailLabel("inboxFrom" + (i + 1), button.gameObject, (i + 1) + "-from"));
            computer.emailTMPSubject.Add(EmailLabel("inboxSubject" + (i + 1), button.gameObject, (i + 1) + "-subject"));
            computer.emailTMPSent.Add(EmailLabel("inboxSent" + (i + 1), button.gameObject, (i + 1) + "-sent"));
            computer.emailReadIcon.Add(Build.Obj<Image>("emailReadIcon" + (i + 1), button.gameObject));
        }
        // This is the localisation component EmailLabel added to the first "from" label, "1-from".
        computer.computerTextLocalisation = computer.emailTMPFrom[0].GetComponent<ComputerTextLocalisation>();

        computer.computerCursor = screen.Add<ComputerCursor>();
        // The cursor starts as a 1 by 1 image at the screen's origin.
        computer.computerCursor.moveSpeed = 20000;
        computer.computerCursor.cursor = Place(Build.Obj<Image>("computerCursor", screen).gameObject, 0, 0, 1, 1);
        return computer.gameObject;
    }

    static RectTransform Place(GameObject go, float x, float y, float width, float height)
    {
        // The cast throws InvalidCastException on a plain Transform, so Place suits only UI
        // objects, whose transform is a RectTransform.
        RectTransform rect = (RectTransform)go.transform;
        rect.anchoredPosition = new Vector2(x, y);
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }

    static TextMeshProUGUI EmailLabel(string name, GameObject parent, string index)
    {
        TextMeshProUGUI label = Build.Text(name, parent);
        // The label's menuTextIndex selects its localised text, so each label needs a distinct
        // index.
        label.gameObject.Add<ComputerTextLocalisation>().menuTextIndex = index;
        return label;
    }
}
