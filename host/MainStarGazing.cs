// Star gazing in "Main": the star map, the telescope and the teacup in the house, the three star scenes that
// SceneTransitions switches to (a sky of constellations searched with a lens) and the way back to the house.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

static partial class Scenes
{
    static partial void MainStarGazing()
    {
        Material cloudMaterial = cloudVignette.GetComponent<Image>().material;
        EndStarGazingScene end = Build.Obj<EndStarGazingScene>("EndStarGazingScene");

        // the star map in the second bedroom: the player is pulled to it and the view zooms in
        StarGazing1_StarMap starMap = StarObject<StarGazing1_StarMap>("StarMap", "StarMap", 60, -80, 6, 44);
        starMap.moveToPos = Build.Obj("StarMapMoveTo", mainScene).At(-80, 5.5f, 42);
        starMap.lookAtPos = Build.Obj("StarMapLookAt", mainScene).At(-80, 6, 44);
        starMap.cloudVignette = cloudMaterial;
        Fading(starMap.gameObject);

        // the telescope in the study, and the painting that fades before it; its close-up is rolled level
        StarGazing2_Telescope telescope = StarObject<StarGazing2_Telescope>("Telescope", "Telescope", 61, -90, 6, 20);
        telescope.moveToPos = Build.Obj("TelescopeMoveTo", mainScene).At(-90, 5.5f, 18);
        telescope.lookAtPos = Build.Obj("TelescopeLookAt", mainScene).At(-90, 6, 20);
        telescope.painting = Fading(Build.Obj("StudyPainting", mainScene).At(-88, 6, 21));
        telescope.objectCamera = Build.Obj("TelescopeCloseUp", playerCamera.gameObject);
        telescope.objectCamera.transform.localPosition = new Vector3(0, 0, 0.4f);
        telescope.objectCamera.transform.localEulerAngles = new Vector3(0, 0, 60);
        Fading(telescope.objectCamera).GetComponent<Renderer>().enabled = false;

        // the teacup beside the dinner plate, shown after dinner; turned until its handle faces the player
        MemoryObject teacup = StarObject<MemoryObject>("Teacup", "Teacup", 62, 12, 6, 40, false);
        teacup.objectCamera = Build.Obj("TeacupCloseUp", playerCamera.gameObject);
        teacup.objectCamera.transform.localPosition = new Vector3(0, 0, 0.4f);
        Build.Obj<MeshRenderer>("TeacupCloseUpCup", teacup.objectCamera).enabled = false;

        // the star scenes: the star map's with a magnifier, the telescope's in two parts, the teacup's
        StarGazingScene scene1 = StarScene("StarGazingScene1", end, -6, -6, 1, 3, "event:/Ambience/StargazingScene/FireplaceAmbience",
            new[] { sceneState.CONSTONEBEGIN, sceneState.CONSTONEDURING, sceneState.CONSTONEDURING2 }, 170, 0, 171, 172, 173);
        StarGazingScene scene2 = StarScene("StarGazingScene2", end, 0, 0, 2, 4, "event:/Ambience/StargazingScene/IndiaAmbience",
            new[] { sceneState.CONSTONEBEGIN, sceneState.CONSTONEDURING, sceneState.CONSTTWOBEGIN, sceneState.CONSTTWODURING }, 174, 0, 175, 0, 176, 177, 0, 178, 179);
        StarGazingScene scene3 = StarScene("StarGazingScene3", end, 0, 0, 1, 2, "event:/Ambience/StargazingScene/IndiaAmbience",
            new[] { sceneState.CONSTONEBEGIN, sceneState.CONSTONEDURING }, 180, 0, 181, 0, 182);
        sceneTransitions.starSceneStarMap.Add(scene1.gameObject);
        sceneTransitions.starScene2Objects.Add(scene2.gameObject);
        sceneTransitions.starScene3Objects.Add(scene3.gameObject);
        // their texts follow the text contrast option
        menuParts.text.stargazingOneDisplayMemories = scene1.displayMemories;
        menuParts.text.stargazingTwoDisplayMemories = scene2.displayMemories;
        menuParts.text.stargazingThreeDisplayMemories = scene3.displayMemories;
        sceneTransitions.telescopeScript = telescope;
        sceneTransitions.endStarGazingScene = end;

        end.fpc = fpc;
        end.pauseMenu = pauseMenu;
        end.telescopeScreen = Build.Obj<SpriteRenderer>("telescopeScreen", null, false);
        end.displayMemories = displayMemories;
        end.telescopeFPC = telescope.objectCamera.GetComponent<MeshRenderer>();
        end.teacupFPC = teacup.objectCamera.GetComponentInChildren<MeshRenderer>(true);
        end.cursor = crosshair;
        end.blurScript = playerCamera.GetComponent<BlurOptimized>();
        end.telescopeTag = "Telescope";
        end.telescopeObject = telescope.gameObject;
        end.lc = lightingCycles;
        end.cloudVignette = cloudMaterial;
        end.starMap = starMap;
        end.telescopeScript = telescope;
        end.sceneTransitions = sceneTransitions;
        end.tapRunnningTrigger = startupSettings.tapRunningTrigger;

        // what the end of star gazing shows and closes: the primrose, and the other areas' objects and doors
        end.primrose = Build.Obj("Primrose", mainScene, false);
        Link(() =>
        {
            end.chessboard = Named<Chessboard>("Chessboard").gameObject;
            end.radioTrigger = sceneTransitions.radioTrigger;
            end.whatWasIDoingTrigger = Named<MemoryTrigger>("WhatWasIDoingTrigger").gameObject;
            end.doorStudy = Named<DoorAnimated>("Door-Study");
            end.doorMBedroom = Named<DoorAnimated>("Door-MBedroom");
            end.doorSBedroom = Named<DoorAnimated>("Door-SBedroom");
            end.doorBathroom = Named<DoorAnimated>("Door-Bathroom");
            end.doorKitchen = Named<DoorAnimated>("Door-Kitchen");
        });
    }

