// Stand-in for FMOD Studio's Unity integration (FMODUnity): RuntimeManager (look-ups by path, one-shots, banks,
// attachments, and read-outs for the host), the StudioEventEmitter component and its play trigger, Settings, ParamRef
// and RuntimeUtils.
using System;
using System.Collections.Generic;
using System.Linq;
using FMOD.Studio;
using UnityEngine;

namespace FMODUnity
{
    public static class RuntimeManager
    {
        /// <summary>Seconds of game time every event instance (not snapshots) plays for after start(). Set by the host.</summary>
        public static float EventLength = 3f;

        public static FMOD.Studio.System StudioSystem { get { return new FMOD.Studio.System(); } }
        public static FMOD.System LowlevelSystem { get { return new FMOD.System(); } }

        public static EventDescription GetEventDescription(string path) { EventDescription d; StudioSystem.getEvent(path, out d); return d; }
        public static EventInstance CreateInstance(string path) { EventInstance i; GetEventDescription(path).createInstance(out i); return i; }
        public static Bus GetBus(string path) { Bus b; StudioSystem.getBus(path, out b); return b; }
        public static VCA GetVCA(string path) { return new VCA(Registry.Vca(path)); }

        public static void PlayOneShot(string path, Vector3 position = new Vector3())
        {
            var i = CreateInstance(path); i.set3DAttributes(RuntimeUtils.To3DAttributes(position)); i.start(); i.release();
        }
        public static void PlayOneShotAttached(string path, GameObject gameObject)
        {
            var i = CreateInstance(path); i.set3DAttributes(RuntimeUtils.To3DAttributes(gameObject));
            AttachInstanceToGameObject(i, gameObject.transform, null); i.start(); i.release();
        }
        /// <summary>Keeps the transform (EventInstance.AttachedTo); body is a Rigidbody, Rigidbody2D or null.</summary>
        public static void AttachInstanceToGameObject(EventInstance instance, Transform transform, Component body)
        {
            if (instance.isValid()) instance.s.AttachedTo = transform;
        }

        public static void LoadBank(string bankName) { Registry.UnloadedBanks.Remove(bankName); }
        public static void UnloadBank(string bankName) { Registry.UnloadedBanks.Add(bankName); }

        // ---- Host read-outs (not part of FMOD) ----
        /// <summary>Instances that are starting or playing now (paused ones included), oldest first per event.</summary>
        public static IEnumerable<EventInstance> PlayingInstances
        {
            get
            {
                return Registry.AllInstances().Select(i => new EventInstance(i))
                    .Where(i => { PLAYBACK_STATE st; return i.getPlaybackState(out st) == FMOD.RESULT.OK && st != PLAYBACK_STATE.STOPPED; }).ToArray();
            }
        }
        /// <summary>Every bus looked up so far (getPaused / getVolume / Path).</summary>
        public static IEnumerable<Bus> Buses { get { return Registry.Buses.Values.Select(b => new Bus(b)).ToArray(); } }
        /// <summary>Every VCA looked up so far (getVolume / Path).</summary>
        public static IEnumerable<VCA> VCAs { get { return Registry.Vcas.Values.Select(v => new VCA(v)).ToArray(); } }
        /// <summary>Fixes the range ParameterInstance.getDescription reports (otherwise 0 widened to the values set so far).</summary>
        public static void SetParameterRange(string eventPath, string name, float minimum, float maximum)
        {
            var d = Registry.Desc(eventPath);
            d.Params[name] = new PARAMETER_DESCRIPTION { name = name, minimum = minimum, maximum = maximum };
            d.FixedRanges.Add(name);
        }
        /// <summary>Forgets all events, instances, buses, VCAs and bank states.</summary>
        public static void Reset()
        {
            Registry.Events.Clear(); Registry.Buses.Clear(); Registry.Vcas.Clear(); Registry.UnloadedBanks.Clear();
        }
    }

