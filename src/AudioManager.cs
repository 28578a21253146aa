using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using FMOD.Studio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Class that encapsulates FMOD Studio behaviours
/// </summary>
public class AudioManager : MonoBehaviour
{
    /// <summary>Event that links to the firstpersoncontroller trigger event </summary>
    /// <note>Handles action names when SendTrigger is called in firstpersoncontroller</note>
    public delegate void EventTrigger(GameObject gObject);

    public static OutDoorAmbienceManager OutDoorAmbienceManager;

    /// <summary>
    /// Class that holds info about frequency data. Makes the assumption each frequency bin or thresholds has the same amount of frequencies
    /// </summary>
    #region Internal Classes

    #region Spectrum Classes

    public class SpectrumPoint
    {
        /// <summary>Holds amplitude for the associated frequency</summary>
        public float Amplitude;

        /// <summary>Holds Frequency on ON, holds index OFF</summary>
        public float Frequency;

        public SpectrumPoint()
        {
            Frequency = 0;
            Amplitude = 0;
        }

        /// <param name="frequency">Hz in the range 0.0 - 24,000 </param>
        /// <param name="amplitude">DB level of frequency on the spectrum</param>
        public SpectrumPoint(float frequency, float amplitude)
        {
            Frequency = frequency;
            Amplitude = amplitude;
        }
    }

    /// <summary>
    /// Separation of frequency to ensure we can access individual bins as thresholds
    /// </summary>
    public class FrequencyBin
    {
        /// <summary>Threshold for the list of SpectrumPoints in Hz</summary>
        public int Threshold;

        /// <summary> List of SpectrumPoints on the spectrum </summary>
        /// <see cref="SpectrumPoint"/>
        public List<SpectrumPoint> SpectrumPoints;

        /// <summary>
        /// Constructor to assign passed in frequency threshold and a list of SpectrumPoints to one FrequencyBin Class
        /// </summary>
        /// <param name="threshold">float value of a particular frequency threshold</param>
        public FrequencyBin(int threshold, List<SpectrumPoint> spectrumpoints)
        {
            SpectrumPoints = spectrumpoints;
            Threshold = threshold;
        }

        /// <summary>
        /// Constructor to assign passed in frequency threshold to one FrequencyBin Class
        /// </summary>
        /// <param name="threshold">float value of a particular frequency threshold</param>
        public FrequencyBin(int threshold)
        {
            SpectrumPoints = new List<SpectrumPoint>();
            Threshold = threshold;
        }

