// Stand-in for FMOD Studio's C# API (namespace FMOD.Studio): events, snapshots ("snapshot:/..." paths; they play until stopped),
// buses, VCAs and banks, all found by path (any non-empty path works, case-insensitively).
// An instance plays for FMODUnity.RuntimeManager.EventLength seconds of game time (UnityEngine.Time.time) after
// start(), unless stopped; a timeline position set past that length wraps round, as in a looping event. State is
// worked out lazily whenever a handle is used: time is added only while neither the instance nor a bus routing it is
// paused (pause changes settle the clocks first), so no per-frame update is needed.
// Bus routing: "bus:/" and single-segment buses ("bus:/Master") route every event; any other bus routes the events
// whose path has a folder or name equal to the bus's last segment ("bus:/Master/Main/SFX" -> "event:/SFX/...").
// Snapshots are on no bus.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FMOD.Studio
{
    public enum PLAYBACK_STATE { STOPPED, STARTING, PLAYING, STOPPING }
    public enum STOP_MODE { ALLOWFADEOUT, IMMEDIATE }
    public enum LOADING_STATE { UNLOADED, LOADED }
    public enum EVENT_PROPERTY { MINIMUM_DISTANCE, MAXIMUM_DISTANCE }
    public struct PARAMETER_DESCRIPTION { public string name; public float minimum, maximum; }

    internal static class Registry
    {
        internal static readonly Dictionary<string, DescState> Events = new Dictionary<string, DescState>(StringComparer.OrdinalIgnoreCase);
        internal static readonly Dictionary<string, BusState> Buses = new Dictionary<string, BusState>(StringComparer.OrdinalIgnoreCase);
        internal static readonly Dictionary<string, VcaState> Vcas = new Dictionary<string, VcaState>(StringComparer.OrdinalIgnoreCase);
        internal static readonly HashSet<string> UnloadedBanks = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        internal static int LastId;

        static T Get<T>(Dictionary<string, T> map, string path, Func<string, T> make) where T : class
        {
            T item;
            if (string.IsNullOrEmpty(path)) return null;
            if (!map.TryGetValue(path, out item)) map[path] = item = make(path);
            return item;
        }
        internal static DescState Desc(string path) { return Get(Events, path, p => new DescState(p)); }
        internal static BusState Bus(string path) { return Get(Buses, path, p => new BusState(p)); }
        internal static VcaState Vca(string path) { return Get(Vcas, path, p => new VcaState { Path = p }); }
        internal static InstState[] AllInstances() { return Events.Values.SelectMany(d => d.Instances).ToArray(); }
        /// <summary>Brings every clock up to now (before a pause changes); drops finished released instances.</summary>
        internal static void TickAll() { foreach (var i in AllInstances()) i.Tick(); }
        internal static bool BusPaused(DescState d) { return Buses.Values.Any(b => b.Paused && b.Routes(d)); }
        internal static string AfterScheme(string path) { int at = path.IndexOf(":/", StringComparison.Ordinal); return at < 0 ? path : path.Substring(at + 2); }
        internal static string[] Segments(string path) { return AfterScheme(path).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries); }
        internal static RESULT R(bool valid) { return valid ? RESULT.OK : RESULT.ERR_INVALID_HANDLE; }
    }

    internal sealed class DescState
    {
        internal readonly string Path;
        internal readonly bool IsSnapshot;
        internal readonly List<InstState> Instances = new List<InstState>();
        internal readonly Dictionary<string, PARAMETER_DESCRIPTION> Params = new Dictionary<string, PARAMETER_DESCRIPTION>(StringComparer.OrdinalIgnoreCase);
        internal readonly HashSet<string> FixedRanges = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        internal DescState(string path) { Path = path; IsSnapshot = path.StartsWith("snapshot:", StringComparison.OrdinalIgnoreCase); }

        /// <summary>Parameter range: as set by the host, else widened from 0 to every value set so far.</summary>
        internal PARAMETER_DESCRIPTION Param(string name)
        {
            PARAMETER_DESCRIPTION p;
            return Params.TryGetValue(name, out p) ? p : new PARAMETER_DESCRIPTION { name = name };
        }
        internal void Saw(string name, float value)
        {
            if (FixedRanges.Contains(name) || float.IsNaN(value)) return;
            var p = Param(name);
            p.minimum = Math.Min(p.minimum, value); p.maximum = Math.Max(p.maximum, value);
            Params[name] = p;
        }
    }

    internal sealed class InstState
    {
        internal readonly DescState Desc;
        internal readonly IntPtr Id;
        internal readonly FMOD.ChannelGroupState Group;
        internal readonly Dictionary<string, float> Params = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);
        internal readonly Dictionary<EVENT_PROPERTY, float> Properties = new Dictionary<EVENT_PROPERTY, float>();
        internal PLAYBACK_STATE State = PLAYBACK_STATE.STOPPED;
        internal bool Released, Paused;
        internal float Elapsed, Last, StartedAt, Volume = 1f;
        internal ATTRIBUTES_3D Attributes;
        internal UnityEngine.Transform AttachedTo;

        internal InstState(DescState d)
        {
            Desc = d; Id = new IntPtr(++Registry.LastId); Last = UnityEngine.Time.time;
            Group = new FMOD.ChannelGroupState(() => { Tick(); return State != PLAYBACK_STATE.STOPPED; });
            d.Instances.Add(this);
        }
        internal bool Alive { get { return !(Released && State == PLAYBACK_STATE.STOPPED); } }

        internal void Tick()
        {
            float now = UnityEngine.Time.time, length = FMODUnity.RuntimeManager.EventLength;
            if (State != PLAYBACK_STATE.STOPPED && now > Last && !Paused && !Registry.BusPaused(Desc)) Elapsed += now - Last;
            Last = now;
            if (State == PLAYBACK_STATE.STARTING && now > StartedAt) State = PLAYBACK_STATE.PLAYING;   // a frame later
            if (State != PLAYBACK_STATE.STOPPED && Elapsed >= length && !Desc.IsSnapshot) { State = PLAYBACK_STATE.STOPPED; Elapsed = length; }
            if (!Alive) Desc.Instances.Remove(this);
        }
    }

    internal sealed class BusState
    {
        internal readonly string Path;
        readonly string[] segments;
        internal bool Paused;
        internal float Volume = 1f;
        internal readonly FMOD.ChannelGroupState Group;
        internal BusState(string path)
        {
            Path = path; segments = Registry.Segments(path);
            Group = new FMOD.ChannelGroupState(() => Registry.AllInstances().Any(i => { i.Tick(); return Routes(i.Desc) && i.State != PLAYBACK_STATE.STOPPED; }));
        }
        internal bool Routes(DescState d)
        {
            if (d.IsSnapshot) return false;
            return segments.Length <= 1 || Registry.Segments(d.Path).Contains(segments[segments.Length - 1], StringComparer.OrdinalIgnoreCase);
        }
    }

    internal sealed class VcaState { internal string Path; internal float Volume = 1f; }

    /// <summary>Handle to an event or snapshot instance. Valid from createInstance until it is released and stopped.</summary>
    public struct EventInstance
    {
        internal InstState s;
        internal EventInstance(InstState s) { this.s = s; }

        public IntPtr handle { get { return s == null ? IntPtr.Zero : s.Id; } }
        public bool hasHandle() { return s != null; }
        public void clearHandle() { s = null; }
        public bool isValid() { return Live() != null; }

        InstState Live() { if (s == null) return null; s.Tick(); return s.Alive ? s : null; }
        RESULT Do(Action<InstState> change) { var x = Live(); if (x != null) { change(x); x.Tick(); } return Registry.R(x != null); }

        public RESULT start() { return Do(x => { x.State = PLAYBACK_STATE.STARTING; x.Elapsed = 0; x.StartedAt = x.Last; }); }
        /// <summary>
        /// The mode is ignored here, and the instance goes straight to STOPPED. In FMOD,
        /// ALLOWFADEOUT lets AHDSR fade-outs finish first, with the instance reported as STOPPING
        /// until they do.
        /// </summary>
        public RESULT stop(STOP_MODE mode) { return Do(x => x.State = PLAYBACK_STATE.STOPPED); }
        public RESULT release() { return Do(x => x.Released = true); }
        public RESULT getPlaybackState(out PLAYBACK_STATE state) { var x = Live(); state = x == null ? PLAYBACK_STATE.STOPPED : x.State; return Registry.R(x != null); }
        public RESULT setPaused(bool paused) { return Do(x => x.Paused = paused); }
        public RESULT getPaused(out bool paused) { var x = Live(); paused = x != null && x.Paused; return Registry.R(x != null); }
        public RESULT setParameterValue(string name, float value) { return Do(x => { x.Params[name] = value; x.Desc.Saw(name, value); }); }
        public RESULT getParameterValue(string name, out float value, out float finalvalue)
        {
            var x = Live();
            value = 0;
            if (x != null) x.Params.TryGetValue(name, out value);
            // In this stub the final value is always the value last set. In FMOD it also includes
            // automation and modulation.
            finalvalue = value;
            return Registry.R(x != null);
        }
        public RESULT getParameter(string name, out ParameterInstance instance) { var x = Live(); instance = new ParameterInstance(x == null ? null : x.Desc, name); return Registry.R(x != null); }
        public RESULT getDescription(out EventDescription description) { var x = Live(); description = new EventDescription(x == null ? null : x.Desc); return Registry.R(x != null); }
        public RESULT getChannelGroup(out FMOD.ChannelGroup group) { var x = Live(); group = new FMOD.ChannelGroup(x == null ? null : x.Group); return Registry.R(x != null); }
        public RESULT setVolume(float volume) { return Do(x => x.Volume = volume); }
        public RESULT setProperty(EVENT_PROPERTY index, float value) { return Do(x => x.Properties[index] = value); }
        public RESULT set3DAttributes(ATTRIBUTES_3D attributes) { return Do(x => x.Attributes = attributes); }
        /// <summary>Position in ms = game time played since start (paused time not counted).</summary>
        public RESULT getTimelinePosition(out int position) { var x = Live(); position = x == null ? 0 : (int)(x.Elapsed * 1000f); return Registry.R(x != null); }
        public RESULT setTimelinePosition(int position) { return Do(x => x.Elapsed = Math.Max(0, position) / 1000f % FMODUnity.RuntimeManager.EventLength); }

        // Host read-outs (not FMOD API).
        public string Path { get { return s == null ? null : s.Desc.Path; } }
        /// <summary>Transform given to RuntimeManager.AttachInstanceToGameObject, or null.</summary>
        public UnityEngine.Transform AttachedTo { get { return s == null ? null : s.AttachedTo; } }
        public override string ToString()
        {
            if (s == null) return "(no handle)";
            PLAYBACK_STATE st; getPlaybackState(out st);
            return s.Desc.Path + " " + st + (s.Paused ? " paused" : "") + (s.Released ? " released" : "") + " at " + s.Elapsed.ToString("0.00") + "s"
                + string.Concat(s.Params.Select(p => " " + p.Key + "=" + p.Value));
        }
    }

    public struct EventDescription
    {
        internal DescState d;
        internal EventDescription(DescState d) { this.d = d; }

        public bool isValid() { return d != null; }
        public RESULT getPath(out string path) { path = d == null ? null : d.Path; return Registry.R(d != null); }
        /// <summary>Events end on their own (one-shots); snapshots do not count as one-shots.</summary>
        public RESULT isOneshot(out bool oneshot) { oneshot = d != null && !d.IsSnapshot; return Registry.R(d != null); }
        /// <summary>
        /// In this stub every event counts as 3D and no snapshot does. In FMOD this depends on the
        /// event's content, such as spatializers.
        /// </summary>
        public RESULT is3D(out bool is3D) { is3D = d != null && !d.IsSnapshot; return Registry.R(d != null); }
        /// <summary>
        /// In this stub every description reports the same fixed length, and it fills the length
        /// even for an invalid handle. FMOD gives each event its own length, which is 0 for an
        /// event with no timeline.
        /// </summary>
        public RESULT getLength(out int length) { length = (int)Math.Round(FMODUnity.RuntimeManager.EventLength * 1000f); return Registry.R(d != null); }
        public RESULT createInstance(out EventInstance instance) { instance = new EventInstance(d == null ? null : new InstState(d)); return Registry.R(d != null); }
        public RESULT getInstanceCount(out int count) { EventInstance[] all; var r = getInstanceList(out all); count = all.Length; return r; }
        /// <summary>Every instance not yet both released and stopped, oldest first.</summary>
        public RESULT getInstanceList(out EventInstance[] array)
        {
            if (d != null) foreach (var i in d.Instances.ToArray()) i.Tick();
            array = d == null ? new EventInstance[0] : d.Instances.Select(i => new EventInstance(i)).ToArray();
            return Registry.R(d != null);
        }

        public string Path { get { return d == null ? null : d.Path; } }   // host read-out
    }

    public struct ParameterInstance
    {
        readonly DescState d;
        readonly string name;
        internal ParameterInstance(DescState d, string name) { this.d = d; this.name = name; }
        public RESULT getDescription(out PARAMETER_DESCRIPTION description) { description = d == null ? new PARAMETER_DESCRIPTION { name = name } : d.Param(name); return Registry.R(d != null); }
    }

    public struct Bus
    {
        internal BusState b;
        internal Bus(BusState b) { this.b = b; }

        public RESULT stopAllEvents(STOP_MODE mode)
        {
            if (b != null) foreach (var i in Registry.AllInstances()) if (b.Routes(i.Desc)) new EventInstance(i).stop(mode);
            return Registry.R(b != null);
        }
        public RESULT setPaused(bool paused) { if (b != null) { Registry.TickAll(); b.Paused = paused; } return Registry.R(b != null); }
        public RESULT getPaused(out bool paused) { paused = b != null && b.Paused; return Registry.R(b != null); }
        public RESULT setVolume(float volume) { if (b != null) b.Volume = volume; return Registry.R(b != null); }
        public RESULT getVolume(out float volume) { volume = b == null ? 0 : b.Volume; return Registry.R(b != null); }
        public RESULT getChannelGroup(out FMOD.ChannelGroup group) { group = new FMOD.ChannelGroup(b == null ? null : b.Group); return Registry.R(b != null); }

        public string Path { get { return b == null ? null : b.Path; } }   // host read-out
    }

    public struct VCA
    {
        internal VcaState v;
        internal VCA(VcaState v) { this.v = v; }
        public RESULT setVolume(float volume) { if (v != null) v.Volume = volume; return Registry.R(v != null); }
        public RESULT getVolume(out float volume) { volume = v == null ? 0 : v.Volume; return Registry.R(v != null); }

        public string Path { get { return v == null ? null : v.Path; } }   // host read-out
    }

    /// <summary>A bank by name ("bank:/Master Bank" or "Master Bank"): loaded unless unloaded through
    /// RuntimeManager.UnloadBank; it lists every event and snapshot seen so far.</summary>
    public struct Bank
    {
        readonly string name;
        internal Bank(string name) { this.name = name; }

        public RESULT getLoadingState(out LOADING_STATE state)
        {
            state = name == null || Registry.UnloadedBanks.Contains(name) ? LOADING_STATE.UNLOADED : LOADING_STATE.LOADED;
            return Registry.R(name != null);
        }
        public RESULT getEventCount(out int count) { count = name == null ? 0 : Registry.Events.Count; return Registry.R(name != null); }
        public RESULT getEventList(out EventDescription[] array)
        {
            array = name == null ? new EventDescription[0] : Registry.Events.Values.Select(d => new EventDescription(d)).ToArray();
            return Registry.R(name != null);
        }
    }

    /// <summary>The Studio system (RuntimeManager.StudioSystem); all state lives in the shared registry.</summary>
    public struct System
    {
        /// <summary>
        /// Any non-empty path gives OK and a new description in this stub, and the same holds for
        /// getBus. FMOD returns ERR_EVENT_NOTFOUND for a path that no loaded bank contains.
        /// </summary>
        public RESULT getEvent(string path, out EventDescription description)
        {
            description = new EventDescription(Registry.Desc(path));
            return description.isValid() ? RESULT.OK : RESULT.ERR_EVENT_NOTFOUND;
        }
        public RESULT getBus(string path, out Bus bus) { bus = new Bus(Registry.Bus(path)); return bus.b != null ? RESULT.OK : RESULT.ERR_EVENT_NOTFOUND; }
        /// <summary>
        /// Any non-empty path gives OK in this stub, whether or not that bank was loaded. FMOD
        /// returns an error for a bank that is not loaded.
        /// </summary>
        public RESULT getBank(string path, out Bank bank)
        {
            bank = new Bank(string.IsNullOrEmpty(path) ? null : Registry.AfterScheme(path));
            return string.IsNullOrEmpty(path) ? RESULT.ERR_EVENT_NOTFOUND : RESULT.OK;
        }
        /// <summary>Carries out pending starts: STARTING instances become PLAYING.</summary>
        public RESULT flushCommands()
        {
            // FMOD's flushCommands blocks until queued commands have run. In this stub, only the
            // start-to-PLAYING step is forced, after each clock is brought up to date.
            foreach (var i in Registry.AllInstances()) { i.Tick(); if (i.State == PLAYBACK_STATE.STARTING) i.State = PLAYBACK_STATE.PLAYING; }
            return RESULT.OK;
        }
    }
}