    public static class RuntimeUtils
    {
        public static FMOD.VECTOR ToFMODVector(Vector3 v) { return new FMOD.VECTOR { x = v.x, y = v.y, z = v.z }; }
        public static FMOD.ATTRIBUTES_3D To3DAttributes(Vector3 position) { return new FMOD.ATTRIBUTES_3D { position = ToFMODVector(position) }; }
        public static FMOD.ATTRIBUTES_3D To3DAttributes(GameObject gameObject, Component body = null)
        {
            Transform t = gameObject.transform;
            return new FMOD.ATTRIBUTES_3D { position = ToFMODVector(t.position), forward = ToFMODVector(t.forward), up = ToFMODVector(t.up) };
        }
    }

    [Serializable]
    public class ParamRef { public string Name; public float Value; }

    [Serializable]
    public class PlatformIntSetting { public int Value; }

    public class Settings
    {
        public static Settings Instance { get; } = new Settings();
        public List<PlatformIntSetting> SampleRateSettings = new List<PlatformIntSetting> { new PlatformIntSetting { Value = 48000 } };
    }

    /// <summary>The game event an emitter plays on; Object Start plays it in Start.</summary>
    public enum EmitterGameEvent { None, ObjectStart }

    /// <summary>Plays its Event path on Play(), and in Start when PlayEvent is ObjectStart; Stop() stops and releases
    /// that instance. Params are applied on each Play, and SetParameter also sets them on a live instance.</summary>
    public class StudioEventEmitter : MonoBehaviour
    {
        public string Event = "";
        public EmitterGameEvent PlayEvent = EmitterGameEvent.None;
        public ParamRef[] Params = new ParamRef[0];
        public bool TriggerOnce;
        public bool OverrideAttenuation;
        public float OverrideMinDistance = -1f, OverrideMaxDistance = -1f;

        protected EventDescription eventDescription;
        protected EventInstance instance;
        protected bool hasTriggered;

        public EventInstance EventInstance { get { return instance; } }

        void Start() { if (PlayEvent == EmitterGameEvent.ObjectStart) Play(); }

        public void Lookup() { eventDescription = RuntimeManager.GetEventDescription(Event); }

        public virtual void Play()
        {
            if ((TriggerOnce && hasTriggered) || string.IsNullOrEmpty(Event)) return;
            if (!eventDescription.isValid()) Lookup();
            bool oneshot, is3D;
            eventDescription.isOneshot(out oneshot);
            eventDescription.is3D(out is3D);
            // A one-shot still sounding is left to finish on its own; a new instance is made.
            if (oneshot && instance.isValid()) { instance.release(); instance.clearHandle(); }
            if (!instance.isValid())
            {
                eventDescription.createInstance(out instance);
                if (is3D)
                {
                    instance.set3DAttributes(RuntimeUtils.To3DAttributes(gameObject));
                    RuntimeManager.AttachInstanceToGameObject(instance, transform, null);
                }
            }
            foreach (var p in Params) instance.setParameterValue(p.Name, p.Value);
            if (is3D && OverrideAttenuation)
            {
                instance.setProperty(EVENT_PROPERTY.MINIMUM_DISTANCE, OverrideMinDistance);
                instance.setProperty(EVENT_PROPERTY.MAXIMUM_DISTANCE, OverrideMaxDistance);
            }
            instance.start();
            hasTriggered = true;
        }

        public virtual void Stop()
        {
            if (instance.isValid()) { instance.stop(STOP_MODE.ALLOWFADEOUT); instance.release(); }
            instance.clearHandle();
        }

        public bool IsPlaying()
        {
            PLAYBACK_STATE state;
            return instance.getPlaybackState(out state) == FMOD.RESULT.OK && state != PLAYBACK_STATE.STOPPED;
        }

        public void SetParameter(string name, float value)
        {
            var p = Params.FirstOrDefault(x => x.Name == name);
            if (p == null) Params = Params.Concat(new[] { p = new ParamRef { Name = name } }).ToArray();
            p.Value = value;
            if (instance.isValid()) instance.setParameterValue(name, value);
        }
    }
}
