// Main's debug menu: DebugMenu with its canvas of one button per public method, shown and hidden with M,
// that brings the game to a chapter through SaveManager; the chapter spawns lie in the rooms of MainEffects.
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using Rooms = AudioManager.Rooms;

static partial class Scenes
{
    static partial void MainDebug()
    {
        // its own root object, so that it keeps working while the house is switched off
        DebugMenu debug = Build.Obj<DebugMenu>("Debug");
        debug.canvas = Build.Obj<Canvas>("DebugMenu", debug.gameObject);
        debug.fpc = fpc;
        debug.pauseMenu = pauseMenu;
        debug.testRainScene1Position = RoomCentre(Rooms.Hallway);
        debug.testStudyPosition = RoomCentre(Rooms.Study);
        debug.testMasterBedroomPosition = RoomCentre(Rooms.MasterBedroom);
        debug.testBathroomLoopPosition = RoomCentre(Rooms.Bathroom);
        debug.testSecondBedroomPosition = RoomCentre(Rooms.SecondBedroom);
        debug.testStarmapPosition = RoomCentre(Rooms.SecondBedroom) + new Vector3(2, 0, 2);
        debug.testRainScene2Position = RoomCentre(Rooms.Bathroom) + new Vector3(2, 0, 2);
        debug.testKitchenPosition = RoomCentre(Rooms.Kitchen);
        debug.testTelescopePosition = RoomCentre(Rooms.Study) + new Vector3(2, 0, 2);
        debug.testStudyChessPosition = RoomCentre(Rooms.Study) + new Vector3(-2, 0, 2);
        debug.test70sFlashbackPosition = RoomCentre(Rooms.Kitchen) + new Vector3(2, 0, 2);
        debug.test70sFlashbackStartPosition = RoomCentre(Rooms.Kitchen) + new Vector3(-2, 0, 2);
        debug.testRainScene3Position = RoomCentre(Rooms.DiningRoom);
        debug.testTeacupPosition = RoomCentre(Rooms.DiningRoom) + new Vector3(2, 0, 2);
        debug.testClimaxHallwayPosition = RoomCentre(Rooms.Hallway) + new Vector3(0, 0, 2);
        debug.testLoungePosition = RoomCentre(Rooms.Lounge);
        foreach (MethodInfo method in typeof(DebugMenu).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            Build.Button(method.Name, debug.canvas.gameObject, (UnityAction)method.CreateDelegate(typeof(UnityAction), debug));
    }
}