    /// <summary>A star-gazing object in the house with its hover label and collider, wired as a memory object.</summary>
    static T StarObject<T>(string name, string tag, int hoverUIIndex, float x, float y, float z, bool active = true) where T : MemoryObject
    {
        GameObject go = Build.Obj(name, mainScene, false).At(x, y, z).Tagged(tag);
        go.Box(1, 1, 1, false);
        go.Add<MeshRenderer>();
        T thing = go.Add<T>();
        thing.hoverUIIndex = hoverUIIndex;
        thing.objectMain = go;
        thing.cursor = crosshair;
        thing.sceneTransitions = sceneTransitions;
        go.SetActive(active);
        return thing;
    }

    /// <summary>A renderer whose colour fades in (FadeToGrey).</summary>
    static FadeToGrey Fading(GameObject go)
    {
        if (go.GetComponent<Renderer>() == null) go.Add<MeshRenderer>();
        FadeToGrey fade = go.Add<FadeToGrey>();
        fade.maxCutoff = 1;
        return fade;
    }

    /// <summary>
    /// A star scene, hidden until SceneTransitions shows it: its camera, a lens (TelescopeMove) at the camera's
    /// centre over a sky of constellations of two stars each, laid out to the right in the order they are searched,
    /// so that holding the look axis sweeps the lens over them; the overlay, compass and magnifier; and
    /// its texts, shown by the DisplayMemories on the same object. texts: memory index lists in the order of
    /// StarGazingScene's part lists (partOneTextPre, partOneTextDuring1, ...), 0 for an empty list.
    /// </summary>
    static StarGazingScene StarScene(string name, EndStarGazingScene end, float lensX, float lensY, int parts, int constellations, string ambience, sceneState[] searchStates, params int[] texts)
    {
        GameObject root = Build.Obj(name, null, false);
        GameObject starCamera = Build.Obj("StarCamera", root).Tagged("MainCamera").At(lensX, lensY, -10);
        starCamera.Add<Camera>();
        StarGazingScene scene = root.Add<StarGazingScene>();
        scene.fisheye = starCamera.Add<Fisheye>();
        scene.starmapScene = name.EndsWith("1");
        scene.telescopeScene = name.EndsWith("2");
        scene.teacupScene = name.EndsWith("3");
        scene.numberOfConstellations = parts;
        scene.StarGazingAmbience = ambience;
        scene.pauseMenu = pauseMenu;
        scene.sceneTransitions = sceneTransitions;
        scene.autosaveIcon = gameCanvas.GetComponentInChildren<AutosaveIcon>();
        scene.endStarGazingScene = end;
        scene.cloudVignette = cloudVignette.GetComponent<Image>().material;
        scene.sky = Build.Obj("Sky", root);
        scene.bringIntoView.Add(scene.sky);
        scene.fadeOverlay = Build.Obj<SpriteRenderer>("fadeOverlay", root);

        TelescopeMove lens = scene.telescopeMove = Build.Obj<TelescopeMove>("Lens", root);
        lens.transform.position = new Vector3(lensX, lensY, 0);
        CircleCollider2D lensCollider = lens.gameObject.Add<CircleCollider2D>();
        lensCollider.isTrigger = true;
        lens.sceneManager = scene;
        lens.sky = scene.sky.transform;
        lens.starParent = Build.Obj("Stars", scene.sky).transform;
        lens.fadeOverlay = scene.fadeOverlay;
        lens.moveSpeed = 2 * Screen.width;
        lens.boundsLeft = lensX - 20;
        lens.boundsRight = lensX + 20;
        lens.boundsBottom = lensY - 20;
        lens.boundsTop = lensY + 20;
        lens.sceneStates.AddRange(searchStates);
        for (int c = 0; c < constellations; c++)
        {
            // stars at 2 and 3, 5 and 6, ... to the right; the lens centres each found constellation at 1.5 times zoom
            float along = 2 + 3 * c;
            GameObject constellation = Build.Obj("Constellation" + (c + 1), lens.starParent.gameObject).Tagged("Constellation" + (c + 1));
            lens.constallations.Add(constellation);
            lens.constellationPositions.Add(new Vector2(lensX - (along + 0.5f) * 1.5f, lensY));
            GameObject[] found = new GameObject[2];
            for (int s = 0; s < 2; s++)
            {
                GameObject star = Build.Obj("Star" + (c + 1) + "_" + (s + 1), constellation).Tagged(constellation.tag);
                star.transform.localPosition = new Vector3(along + s, 0, 0);
                found[s] = Build.Obj("Found", star, false);
                star.Add<CircleCollider2D>().radius = 0.2f;
                star.Add<SpriteRenderer>();
                if (s == 0)
                {
                    StarPulse pulse = star.Add<StarPulse>();
                    pulse.starLights.Add(star.Add<Light>());
                    lens.pulsingStars.Add(star);
                }
            }
            StarLine line = Build.Obj<StarLine>("StarLine", constellation);
            line.gameObject.Add<MeshRenderer>();
            line.star1 = found[0];
            line.star2 = found[1];
        }
        for (int p = 0; p < parts; p++) scene.constellationOutlines.Add(Build.Obj<SpriteRenderer>("Outline" + (p + 1), scene.sky, false));

        // the lens overlay, compass and (star map) magnifier, and the texts before and after each search
        GameObject canvas = Build.Obj("StarCanvas", root);
        canvas.Add<Canvas>();
        scene.overlay = Build.Obj<Image>("lensOverlay", canvas, false).gameObject;
        scene.compass = Build.Obj<Image>("compass", canvas);
        if (scene.starmapScene) scene.overlayMagGlass = Build.Obj<Image>("magnifier", canvas).gameObject;
        DisplayMemories memories = scene.displayMemories = root.Add<DisplayMemories>();
        memories.pauseMenu = pauseMenu;
        memories.voiceOver = root.Add<VoiceOver>();
        memories.starGazingScene = true;
        // read as the text's time counts down from 1 to 0: the text fades out
        memories.fadeOut = AnimationCurve.EaseInOut(0f, 1f, 1f, 0f);
        for (int i = 1; i <= 8; i++)
        {
            scene.textSectionsPre.Add(Build.Text("textPre" + i, canvas).gameObject);
            scene.textSectionsPreHighlight.Add(Build.Text("textPreHighlight" + i, canvas, "", false).gameObject);
            scene.textSectionsPost.Add(Build.Text("textPost" + i, canvas).gameObject);
            scene.textSectionsPostHighlight.Add(Build.Text("textPostHighlight" + i, canvas, "", false).gameObject);
        }
        memories.sectionsA.AddRange(scene.textSectionsPre);
        memories.sectionsHighlight.AddRange(scene.textSectionsPreHighlight);
        // the texts follow the text size option
        foreach (GameObject section in scene.textSectionsPre.Concat(scene.textSectionsPost)) menuParts.text.tmpro_StargazingScenes.Add(section.GetComponent<TextMeshProUGUI>());
        foreach (GameObject section in scene.textSectionsPreHighlight.Concat(scene.textSectionsPostHighlight)) menuParts.text.tmpro_StargazingScenesHighlight.Add(section.GetComponent<TextMeshProUGUI>());
        List<int>[] lists = { scene.partOneTextPre, scene.partOneTextDuring1, scene.partOneTextDuring2, scene.partOneTextDuring3, scene.partOneTextPost,
            scene.partTwoTextPre, scene.partTwoTextDuring1, scene.partTwoTextDuring2, scene.partTwoTextPost };
        for (int i = 0; i < texts.Length; i++)
            if (texts[i] > 0) lists[i].Add(texts[i]);
        return scene;
    }
}