        /// <summary>
        /// Returns the enumerator for the spectrumPoints allowing us to foreach the FrequencyBin class
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new CustomEnumeration.ObjectEnumerator(SpectrumPoints.ToArray());
        }
    }

    public class ChannelSpectrum
    {
        public List<FrequencyBin> FrequencyBins;

        public ChannelSpectrum()
        {
            FrequencyBins = new List<FrequencyBin>();
        }

        public ChannelSpectrum(List<FrequencyBin> bins)
        {
            FrequencyBins = bins;
        }

        public IEnumerator GetEnumerator()
        {
            return new CustomEnumeration.ObjectEnumerator(FrequencyBins.ToArray());
        }
    }

    public class Spectrum
    {
        public List<ChannelSpectrum> Channels;

        public Spectrum()
        {
            Channels = new List<ChannelSpectrum>();
        }

        public Spectrum(List<ChannelSpectrum> channelSpectrums)
        {
            Channels = channelSpectrums;
        }

        public IEnumerator GetEnumerator()
        {
            return new CustomEnumeration.ObjectEnumerator(Channels.ToArray());
        }
    }

    #endregion

    #endregion

    /// <summary>Enum to set the buffer size for FFT calculations.</summary>
    public enum BufferSize
    {
        /// <summary>128 sample analysis window size.</summary>
        I128 = 128,
        /// <summary>256 sample analysis window size.</summary>
        I256 = 256,
        /// <summary>512 sample analysis window size.</summary>
        I512 = 512,
        /// <summary>1024 sample analysis window size.</summary>
        I1024 = 1024,
        /// <summary>2048 sample analysis window size.</summary>
        I2048 = 2048,
        /// <summary>4096 sample analysis window size.</summary>
        I4096 = 4096,
        /// <summary>8192 sample analysis window size.</summary>
        I8192 = 8192,
        /// <summary>16384 sample analysis window size.</summary>
        I16384 = 16384
    }

    /// <summary>List of all VCA's present in fmod bank </summary>
    public enum VCA
    {
        MasterVCA
    }

    /// <summary>List of all possible banks defined in FMOD Studio </summary>
    public enum Banks
    {
        Master,
        Garden,
    }

    /// <summary>
    /// Enum regarding how many oscillators are in an FMOD Studio dsp bank
    /// </summary>
    public enum OscillatorType
    {
        sine,
        square,
        sawup,
        sawdown,
        triangle,
        noise
    }

    /// <summary>
    /// List of busial busses defined in FMOD Studio 
    /// </summary>
    public enum Busses
    {
        Master,
        Dialogue,
        Ambience,
        SFX,
        Music, 
        BlackHoleRug,
        GardenSFX,
    }

    /// <summary>
    /// Names and enums of all events associated with this game title 
    /// </summary>
    public enum Events
    {
        None,
        //Music
        DylansTheme,
        MenuMusic,
        InterludeMusic,
        CreditsMusic,
        HallwayMusic,
        Programme3D,
        LoungeRecordPlayer,
        LoungeRecordPlayerMusic,
        AnimProgramme2D,

        //Dialogue
        StartTryingDialogue,
        ArgumentPart2,
        FinalDialogue,
        MariaVoicemailReplay,

        //Non Players - Doors
        DoorHandle,
        DoorSwingOpen,
        DoorSwingClose,
        SlideDoor,

        //Player
        PlayerFootsteps,

        //Non Players - Lightswitches
        MediumRoomLightswitch,
        TableLampSwitchNormal,
        LightPull,

        //Non-Player - Drawers
        DresserDrawerOpen,
        DresserDrawerClose,

        //Non-Player - Memories
        BasicMemory,
        BlackHoleRug,

        //Non-Player - Misc
        Radio,
        PlaygroundAmbience,
        NeedleSkip,
        CarCrash,

        //Non-Player - Kitchen
        FridgeDoorOpen,
        FridgeDoorClose,
        KitchenCupboardOpen,
        KitchenCupboardClose,

        //Player - Sitting
        SitDownFloor,
        StandUpFloor,
        SitDownChair,
        StandUpChair,
        SitDownSofa,
        StandUpSofa,

        //Non-Player - Computer
        LogOn,
        LogOff,
        MouseClick,

        //Non-Player - Toilet Loop
        ToiletLoop,
        ToiletLoopEnd,

        //Non-Player - Sitar 
        Sitar,

        //Non-Player - PianoNotes
        PianoNotes,

        //Stargazing Events
        StarFound,
        StarFoundIndiaLayer,
        ConstellationFound,
        Searching,
        MagnifierIn,
        MagnifierOut,

        //Stargazing Ambience
        IndiaAmbience,
        FireplaceAmbience,

        //Rain Scene Ambience
        UmbrellaRainScene,
        CafeRainScene,

        //Indoor Ambience
        PartyAmbience,

        //Meet Breakfast Ambience
        BreakfastRainScene,

        //Room Tone
        RoomNoise,
    }

    /// <summary>List of all snapshots defined in FMOD Studio </summary>
    public enum Snapshots
    {
        None,
        Pause,
        AmbienceOff,
        BlackHoleRug,
        ProgrammeInteraction,
        Programme3dOcclusionLeft,
        Programme3dOcclusionRight,
        BikeOcclusionLeft,
        BikeOcclusionRight,
        TapRunningOcclusionLeft,
        TapRunningOcclusionRight,
        MariaVoicemailOcclusionLeft,
        MariaVoicemailOcclusionRight,
        SeatedInterlude,
        RadioOcclusionLeft,
        RadioOcclusionRight,
        Stargazing,
        RainScene,
        ToiletLoop,
        TurnKitchenClockDown,
    }

    /// <summary>List of all rooms that have a reverb zone snapshot in FMOD Studio</summary>
    public enum Rooms
    {
        Porch,
        MasterBedroom,
        Hallway,
        Bathroom,
        Study,
        Kitchen,
        Lounge,
        Cupboard,
        SecondBedroom,
        DiningRoom,
    }

    /// <summary>
    /// Holds the enum for the current room the player is in. Persists for the entirety program
    /// </summary>
    public Rooms currentRoom;

    /// <summary>Holds the timeline position for the room (scene) the Music2d theme instance is playing in</summary>
    public float MenuMusicTimelinePos;

    /// <summary>Holds the timeline position for the LoungeRecordPlayer instance </summary>
    public float LoungeRecordPlayerTimelinePos;

    #region Cached_EventInstances

    /// <summary> Reference to the dylans theme event instance </summary>
    public EventInstance MenuMusic;
    /// <summary> Reference to the Programme 3d event instance </summary>
    public EventInstance Programme3d;
    /// <summary> Reference to the StarGazingAmbience event instance </summary>
    public EventInstance StarGazingAmbience;
    /// <summary> Reference to the ConstellationFound one-shot event instance </summary>
    public EventInstance ConstellationFound;
    /// <summary> Reference to the looping searching inside game object event instance </summary>
    public EventInstance Searching;
    /// <summary> Reference to the black hole rug event instance </summary>

    public EventInstance BlackHoleRug;
    /// <summary> Reference to the interlude dialogue event instance </summary>
    public EventInstance InterludeMusic;
    /// <summary> Reference to the radio event event instance </summary>
    public EventInstance Radio;
    /// <summary> Reference to the maria voicemail dialogue event id </summary>
    public EventInstance MariaVoicemail;
    /// <summary> Reference to the argument part 1 dialogue event id </summary>
    public EventInstance Argument;
    /// <summary> Reference to the been sat down too long sound effect event id </summary>
    public EventInstance SeatedInterludeEnd;
    /// <summary> Reference to final 70s track event id </summary>
    public EventInstance Dylan70s;
    /// <summary> Reference to the playground amb event id </summary>
    public EventInstance PlaygroundAmbience;
    /// <summary> Reference to the start trying dialogue event id </summary>
    public EventInstance StartTryingDialogue;
    /// <summary> Reference to the Hallway amb event instance id </summary>
    public EventInstance HallwayMusic;
    /// <summary> Reference to the RainSceneAudio event inst </summary>
    public EventInstance RainSceneAudio;
    /// <summary> Reference to the Party Ambience inst </summary>
    public EventInstance PartyAmbience;
    /// <summary> Reference to the LoungeRecordPlayer event instance</summary>
    public EventInstance LoungeRecordPlayer;
    /// <summary> Reference to the LoungeRecordPlayerMusic event instance</summary>
    public EventInstance LoungeRecordPlayerMusic;
    /// <summary> Reference to the needle skip event instance</summary>
    public EventInstance NeedleSkip;
    /// <summary> Reference to the car crash event instance</summary>
    public EventInstance CarCrash;
    /// <summary> Reference to room noise event instance</summary>
    public EventInstance RoomNoise;
    /// <summary> Reference to sitar event instance</summary>
    public EventInstance Sitar;
    /// <summary> Reference to piano notes event instance</summary>
    public EventInstance PianoNotes;
    /// <summary>
    /// Single instance for maria voicemail invoked twice
    /// </summary>
    public EventInstance MariaVoicemailReplay;

    #region Toilet
    //Toilet
    public EventInstance ToiletLoopAudio;
    public EventInstance ToiletLoopEnd;
    #endregion
    #endregion

    #region Snapshots
    /// <summary> Reference to the star gazing snapshot </summary>
    public EventInstance StarGazingSnapshot;
    /// <summary>
    /// Reference to the rainsceneaudio snapshot
    /// </summary>
    public EventInstance RainSceneSnapshot;
    public EventInstance ToiletLoopSnapshot; //reference for 'ToiletLoopSnapshot'
    #endregion
    //Objects
    /// <summary> All the available instances of the radio object to be transformed around the scene </summary>
    public Transform[] radioObjects;

    /// <summary> Transform component for party ambience </summary>
    public Transform PartyAmbienceTransform;

    //Audio GameObjects
    /// <summary> find the camera object in the scene </summary>
    public GameObject MainCamera;

    /// <summary>
    /// Static instance of the audiomanager; There should only ever be one initiated across the whole program
    /// </summary>
    public static AudioManager instance = null;

    #region Compiler_Constant_Data
    /// <summary>
    /// Handles converting from VCA enum comparison into full fmod studio vca path
    /// </summary>
    Dictionary<int, string> m_VCADict = new Dictionary<int, string>
    {
        { (int)VCA.MasterVCA, "vca:/mastervca" },
    };

    /// <summary>
    /// Handles converting from Busses enum comparison into full fmod studio bus path
    /// </summary>
    Dictionary<int, string> m_BusPathDict = new Dictionary<int, string>
    {
        { (int)Busses.Master, "bus:/Master" },
        { (int)Busses.Ambience, "bus:/Master/Main/Ambience" },
        { (int)Busses.Dialogue, "bus:/Master/Main/Dialogue" },
        { (int)Busses.SFX, "bus:/Master/Main/SFX" },
        { (int)Busses.Music, "bus:/Master/Main/Music" },
        { (int)Busses.BlackHoleRug, "bus:/Master/Main/BlackHoleRug" },
        { (int)Busses.GardenSFX, "bus:/Master/Main/SFX/Non-Player/Garden" }
    };

    /// <summary>
    /// Handles converting from banks enum comparison into full bank path
    /// </summary>
    Dictionary<int, string> m_BankPathDict = new Dictionary<int, string>
    {
        {(int) Banks.Master, "bank:/Master Bank"},
        {(int) Banks.Garden, "bank:/Garden"}
    };


    /// <summary>
    /// Handles converting from Events enum comparison into full fmod studio event path
    /// </summary>
    Dictionary<int, string> m_EventPathsDict = new Dictionary<int, string>
    {
        // Populate with all the events needed 
        // Add enum name, no need to add assetname prefix , corresponding fmod event path/event ref (strings)
        // Click the resource and check the events path is what you expect 
        //music events
        { (int) Events.DylansTheme, "event:/Music/Music2D/DylanTheme"},
        { (int) Events.MenuMusic, "event:/Music/Music2D/MenuMusic"},
        { (int) Events.InterludeMusic, "event:/Music/Music2D/SeatedInterludes/BitterSweet"},
        { (int) Events.CreditsMusic, "event:/Music/Music2D/CreditsMusic"},
        { (int) Events.HallwayMusic, "event:/Music/Music2D/FinalHallwayScene/HallwayMusic"},
        { (int) Events.Programme3D, "event:/Music/Music3D/Programme" },
        { (int) Events.LoungeRecordPlayer, "event:/Music/Music3D/LoungeRecordPlayer"},
        { (int) Events.LoungeRecordPlayerMusic, "event:/Music/Music3D/LoungeRecordPlayerMusic"},
        { (int) Events.AnimProgramme2D, "event:/Music/AudioAnimations/AnimProgramme2D"},

        // dialogue events
        { (int) Events.StartTryingDialogue, "event:/Dialogue/StartTrying"},
        { (int) Events.ArgumentPart2, "event:/Dialogue/Argument Part 2"},
        { (int) Events.FinalDialogue, "event:/Dialogue/Voiceover/070_00"},
        { (int) Events.MariaVoicemailReplay, "event:/Dialogue/MariaVoicemailReplay"},

        // sound effects
        // Non-Player - House Interation - Doors
        { (int) Events.DoorHandle, "event:/SFX/Non-Player/House Interaction/Doors/DoorHandle"},
        { (int) Events.DoorSwingOpen, "event:/SFX/Non-Player/House Interaction/Doors/DoorSwingOpen"},
        { (int) Events.DoorSwingClose, "event:/SFX/Non-Player/House Interaction/Doors/DoorSwingClose"},
        { (int) Events.SlideDoor, "event:/SFX/Non-Player/House Interaction/Doors/SlideDoor"},
        // Player
        { (int) Events.PlayerFootsteps, "event:/SFX/Player/PlayerFootsteps"},
        // Non-Player - House Interaction - Lightswitches
        { (int) Events.LightPull, "event:/SFX/Non-Player/House Interaction/Lightswitches/LightPull"},
        { (int) Events.MediumRoomLightswitch, "event:/SFX/Non-Player/House Interaction/Lightswitches/MediumRoomLightswitch"},
        { (int) Events.TableLampSwitchNormal, "event:/SFX/Non-Player/House Interaction/Lightswitches/TableLampSwitchNormal"},
        // Non-Player - House Interaction - Drawers
        { (int) Events.DresserDrawerOpen, "event:/SFX/Non-Player/House Interaction/Drawers/DresserDrawerOpen"},
        { (int) Events.DresserDrawerClose, "event:/SFX/Non-Player/House Interaction/Drawers/DresserDrawerClose"},
        // Non-Player - Memories
        { (int) Events.BasicMemory, "event:/SFX/Non-Player/Memories/Basic"},
        { (int) Events.BlackHoleRug, "event:/SFX/Non-Player/BlackHoleRug"},
        // Non-Player - Miscellaneous
        { (int) Events.Radio, "event:/SFX/Non-Player/Radio"},
        { (int) Events.PlaygroundAmbience, "event:/SFX/Non-Player/SeatedInterludes/Kitchen/PlaygroundAmbience"},
        { (int) Events.NeedleSkip, "event:/SFX/Non-Player/NeedleSkip"},
        { (int) Events.FridgeDoorOpen, "event:/SFX/Non-Player/House Interaction/Doors/Fridge Door Open"},
        { (int) Events.FridgeDoorClose, "event:/SFX/Non-Player/House Interaction/Doors/Fridge Door Close"},
        { (int) Events.KitchenCupboardOpen, "event:/SFX/Non-Player/House Interaction/Doors/KitchenCupboardOpen"},
        { (int) Events.KitchenCupboardClose, "event:/SFX/Non-Player/House Interaction/Doors/KitchenCupboardClose"},
        // Player - Movement - Sitting
        { (int) Events.SitDownFloor, "event:/SFX/Player/SitDownFloor"},
        { (int) Events.StandUpFloor, "event:/SFX/Player/StandUpFloor"},
        { (int) Events.SitDownChair, "event:/SFX/Player/SitDownChair"},
        { (int) Events.StandUpChair, "event:/SFX/Player/StandUpChair"},
        { (int) Events.SitDownSofa, "event:/SFX/Player/SitDownSofa"},
        { (int) Events.StandUpSofa, "event:/SFX/Player/StandUpSofa"},
        // Non-Player - House Interaction - Computer
        { (int) Events.LogOn, "event:/SFX/Non-Player/House Interaction/Computer/LogOn"},
        { (int) Events.LogOff, "event:/SFX/Non-Player/House Interaction/Computer/LogOff"},
        { (int) Events.MouseClick, "event:/SFX/Non-Player/House Interaction/Computer/MouseClick"},
        // Toilet
        { (int) Events.ToiletLoop, "event:/SFX/Non-Player/ToiletLoop" },
        { (int) Events.ToiletLoopEnd, "event:/SFX/Non-Player/ToiletLoopEnd"},
        // Non-Player - Sitar
        { (int) Events.Sitar, "event:/SFX/Non-Player/House Interaction/Sitar" },
        // Non-Player - PianoNotes
        { (int) Events.PianoNotes, "event:/SFX/Non-Player/PianoNotes" },
        // star gazing
        {(int) Events.StarFound, "event:/SFX/Non-Player/StarGazing/StarFound"},
        {(int)Events.StarFoundIndiaLayer, "event:/SFX/Non-Player/StarGazing/StarFoundIndiaLayer"},
        { (int) Events.ConstellationFound, "event:/SFX/Non-Player/StarGazing/ConstellationFound"},
        { (int) Events.Searching, "event:/SFX/Non-Player/StarGazing/Searching"},
        { (int) Events.MagnifierIn, "event:/SFX/Non-Player/StarGazing/MagnifierIn"},
        { (int) Events.MagnifierOut, "event:/SFX/Non-Player/StarGazing/MagnifierOut"},
        //star gazing ambience
        { (int)Events.IndiaAmbience, "event:/Ambience/StargazingScene/IndiaAmbience"},
        { (int)Events.FireplaceAmbience, "event:/Ambience/StargazingScene/FireplaceAmbience"},
        //rain scene ambience
        { (int)Events.UmbrellaRainScene, "event:/Ambience/Rain Scenes/Umbrella"},
        { (int)Events.CafeRainScene, "event:/Ambience/Rain Scenes/Cafe"},
        // scene 3 party
        { (int) Events.PartyAmbience, "event:/Ambience/Indoor Ambience/Party Ambience"},
        // scene 6 kitchen (Dylan Kitchen Meet Breakfast )
        { (int) Events.BreakfastRainScene, "event:/Ambience/Rain Scenes/Breakfast"},
        // room tone
        { (int) Events.RoomNoise, "event:/Ambience/Indoor Ambience/RoomNoise"},
    };

    /// <summary>
    /// Handles converting from Snapshot enum comparison into full fmod studio snaphsot path
    /// </summary>
    readonly Dictionary<int, string> m_SnapshotDict = new Dictionary<int, string>
    {
        { (int) Snapshots.None, string.Empty },
        { (int) Snapshots.ProgrammeInteraction, "snapshot:/Programme3dInteraction"},
        { (int) Snapshots.Programme3dOcclusionLeft, "snapshot:/Occlusion/Programme3dOcclusionLeft"},
        { (int) Snapshots.Programme3dOcclusionRight, "snapshot:/Occlusion/Programme3dOcclusionRight"},
        { (int) Snapshots.BikeOcclusionLeft, "snapshot:/Occlusion/BikeOcclusionLeft"},
        { (int) Snapshots.BikeOcclusionRight, "snapshot:/Occlusion/BikeOcclusionRight"},
        { (int) Snapshots.TapRunningOcclusionLeft, "snapshot:/Occlusion/TapRunningOcclusionLeft"},
        { (int) Snapshots.TapRunningOcclusionRight, "snapshot:/Occlusion/TapRunningOcclusionRight"},
        { (int) Snapshots.MariaVoicemailOcclusionLeft, "snapshot:/Occlusion/MariaOcclusionLeft"},
        { (int) Snapshots.MariaVoicemailOcclusionRight, "snapshot:/Occlusion/MariaOcclusionRight"},
        { (int) Snapshots.RadioOcclusionLeft, "snapshot:/Occlusion/RadioOcclusionLeft"},
        { (int) Snapshots.RadioOcclusionRight, "snapshot:/Occlusion/RadioOcclusionRight"},
        { (int) Snapshots.Pause, "snapshot:/State/Pause"},
        { (int) Snapshots.BlackHoleRug, "snapshot:/State/BlackHoleRug"},
        { (int) Snapshots.SeatedInterlude, "snapshot:/State/SeatedInterlude"},
        { (int) Snapshots.Stargazing, "snapshot:/State/Stargazing"},
        { (int) Snapshots.RainScene, "snapshot:/State/RainScene"},
        { (int) Snapshots.ToiletLoop, "snapshot:/State/ToiletLoop"},
        { (int) Snapshots.TurnKitchenClockDown, "snapshot:/TurnKitchenClockDown"}
    };

    public Dictionary<IntPtr, uint> eventInstanceLoopEndPointsDict = new Dictionary<IntPtr, uint>();

    /// <summary>
    /// Handles converting from Room enum comparison into full fmod studio snapshot path
    /// </summary>
    readonly Dictionary<int, string> m_ReverbZoneDict = new Dictionary<int, string>
    {
        { (int)Rooms.Porch, "snapshot:/ReverbZones/Porch"},
        { (int)Rooms.MasterBedroom, "snapshot:/ReverbZones/MasterBedroom"},
        { (int)Rooms.Hallway, "snapshot:/ReverbZones/Hallway"},
        { (int)Rooms.Bathroom, "snapshot:/ReverbZones/Bathroom"},
        { (int)Rooms.Cupboard, "snapshot:/ReverbZones/Cupboard"},
        { (int)Rooms.Kitchen, "snapshot:/ReverbZones/Kitchen"},
        { (int)Rooms.Lounge, "snapshot:/ReverbZones/Lounge"},
        { (int)Rooms.Study, "snapshot:/ReverbZones/Study"},
        { (int)Rooms.SecondBedroom, "snapshot:/ReverbZones/SecondBedroom"},
        {(int) Rooms.DiningRoom, "snapshot:/ReverbZones/DiningRoom"}
    };

    /// <summary>
    /// Handles any Memory list
    /// </summary>
    List<string> m_MemoryList = new List<string>
    {
        "Umbrella",
        "Trophy"
    };

    /// <summary>
    /// Frequency thresholds per event used for spectrum analysis
    /// </summary>
    Dictionary<int, int[]> m_thresholdArrays = new Dictionary<int, int[]>()
    {
        {
            (int)Events.AnimProgramme2D, new int[] { 160, 2700, 20000 }
        }
    };

    Dictionary<int, int> m_FadeToGreyMaxCutoffs = new Dictionary<int, int>()
    {
        { (int)Events.Programme3D, 1340 },
        { (int)Events.LoungeRecordPlayer, 1340 }
    };

    #endregion
    #region Monobehaviours

    /// <summary>
    /// Prepare AudioManager as a singleton 
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);
    }

    private void OnEnable()
    {
        CustomEventManager.OnPlayerMove += UpdateOcclusionSpherePositions;
    }

    private void OnDisable()
    {
        CustomEventManager.OnPlayerMove -= UpdateOcclusionSpherePositions;
    }

    /// <summary>
    /// Instantiate all key fmod event instances
    /// </summary>
    void Start()
    {
        // Set default values for cached variables
        GetOcclusionSpheres();
        UpdateOcclusionSpherePositions();
        MenuMusicTimelinePos = 0f;
        LoungeRecordPlayerTimelinePos = 0f;

        BlackHoleRug = CreateEventInstance(Events.BlackHoleRug);
        InterludeMusic = CreateEventInstance(Events.InterludeMusic);
        if (SceneManager.GetActiveScene().name == "Main")
            SetRadioObject(0);
    }

    private OcclusionSphere[] occlusionSpheres;
    public Vector3[] occlusionSpherePositions;

    public void GetOcclusionSpheres()
    {
        occlusionSpheres = Camera.main.GetComponentsInChildren<OcclusionSphere>();
    }

    void UpdateOcclusionSpherePositions()
    {
        try
        {
            if (occlusionSpheres.Length > 0 && occlusionSpheres[0] != null)
                occlusionSpherePositions = occlusionSpheres.Select(o => o.transform.position).ToArray();
            else
                GetOcclusionSpheres();

        }
        catch (IndexOutOfRangeException) { }
    }

    /// <summary>
    /// Success if eventInstance path matches the Events enum passed in 
    /// </summary>
    /// <param name="instance">Event instance passed in to compare to</param>
    /// <param name="eventName">Enum which contains a corresponding event path to check against</param>
    /// <returns>A boolean of true if paths match</returns>
    public bool IsMatchingEvent(EventInstance instance, Events eventName)
    {
        string expectedPath;
        m_EventPathsDict.TryGetValue((int)eventName, out expectedPath);
        instance.getDescription(out EventDescription desc);
        string path;
        desc.getPath(out path);
        return expectedPath == path;
    }

    /// <summary>
    /// Stop all events on the master bus, allowing them to fade out
    /// </summary>
    public void StopAllEvents()
    {
        FMODUnity.RuntimeManager.StudioSystem.getBus(GetBusPath(Busses.Master), out var bus);
        bus.stopAllEvents(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
    }

    public void StopAllButMusic()
    {
        StopSFX(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        StopDialogue();
        StopAmbience(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        StopBlackHoleRugBus(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
    }

    public void StopBlackHoleRugBus(FMOD.Studio.STOP_MODE stopMode)
    {
        FMODUnity.RuntimeManager.StudioSystem.getBus(GetBusPath(Busses.BlackHoleRug), out var bus);
        bus.stopAllEvents(stopMode);
    }

    public void StopAllEventsOnBus(Busses busEnum, FMOD.Studio.STOP_MODE stopMode)
    {
        FMODUnity.RuntimeManager.StudioSystem.getBus(GetBusPath(busEnum), out var bus);
        bus.stopAllEvents(stopMode);
    }

    /// <summary>
    /// Gets the bus assgined in FMOD and stops all events
    /// </summary>
    public void StopSFX(FMOD.Studio.STOP_MODE stopMode)
    {
        FMODUnity.RuntimeManager.StudioSystem.getBus(GetBusPath(Busses.SFX), out var bus);
        bus.stopAllEvents(stopMode);
    }

    /// <summary>
    /// Gets the bus assgined in FMOD and stops all events
    /// </summary>
    public void StopDialogue()
    {
        FMODUnity.RuntimeManager.StudioSystem.getBus(GetBusPath(Busses.Dialogue), out var bus);
        bus.stopAllEvents(FMOD.Studio.STOP_MODE.IMMEDIATE);
    }

    /// <summary>
    /// Gets the bus assgined in FMOD and stops all events
    /// </summary>
    public void StopAmbience(FMOD.Studio.STOP_MODE stopMode)
    {
        FMODUnity.RuntimeManager.StudioSystem.getBus(GetBusPath(Busses.Ambience), out var bus);
        bus.stopAllEvents(stopMode);
    }

    /// <summary> Pause or unpause a bus in the project </summary>
    public void SetPauseBus(string busPath, bool pause)
    {
        FMODUnity.RuntimeManager.StudioSystem.getBus(busPath, out var bus);
        bus.setPaused(pause);
    }

    /// <summary>Return the bus path as assigned in the enum comparison dict</summary>
    public string GetBusPath(Busses bus)
    {
        try
        {
            string path;
            m_BusPathDict.TryGetValue((int)bus, out path);
            return path;
        }
        catch (NullReferenceException)
        {
            return string.Empty;
        }
    }

    /// <summary>Return the bank path as assigned in the enum comparison dict</summary>
    public string GetBankPath(Banks bank)
    {
        try
        {
            string path;
            m_BankPathDict.TryGetValue((int)bank, out path);
            return path;
        }
        catch (NullReferenceException)
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Obsolete, use generic create event instance with path string parameter
    /// </summary>
    /// <param name="eventName">Event name to return event instance</param>
    public EventInstance CreateEventInstance(Events eventName)
    {
        m_EventPathsDict.TryGetValue((int)eventName, out string eventPath);
        return CreateEventInstance(eventPath);
    }

    /// <summary>
    /// Getter for event instances
    /// </summary>
    /// <param name="path">Specific event path as string, found in m_EventPathsDict</param>
    /// <returns>A referenceable EventInstance type</returns>
    public EventInstance CreateEventInstance(string path)
    {
        var eventInstance = FMODUnity.RuntimeManager.CreateInstance(path);
        FMODUnity.RuntimeManager.StudioSystem.flushCommands();
        return eventInstance;
    }

    public void SetRadioObject(int index)
    {
        // The radio event is attached to a transform RadioObject, need to update its position
        Attach(Radio, radioObjects[index]);
    }

    /// <summary>
    /// Returns number of event instance playing
    /// </summary>
    /// <param name="eventName">Event name to check number of instances occuring</param>
    public int GetNumEventInstances(Events eventName)
    {
        int numInstances;
        string eventPath;
        EventDescription eventDesc;
        try
        {
            m_EventPathsDict.TryGetValue((int)eventName, out eventPath);
        }
        catch (ArgumentNullException)
        {
            return 0;
        }

        FMODUnity.RuntimeManager.StudioSystem.getEvent(eventPath, out eventDesc);
        ErrorCheck(eventDesc.getInstanceCount(out numInstances));
        return numInstances;
    }

    /// <summary>
    /// Returns true or false regarding if instance exists, needed because possible without publishing some event instance (not playing like the AnimProgramme2D)
    /// </summary>
    /// <param name="eventName">ProgrammeVideo.Occurred event to check there is clip playing</param>
    public bool CheckEventInstanceExists(Events eventName)
    {
        m_EventPathsDict.TryGetValue((int)eventName, out string eventPath);
        EventDescription eventDesc;
        EventInstance[] eventInstances;
        ErrorCheck(FMODUnity.RuntimeManager.StudioSystem.getEvent(eventPath, out eventDesc));
        ErrorCheck(eventDesc.getInstanceList(out eventInstances));
        return eventInstances.Length > 0;
    }

    /// <summary>
    /// Gets the Event Instance, useful to check properties prior to branching
    /// </summary>
    /// <param name="eventName">A generic event type to reference</param>
    /// <returns>Returns the eventInstance from a list of event instances, or one with no handle when there is none</returns>
    public EventInstance GetEventInstance(Events eventName)
    {
        m_EventPathsDict.TryGetValue((int)eventName, out string eventPath);
        EventDescription eventDesc;
        EventInstance[] eventInstances;
        ErrorCheck(FMODUnity.RuntimeManager.StudioSystem.getEvent(eventPath, out eventDesc));
        ErrorCheck(eventDesc.getInstanceList(out eventInstances));
        return eventInstances.Length > 0 ? eventInstances[0] : new EventInstance();
    }

    /// <summary>
    /// Returns the player state of a current event instance
    /// </summary>
    /// <param name="eventName">Event name to get EventInstance of in order to retrieve player state</param>
    public PLAYBACK_STATE GetEventInstanceState(Events eventName)
    {
        m_EventPathsDict.TryGetValue((int)eventName, out string eventPath);
        EventDescription eventDesc;
        EventInstance[] eventInstances;
        PLAYBACK_STATE state;
        ErrorCheck(FMODUnity.RuntimeManager.StudioSystem.getEvent(eventPath, out eventDesc));
        ErrorCheck(eventDesc.getInstanceList(out eventInstances));
        if (eventInstances.Length == 0)
            return PLAYBACK_STATE.STOPPED;
        ErrorCheck(eventInstances[0].getPlaybackState(out state));
        return state;
    }

    /// <summary>
    /// Returns the player state of a current event instance
    /// </summary>
    /// <param name="instance">Event instance to retrieve player state of</param>
    public PLAYBACK_STATE GetEventInstanceState(EventInstance instance)
    {
        PLAYBACK_STATE state;
        ErrorCheck(instance.getPlaybackState(out state));
        return state;
    }

    /// <summary>
    /// Success is event is playing - checks its player state
    /// </summary>
    /// <param name="eventName">Event name to check being playing</param>
    /// <returns>True or false regarding an event current state</returns>
    public bool IsEventPlaying(Events eventName)
    {
        return GetNumEventInstances(eventName) > 0;
    }

    /// <summary>
    /// Success is event is playing - checks its player state
    /// </summary>
    /// <param name="instance">Event instance to check being playing</param>
    /// <returns>True or false regarding an event current state</returns>
    public bool IsEventPlaying(EventInstance instance)
    {
        PLAYBACK_STATE state;
        instance.getPlaybackState(out state);
        return (state == PLAYBACK_STATE.STARTING) || (state == PLAYBACK_STATE.PLAYING) || (state == PLAYBACK_STATE.STOPPING);
    }

    /// <summary>
    /// Method to transition back to main menu from within the first person controller
    /// </summary>
    public void ExitToMainMenu()
    {
        StopAllEvents();
        // set music pause paramenter to main menu
        MenuMusic.setParameterValue("Pause", 10f);
        Programme3d.release();
        Programme3d.clearHandle();
    }

    /// <summary>
    /// True or False based on an event being paused
    /// </summary>
    /// <param name="eventName">Event name to check bool state of</param>
    public bool IsEventPaused(Events eventName)
    {
        EventInstance eventInstance = GetEventInstance(eventName);
        return IsEventPaused(eventInstance);
    }

    /// <summary>
    /// True or False based on an event being paused
    /// </summary>
    /// <param name="eventInstance">Event instance to check bool state of</param>
    public bool IsEventPaused(EventInstance eventInstance)
    {
        eventInstance.getPaused(out bool paused);
        return paused;
    }

    /// <summary>Returns a float in seconds regarding timelineposition. Grab the event instance in real time</summary>
    /// <param name="eventName">Event name in AudioManager.Events enum</param>
    public float GetEventTimeLinePosition(Events eventName)
    {
        string eventPath;
        EventDescription eventDesc;
        EventInstance[] eventInstances;
        try
        {
            m_EventPathsDict.TryGetValue((int)eventName, out eventPath);
        }
        catch (ArgumentNullException)
        {
            return 0;
        }

        FMODUnity.RuntimeManager.StudioSystem.getEvent(eventPath, out eventDesc);
        ErrorCheck(eventDesc.getInstanceList(out eventInstances));
        if (eventInstances.Length == 0)
            return 0;
        return GetEventTimeLinePosition(eventInstances[0]);
    }

    /// <summary>
    /// Convert Miliseconds from fmod into .xx seconds for unity to use
    /// </summary>
    public float GetEventTimeLinePosition(EventInstance eventInstance)
    {
        ErrorCheck(eventInstance.getTimelinePosition(out var timelinePos));
        return (timelinePos / 1000f);
    }

    /// <summary>
    /// Assigns an event timelinepos
    /// </summary>
    /// <param name="eventName">Event name in AudioManager.Events enum</param>
    /// <param name="timelinePos">Timeline position in seconds</param>
    public void SetEventTimeLinePosition(Events eventName, float timelinePos)
    {
        string eventPath = GetEventPath(eventName);
        EventDescription eventDesc;
        EventInstance[] eventInstances;
        FMODUnity.RuntimeManager.StudioSystem.getEvent(GetEventPath(eventName), out eventDesc);
        ErrorCheck(eventDesc.getInstanceList(out eventInstances));
        if (eventInstances.Length > 0)
            SetEventTimeLinePosition(eventInstances[0], timelinePos);
    }

    public uint GetEventInstanceLoopEndPoint(EventInstance eventInstance)
    {
        uint loopEndPoint = 0;
        if (!eventInstanceLoopEndPointsDict.TryGetValue(eventInstance.handle, out loopEndPoint))
        {
            FMODUnity.RuntimeManager.StudioSystem.flushCommands();
            FMOD.ChannelGroup channelGroup;
            FMOD.Channel channel = new FMOD.Channel();
            FMOD.RESULT result = eventInstance.getChannelGroup(out channelGroup);
            if (result == FMOD.RESULT.OK)
            {
                channelGroup.getNumGroups(out int gNum);
                FMOD.ChannelGroup subChannelGroup;
                for (int i = 0; i < gNum; i++)
                {
                    if (!channel.hasHandle())
                    {
                        channelGroup.getGroup(i, out subChannelGroup);
                        subChannelGroup.getNumChannels(out int cNum);
                        if (cNum > 0)
                        {
                            for (int j = 0; j < cNum; j++)
                            {
                                subChannelGroup.getChannel(j, out channel);
                                if (channel.hasHandle())
                                    break;
                            }
                        }
                    }
                    else
                        break;
                }
            }
            else
            {
                string path = string.Empty;
                eventInstance.getDescription(out var description);
                description.getPath(out path);
                return loopEndPoint;
            }

            if (channel.hasHandle())
            {
                uint startPoint = 0;
                channel.getLoopPoints(out startPoint, FMOD.TIMEUNIT.MS, out loopEndPoint, FMOD.TIMEUNIT.MS);
                if (loopEndPoint > 0)
                    eventInstanceLoopEndPointsDict.Add(eventInstance.handle, loopEndPoint);
            }
            return loopEndPoint;
        }
        else
            return loopEndPoint;
    }

    /// <summary>
    /// Set an event insance at a specific time line.
    /// </summary>
    /// <param name="timelinePos">Timeline position in seconds, where timelinePos * 1000f converts to the unit FMOD uses (milliseconds)</param>
    public void SetEventTimeLinePosition(EventInstance eventInstance, float timelinePos)
    {
        // perform conversion to milliseconds (fmod measures time in ms)
        timelinePos *= 1000f;
        uint loopEndPoint = GetEventInstanceLoopEndPoint(eventInstance);
        if (timelinePos > loopEndPoint)
        {
            timelinePos -= loopEndPoint;
        }
        eventInstance.setTimelinePosition((int)timelinePos);
    }

    /// <summary>
    /// Sets volume for a specific event instanace
    /// </summary>
    public void SetEventVolume(EventInstance instance, float volume)
    {
        ErrorCheck(instance.setVolume(volume));
    }

    /// <summary>
    /// Handles returning the correct parameter value if they are not synchronized
    /// </summary>
    /// <param name="eventName">Event to reference path for</param>
    /// <param name="parameterName">Parameter within the event to monitor</param>
    public float GetParameterValue(string eventName, string parameterName)
    {
        EventInstance[] eventInstances;
        float currentValue = 0;
        float finalValue;
        FMODUnity.RuntimeManager.GetEventDescription(eventName).getInstanceList(out eventInstances);
        if (eventInstances.Length > 0)
        {
            eventInstances[0].getParameterValue(parameterName, out currentValue, out finalValue);
            if (parameterName == "SurfaceMaterial")
            {
                foreach (var surface in (SurfaceMaterial[])Enum.GetValues(typeof(SurfaceMaterial)))
                    if ((int)surface == currentValue)
                        return (int)surface;

                return 0;
            }
        }
        return currentValue;
    }

    /// <summary>
    /// returns the larger of the current and final value of a parameter on an event instance
    /// </summary>
    public float GetParameterValue(EventInstance eventInstance, string paramName)
    {
        float initialValue;
        float finalValue;

        eventInstance.getParameterValue(paramName, out initialValue, out finalValue);
        return initialValue > finalValue ? initialValue : finalValue;
    }

    public float GetParameterMaxValue(EventInstance instance, string parameterName)
    {
        ParameterInstance param;
        instance.getParameter(parameterName, out param);
        PARAMETER_DESCRIPTION desc;
        param.getDescription(out desc);
        return desc.maximum;
    }
    /// <summary>
    /// Set the paramateter per event instance (generic type)
    /// </summary>
    public void SetParameterValue(EventInstance eventInstance, string paramName, float paramValue)
    {
        eventInstance.setParameterValue(paramName, paramValue);
    }

    /// <summary>
    /// Needed to increment the speed of the curve over timeline for parameter speedMultiplier in the argument
    /// </summary>
    public void IncreaseParameterValue(EventInstance eventInstance, string paramName, float amountToAdd)
    {
        eventInstance.setParameterValue(paramName, GetParameterValue(eventInstance, paramName) + amountToAdd);
    }
    #endregion

    /// <summary> Returns a specific event string reference typically to create an event instance with </summary>
    public string GetEventPath(Events eventName)
    {
        string eventPath;
        m_EventPathsDict.TryGetValue((int)eventName, out eventPath);
        return eventPath;
    }

    public void Attach(EventInstance instance, Transform transform)
    {
        FMODUnity.RuntimeManager.AttachInstanceToGameObject(instance, transform, null);
    }

    public void PlayOneShotAttached(Events eventName, GameObject sender)
    {
        string eventPath;
        m_EventPathsDict.TryGetValue((int)eventName, out eventPath);
        FMODUnity.RuntimeManager.PlayOneShotAttached(eventPath, sender);
    }

    /// <summary>
    /// Generic oneshot functionality
    /// </summary>
    /// <param name="eventName">Enum which contains a corresponding event path to check against</param>
    /// <param name="position">Sets the 3d position of the one-shot sound emitter in world space</param>
    public void PlayOneShot(Events eventName, Vector3 position = new Vector3())
    {
        string eventPath;
        m_EventPathsDict.TryGetValue((int)eventName, out eventPath);
        FMODUnity.RuntimeManager.PlayOneShot(eventPath, position);
    }

    /// <summary>
    /// Handles playing affirmative response to a memory 
    /// </summary>
    public void PlayMemory(string tag, GameObject memoryObject)
    {
        if (m_MemoryList.Contains(tag))
        {
            // we have a memory associated with the gameObject that matches the correct namespace 
            FMODUnity.RuntimeManager.PlayOneShotAttached("event:/SFX/Non-Player/Memories/" + tag, memoryObject);
        }
    }

    public void PlayMemory(GameObject memoryObject)
    {
        PlayMemory(memoryObject.tag, memoryObject);
    }

    /// <summary>Handles starting an event instance, just a wrapper in case anything further legacy code assign</summary>
    public FMOD.RESULT PlayEvent(EventInstance eventInstance)
    {
        return eventInstance.start();
    }

    /// <summary>
    /// Specific play method for VO clips based on number of different clips for naming convention
    /// </summary>
    /// <param name="memoryIndex">Index of the voiceover in question</param>
    /// <param name="sectionIndex">The index of the subsection of the voiceover, so multiple clips can play in a row</param>
    /// <param name="clipLength">Length in seconds of the specific clip</param>
    public FMOD.RESULT PlayVOClip(int memoryIndex, int sectionIndex, out int clipLength)
    {
        EventInstance eventInstance;
        EventDescription desc;
        const string memoryIndexPrefix = "000";
        const string sectionIndexPrefix = "00";

        var clipName = "event:/Dialogue/Voiceover/" + memoryIndex.ToString(memoryIndexPrefix) + "_" + sectionIndex.ToString(sectionIndexPrefix);
        eventInstance = instance.CreateEventInstance(clipName);
        eventInstance.getDescription(out desc);
        desc.getLength(out clipLength);
        FMOD.RESULT result = instance.PlayEvent(eventInstance);
        eventInstance.release();
        return result;
    }

    /// <summary>
    /// Stop event instance
    /// </summary>
    /// <param name="eventName">Which Event to stop</param>
    /// <param name="stopMode">Whether instance should stop immediately or if it allows for natural fadeout as defined in fmod</param>
    /// <param name="releaseEvent">Whether we destroy the additional EventInstance or hold it for later</param>
    public FMOD.RESULT StopEventInstance(Events eventName, FMOD.Studio.STOP_MODE stopMode = FMOD.Studio.STOP_MODE.ALLOWFADEOUT, bool releaseEvent = false)
    {
        if (CheckEventInstanceExists(eventName))
        {
            EventInstance instance = GetEventInstance(eventName);
            return StopEventInstance(instance, stopMode, releaseEvent);
        }
        return FMOD.RESULT.ERR_EVENT_NOTFOUND;
    }

    public FMOD.RESULT StopEventInstance(EventInstance eventInstance, FMOD.Studio.STOP_MODE stopMode = FMOD.Studio.STOP_MODE.ALLOWFADEOUT, bool releaseEvent = false)
    {
        if (IsEventPlaying(eventInstance))
        {
            if (releaseEvent)
                eventInstance.release();

            eventInstance.stop(stopMode);
            return FMOD.RESULT.OK;
        }
        return FMOD.RESULT.ERR_EVENT_NOTFOUND;
    }


    /// <summary>
    /// Set paused State for a specific Event instance.
    /// </summary>
    /// <param name="eventName">Event to set pause bool on</param>
    /// <param name="pause">True to pause, False to unpause</param>
    public FMOD.RESULT SetEventPaused(Events eventName, bool pause)
    {
        EventInstance instance = GetEventInstance(eventName);
        if (IsEventPlaying(instance) && pause)
        {
            instance.setPaused(true);
            return FMOD.RESULT.OK;
        }
        else if (IsEventPaused(instance) && !pause)
        {
            instance.setPaused(false);
            return FMOD.RESULT.OK;
        }
        else return FMOD.RESULT.ERR_BADCOMMAND;
    }

    public EventInstance SendPlayTrigger(GameObject target)
    {
        var emitter = target.GetComponent<FMODUnity.StudioEventEmitter>();
        emitter.Play();
        return emitter.EventInstance;
    }

    public string SendStopTrigger(GameObject target, bool release)
    {
        return SendStopTrigger(target.GetComponent<FMODUnity.StudioEventEmitter>(), target.name, release);
    }

    public string SendStopTrigger(FMODUnity.StudioEventEmitter emitter, string target, bool release)
    {
        emitter.Stop();
        if (release)
            emitter.EventInstance.release();
        return emitter.Event;
    }

    public bool IsDialoguePlaying()
    {
        FMOD.ChannelGroup bus;
        FMODUnity.RuntimeManager.GetBus(GetBusPath(Busses.Dialogue)).getChannelGroup(out bus);
        bus.isPlaying(out var isPlaying);
        return isPlaying;
    }

    public void FindOrCreateOsc(EventInstance instance, ref FMOD.DSP dsp, OscillatorType waveShape = OscillatorType.sine)
    {
        int numDsps = 0;
        bool dspFound = false;
        FMOD.ChannelGroup channelGroup;
        ErrorCheck(instance.getChannelGroup(out channelGroup));
        ErrorCheck(channelGroup.getNumDSPs(out numDsps));
        FMOD.DSP dspALT;
        FMOD.DSP_TYPE type;
        //Search for the 'Oscillator' DSP
        if (numDsps > 0)
        {
            for (int i = 0; i < numDsps; i++)
            {
                ErrorCheck(channelGroup.getDSP(i, out dspALT));
                ErrorCheck(dspALT.getType(out type));
                if (type == FMOD.DSP_TYPE.OSCILLATOR)
                {
                    dsp = dspALT;
                    dspFound = true;
                    channelGroup.getDSPIndex(dsp, out int index);
                }
            }
        }
        //If it wasn't found we should likely create and add it
        if (!dspFound)
        {
            ErrorCheck(FMODUnity.RuntimeManager.LowlevelSystem.createDSPByType(FMOD.DSP_TYPE.OSCILLATOR, out dsp));
            ErrorCheck(dsp.setParameterInt((int)FMOD.DSP_OSCILLATOR.TYPE, (int)waveShape));
            ErrorCheck(channelGroup.addDSP(numDsps, dsp));
        }
    }

    /// <summary> Sets the frequency of a dsp device - should be an oscillator </summary>
    public void SetOscillatorFreq(FMOD.DSP dsp, float freq)
    {
        dsp.setParameterFloat((int)FMOD.DSP_OSCILLATOR.RATE, freq);
    }

    public Spectrum SetSpectrumThresholds(float[][] data, int[] frequencyThresholds)
    {
        Spectrum spectrum = new Spectrum();
        // Get nyquist limit
        int sampleRate = FMODUnity.Settings.Instance.SampleRateSettings[0].Value;
        float nyquistLimit = sampleRate / 2;

        //Attempt to match thresholds to FFT bins:
        for (int i = 0; i < data.Length; i++)
        {
            int prevIDX = 0;
            spectrum.Channels.Add(new ChannelSpectrum());
            //Bin - Threshold at index is 
            for (int j = 0; j < frequencyThresholds.Length; j++)
            {
                spectrum.Channels[i].FrequencyBins.Add(new FrequencyBin(frequencyThresholds[j]));
                for (int k = prevIDX; k < data[i].Length / 2 - 1; k++)
                {
                    float frequency = (k * nyquistLimit) / data[i].Length;
                    if (frequency < frequencyThresholds[j])
                    {
                        spectrum.Channels[i].FrequencyBins[j].SpectrumPoints.Add(new SpectrumPoint(frequency, data[i][k]));
                    }
                    else { break; }
                    prevIDX++;
                }
            }
        }
        return spectrum;
    }

    public float[][] GetSpectrumData(Events eventName, ref FMOD.DSP dsp, int bufferSize = 2048, FMOD.DSP_FFT_WINDOW windowType = FMOD.DSP_FFT_WINDOW.HANNING)
    {
        IntPtr data = new IntPtr();
        uint userLength = 0;

        try
        {
            if (!dsp.hasHandle())
            {
                FindOrCreateFFT(eventName, ref dsp, bufferSize, windowType);
            }
        }
        catch (NullReferenceException)
        {
            throw;
        }

        ErrorCheck(dsp.getParameterData((int)FMOD.DSP_FFT.SPECTRUMDATA, out data, out userLength));

        FMOD.DSP_PARAMETER_FFT fft = (FMOD.DSP_PARAMETER_FFT)Marshal.PtrToStructure(data, typeof(FMOD.DSP_PARAMETER_FFT));
        return fft.spectrum;
    }

    void FindOrCreateFFT(Events eventName, ref FMOD.DSP dsp, int bufferSize, FMOD.DSP_FFT_WINDOW windowType)
    {
        int totalNumDsPs = 0;
        bool alreadyExists = false;
        EventDescription eventDesc;
        EventInstance[] eventInstances;
        FMOD.ChannelGroup channelGroup;
        m_EventPathsDict.TryGetValue((int)eventName, out string eventPath);
        ErrorCheck(FMODUnity.RuntimeManager.StudioSystem.getEvent(eventPath, out eventDesc));
        ErrorCheck(eventDesc.getInstanceList(out eventInstances));
        ErrorCheck(FMODUnity.RuntimeManager.StudioSystem.flushCommands());
        ErrorCheck(eventInstances[0].getChannelGroup(out channelGroup));
        ErrorCheck(channelGroup.getNumDSPs(out totalNumDsPs));

        FMOD.DSP dspALT;
        FMOD.DSP_TYPE type;
        //Search for the 'FFT DSP' 
        if (totalNumDsPs > 0)
        {
            for (int i = 0; i < totalNumDsPs; i++)
            {
                ErrorCheck(channelGroup.getDSP(i, out dspALT));
                ErrorCheck(dspALT.getType(out type));
                if (type == FMOD.DSP_TYPE.FFT)
                {
                    dsp = dspALT;
                    alreadyExists = true;
                    channelGroup.getDSPIndex(dsp, out int index);
                }
            }
        }
        //If it wasn't found we should likely create and add it
        if (!alreadyExists)
        {
            ErrorCheck(FMODUnity.RuntimeManager.LowlevelSystem.createDSPByType(FMOD.DSP_TYPE.FFT, out dsp));
            ErrorCheck(dsp.setParameterInt((int)FMOD.DSP_FFT.WINDOWSIZE, bufferSize));
            ErrorCheck(dsp.setParameterInt((int)FMOD.DSP_FFT.WINDOWTYPE, (int)windowType));
            ErrorCheck(channelGroup.addDSP(totalNumDsPs, dsp));
        }
    }

    /// <summary>
    /// Returns the threshold frequency per event based on hardcoded values in dictionary
    /// </summary>
    /// <param name="eventName">Event enum type for each event which has a custom frequency filter</param>
    public int[] GetThresholdArray(Events eventName)
    {
        int[] thresholdArray;
        m_thresholdArrays.TryGetValue((int)eventName, out thresholdArray);
        return thresholdArray;
    }

    /// <summary>
    /// return the frequency cut-off to be given to the lowpass on that specific cal
    /// </summary>
    public int GetFadeToGreyCutoff(Events eventName)
    {
        int cutoff;
        m_FadeToGreyMaxCutoffs.TryGetValue((int)eventName, out cutoff);
        return cutoff;
    }

    void ErrorCheck(FMOD.RESULT result)
    {
        if (result != FMOD.RESULT.OK)
        {
        }
    }
    #region Utility_Methods
    /// <summary>
    /// Sets a specific VCA's volume
    /// </summary>
    public void SetVCA(VCA vcaName, float volume)
    {
        m_VCADict.TryGetValue((int)vcaName, out string vcaPath);
        FMODUnity.RuntimeManager.GetVCA(vcaPath).setVolume(volume);
    }

    public void SetPauseSnapshot(bool pause)
    {
        EventInstance[] instances;
        m_SnapshotDict.TryGetValue((int)Snapshots.Pause, out var snapshotPausePath);
        FMODUnity.RuntimeManager.GetEventDescription(snapshotPausePath).getInstanceList(out instances);

        EventInstance eventInstance;
        if (instances.Length > 0)
        {
            eventInstance = instances[0];
        }
        else
        {
            eventInstance = FMODUnity.RuntimeManager.CreateInstance(snapshotPausePath);
        }

        if (pause)
        {
            eventInstance.start();
        }
        else
        {
            // use default fadeout as per fmod parameter options
            eventInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        }
    }

    public EventInstance GetSnapshotInstance(Snapshots snapshot)
    {
        EventInstance[] instances;
        m_SnapshotDict.TryGetValue((int)snapshot, out var snapshotPath);
        FMODUnity.RuntimeManager.GetEventDescription(snapshotPath).getInstanceList(out instances);

        EventInstance eventInstance;
        if (instances.Length > 0)
        {
            eventInstance = instances[0];
        }
        else
        {
            eventInstance = FMODUnity.RuntimeManager.CreateInstance(snapshotPath);
        }
        return eventInstance;
    }

    public void SetRoom(Rooms room, float roomSize)
    {
        EventInstance[] instances;
        m_ReverbZoneDict.TryGetValue((int)room, out var snapshotPath);

        FMODUnity.RuntimeManager.GetEventDescription(snapshotPath).getInstanceList(out instances);

        EventInstance eventInstance;
        if (instances.Length > 0)
        {
            eventInstance = instances[0];
        }
        else
        {
            eventInstance = FMODUnity.RuntimeManager.CreateInstance(snapshotPath);
        }

        eventInstance.start();
        currentRoom = room;

        if (RoomNoise.hasHandle() && IsEventPlaying(RoomNoise))
        {
            if (currentRoom == Rooms.Bathroom || currentRoom == Rooms.Kitchen)
            {
                SetParameterValue(RoomNoise, "Room", 1);
            }
            else
            {
                SetParameterValue(RoomNoise, "Room", 0);
                SetParameterValue(RoomNoise, "RoomSize", roomSize);
            }
        }
    }

    public void UnsetRoom(Rooms room)
    {
        EventInstance[] instances;
        m_ReverbZoneDict.TryGetValue((int)room, out var snapshotPath);
        FMODUnity.RuntimeManager.GetEventDescription(snapshotPath).getInstanceList(out instances);
        EventInstance eventInstance;
        if (instances.Length > 0)
        {
            eventInstance = instances[0];
        }
        else
        {
            throw new NullReferenceException();
        }
        eventInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
    }

    public IEnumerator WaitForVoicemailEnd()
    {
        yield return new WaitForSeconds(1f);
        yield return new WaitUntil(()=> !instance.IsEventPlaying(instance.MariaVoicemail));
        if (!FindObjectOfType<RainScene>().tapOffWhileMariaTalking)
            FindObjectOfType<DisplayMemories_FPC>().memoryDisplay(32, false, 0.2f);
        FindObjectOfType<FirstPersonController>().canInteract = true;
        FindObjectOfType<PhoneReplayVoicemail>().canInteractWith = true;
        FindObjectOfType<AudioSubVoicemail>().mariaTalking = false;
    }

    public IEnumerator WaitForVoicemailReplayEnd()
    {
        yield return new WaitForSeconds(1f);
        yield return new WaitUntil(()=> !instance.IsEventPlaying(Events.MariaVoicemailReplay));
        if (!FindObjectOfType<RainScene>().tapOffWhileMariaTalking)
            FindObjectOfType<DisplayMemories_FPC>().memoryDisplay(32, false, 0.2f);
        FindObjectOfType<FirstPersonController>().canInteract = true;
        FindObjectOfType<PhoneReplayVoicemail>().canInteractWith = true;
        FindObjectOfType<AudioSubVoicemail>().mariaTalking = false;
    }

    public IEnumerator WaitToPlayStartTryingDialogue(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        StartTryingDialogue = CreateEventInstance(Events.StartTryingDialogue);
        instance.PlayEvent(StartTryingDialogue);
        StartCoroutine(WaitForEndStartTryingDialogue());
    }

    public IEnumerator WaitForEndStartTryingDialogue()
    {
        yield return new WaitForSeconds(1f);
        yield return new WaitUntil(() => !IsEventPlaying(StartTryingDialogue));
        FindObjectOfType<FirstPersonController>().canInteract = true;
        GetSnapshotInstance(Snapshots.SeatedInterlude).stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
    }

    public IEnumerator WaitToJumpCut70s()
    {
        yield return new WaitForSeconds(2f);
        FindObjectOfType<FlashbackController>().FlashbackEnd();
    }

    public IEnumerator WaitForEndArgumentPartOne()
    {
        yield return new WaitForSeconds(1f);
        yield return new WaitUntil(() => !IsEventPlaying(Argument));
        FindObjectOfType<LoungeBegin>().PostArgumentOne();
    }

    public IEnumerator WaitForDialogueEnd()
    {
        yield return new WaitUntil(() => !IsDialoguePlaying());
    }

    public IEnumerator WaitToSendPlayTrigger(float waitTime, GameObject alarmClock)
    {
        yield return new WaitForSeconds(waitTime);
        SendPlayTrigger(alarmClock);
    }

    public IEnumerator UnloadMasterBank()
    {
        yield return new WaitUntil(()=>GetTotalEventInstancePlayingCountInBank(Banks.Master) == 0);
        FMODUnity.RuntimeManager.UnloadBank("Master Bank");
    }

    public void LoadBank(string bankName)
    {
        FMODUnity.RuntimeManager.LoadBank(bankName);
    }

    public void UnloadBank(string bankName)
    {
        FMODUnity.RuntimeManager.UnloadBank(bankName);
    }

    int GetTotalEventInstancePlayingCountInBank(Banks bank)
    {
        int total = 0;
        FMOD.Studio.Bank studioBank;
        FMODUnity.RuntimeManager.StudioSystem.getBank(GetBankPath(bank), out studioBank);
        FMOD.Studio.LOADING_STATE state;
        studioBank.getLoadingState(out state);
        if (state == FMOD.Studio.LOADING_STATE.LOADED)
        {
            int eventCount;
            studioBank.getEventCount(out eventCount);
            EventDescription[] eventDescriptions;
            studioBank.getEventList(out eventDescriptions);
            for (int i = 0; i < eventCount; i++)
            {
                int instanceCount;
                eventDescriptions[i].getInstanceCount(out instanceCount);
                EventInstance[] eventInstances;
                eventDescriptions[i].getInstanceList(out eventInstances);
                for (int j = 0; j < instanceCount; j++)
                {
                    if (IsEventPlaying(eventInstances[j]))
                    {
                        ++total;
                    }
                }
            }
        }
        return total;
    }

    // pause menu stops bus until unpauses
    void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
        {
            SetPauseBus(GetBusPath(Busses.Ambience), false);
            SetPauseBus(GetBusPath(Busses.BlackHoleRug), false);
            SetPauseBus(GetBusPath(Busses.Dialogue), false);
            SetPauseBus(GetBusPath(Busses.GardenSFX), false);
            SetPauseBus(GetBusPath(Busses.Master), false);
            SetPauseBus(GetBusPath(Busses.Music), false);
            SetPauseBus(GetBusPath(Busses.SFX), false);
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            SetPauseBus(GetBusPath(Busses.Ambience), true);
            SetPauseBus(GetBusPath(Busses.BlackHoleRug), true);
            SetPauseBus(GetBusPath(Busses.Dialogue), true);
            SetPauseBus(GetBusPath(Busses.GardenSFX), true);
            SetPauseBus(GetBusPath(Busses.Master), true);
            SetPauseBus(GetBusPath(Busses.Music), true);
            SetPauseBus(GetBusPath(Busses.SFX), true);
        }
    }
    #endregion
}
