// Stand-in for FMOD's low-level C# API (namespace FMOD): RESULT codes, the core System, channel groups,
// channels and DSPs. Nothing is mixed here: DSP and channel calls answer OK with empty data (no channels,
// a zero-channel FFT spectrum), but DSPs keep their type and parameters and channel groups keep added DSPs.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace FMOD
{
    public enum RESULT { OK, ERR_BADCOMMAND, ERR_EVENT_NOTFOUND, ERR_INVALID_HANDLE, ERR_INVALID_PARAM }
    public enum TIMEUNIT { MS }
    public enum DSP_TYPE { UNKNOWN, OSCILLATOR, FFT }
    public enum DSP_OSCILLATOR { TYPE, RATE }
    public enum DSP_FFT { WINDOWSIZE, WINDOWTYPE, SPECTRUMDATA }
    public enum DSP_FFT_WINDOW { HANNING }

    public struct VECTOR { public float x, y, z; }
    public struct ATTRIBUTES_3D { public VECTOR position, velocity, forward, up; }

    /// <summary>FFT read-out as laid out in memory by DSP.getParameterData; spectrum is numchannels arrays of length bins.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DSP_PARAMETER_FFT
    {
        public int length, numchannels;
        public float[][] spectrum
        {
            get { var s = new float[numchannels][]; for (int i = 0; i < numchannels; i++) s[i] = new float[length]; return s; }
        }
    }

    /// <summary>The low-level system (RuntimeManager.LowlevelSystem).</summary>
    public struct System
    {
        public RESULT createDSPByType(DSP_TYPE type, out DSP dsp) { dsp = new DSP(new DspState { Type = type }); return RESULT.OK; }
    }

    internal sealed class DspState
    {
        internal DSP_TYPE Type;
        internal readonly Dictionary<int, float> Params = new Dictionary<int, float>();
    }

    public struct DSP
    {
        static IntPtr emptyFft;
        internal DspState s;
        internal DSP(DspState s) { this.s = s; }

        public bool hasHandle() { return s != null; }
        public RESULT getType(out DSP_TYPE type) { type = s == null ? DSP_TYPE.UNKNOWN : s.Type; return s == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK; }
        public RESULT setParameterInt(int index, int value) { return setParameterFloat(index, value); }
        public RESULT setParameterFloat(int index, float value) { if (s != null) s.Params[index] = value; return s == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK; }
        /// <summary>FFT SPECTRUMDATA points at a zeroed DSP_PARAMETER_FFT (no channels); other data is empty.</summary>
        public RESULT getParameterData(int index, out IntPtr data, out uint length)
        {
            data = IntPtr.Zero; length = 0;
            if (s == null) return RESULT.ERR_INVALID_HANDLE;
            if (s.Type != DSP_TYPE.FFT || index != (int)DSP_FFT.SPECTRUMDATA) return RESULT.OK;
            length = (uint)Marshal.SizeOf(typeof(DSP_PARAMETER_FFT));
            if (emptyFft == IntPtr.Zero) { emptyFft = Marshal.AllocHGlobal((int)length); Marshal.StructureToPtr(new DSP_PARAMETER_FFT(), emptyFft, false); }
            data = emptyFft;
            return RESULT.OK;
        }
    }

    internal sealed class ChannelGroupState
    {
        internal readonly Func<bool> Playing;
        internal readonly List<DspState> Dsps = new List<DspState>();
        internal ChannelGroupState(Func<bool> playing) { Playing = playing; }
    }

    /// <summary>Channel group of an event instance or bus: playing state and a DSP chain, no sub-groups or channels.</summary>
    public struct ChannelGroup
    {
        internal ChannelGroupState s;
        internal ChannelGroup(ChannelGroupState s) { this.s = s; }

        RESULT R(bool ok) { return s == null ? RESULT.ERR_INVALID_HANDLE : ok ? RESULT.OK : RESULT.ERR_INVALID_PARAM; }
        public RESULT isPlaying(out bool playing) { playing = s != null && s.Playing(); return R(true); }
        public RESULT getNumDSPs(out int count) { count = s == null ? 0 : s.Dsps.Count; return R(true); }
        public RESULT getDSP(int index, out DSP dsp)
        {
            bool ok = s != null && index >= 0 && index < s.Dsps.Count;
            dsp = new DSP(ok ? s.Dsps[index] : null);
            return R(ok);
        }
        public RESULT getDSPIndex(DSP dsp, out int index) { index = s == null ? -1 : s.Dsps.IndexOf(dsp.s); return R(index >= 0); }
        public RESULT addDSP(int index, DSP dsp)
        {
            if (s == null || dsp.s == null) return RESULT.ERR_INVALID_HANDLE;
            s.Dsps.Remove(dsp.s);
            s.Dsps.Insert(Math.Max(0, Math.Min(index, s.Dsps.Count)), dsp.s);
            return RESULT.OK;
        }
        public RESULT getNumGroups(out int count) { count = 0; return R(true); }
        public RESULT getGroup(int index, out ChannelGroup group) { group = new ChannelGroup(); return R(false); }
        public RESULT getNumChannels(out int count) { count = 0; return R(true); }
        public RESULT getChannel(int index, out Channel channel) { channel = new Channel(); return R(false); }
    }

    /// <summary>A playing channel; none are ever handed out, so a Channel has no handle.</summary>
    public struct Channel
    {
        public bool hasHandle() { return false; }
        public RESULT getLoopPoints(out uint loopstart, TIMEUNIT loopstarttype, out uint loopend, TIMEUNIT loopendtype)
        {
            loopstart = 0; loopend = 0;
            return RESULT.ERR_INVALID_HANDLE;
        }
    }
}
