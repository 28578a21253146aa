/*
 * Records an FMOD music event into an AudioAnimation asset. Each frame while the event plays, the
 * loudest point of an FFT spectrum becomes a curve key. Once playback stops, flat runs in the
 * curve are thinned and the component disables itself. Start must create and start the instance
 * before Update polls it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class AudioAnimCurveWriter : MonoBehaviour
{
    FMOD.DSP fft;
    FMOD.Studio.EventInstance musicInstance;
    List<AudioManager.SpectrumPoint> freqArray = new List<AudioManager.SpectrumPoint>();
    public AudioAnimation AudioAnimation;
    public int count;


    AudioManager.Spectrum spectrum;

    void Start()
    {

        freqArray = new List<AudioManager.SpectrumPoint>();

        musicInstance = AudioManager.instance.CreateEventInstance(AudioAnimation.EventName);
        musicInstance.start();

    }

    // Update is called once per frame
    void Update()
    {
        // Playback state is looked up by event name through AudioManager, not through
        // musicInstance.
        if (AudioManager.instance.GetEventInstanceState(AudioAnimation.EventName) != FMOD.Studio.PLAYBACK_STATE.STOPPED)
        {
            try
            {
                spectrum = AudioManager.instance.SetSpectrumThresholds(AudioManager.instance.GetSpectrumData(AudioAnimation.EventName,
                    ref fft,
                    2048,
                    FMOD.DSP_FFT_WINDOW.HANNING),
                    AudioManager.instance.GetThresholdArray(AudioAnimation.EventName));


                AudioManager.SpectrumPoint latchPoint = new AudioManager.SpectrumPoint();

                // The first and last frequency bins are skipped, and the strict comparison keeps
                // the earliest point among equal amplitudes.
                for (int i = 1; i < spectrum.Channels[0].FrequencyBins.Count - 1; i++)
                {
                    foreach (AudioManager.SpectrumPoint p in spectrum.Channels[0].FrequencyBins[i].SpectrumPoints)
                    {
                        if (p.Amplitude > latchPoint.Amplitude)
                        {
                            latchPoint = p;
                        }
                        

                    }
                }
                // A frequency of exactly 1500 is replaced with the previous frame's frequency, if any.
                if(latchPoint.Frequency == 1500f && freqArray.Count > 0)
                {
                    latchPoint.Frequency = freqArray[freqArray.Count - 1].Frequency;
                }

                freqArray.Add(latchPoint);
                
                
                // Keys are timed by the event's timeline position, so the curve's x axis follows
                // the music rather than frame time.
                AudioAnimation.FFTCurve.AddKey(new Keyframe(AudioManager.instance.GetEventTimeLinePosition(AudioAnimation.EventName), latchPoint.Frequency));
                count = freqArray.Count;
                
            }

            catch(Exception e)
            {

                if(e is NullReferenceException || e is IndexOutOfRangeException || e is InvalidOperationException)
                {
                    Debug.Log(gameObject.name + "no audio data found");
                }


                
            }


            

            
        }
    
       else
        {
            // A copy of the raw curve is thinned; FFTCurve keeps every recorded key.
            AudioAnimation.frequenciesCurve = new AnimationCurve(AudioAnimation.FFTCurve.keys);
            for (int k = 1; k < AudioAnimation.frequenciesCurve.length - 2; k++)
            {

                // A key equal to both neighbours is dropped. The next key then shifts into index k
                // and is passed over, so values 2,2,2,2 lose only index 1.
                if (AudioAnimation.frequenciesCurve.keys[k].value == AudioAnimation.frequenciesCurve.keys[k - 1].value
                   && AudioAnimation.frequenciesCurve.keys[k].value == AudioAnimation.frequenciesCurve.keys[k + 1].value)
                {
                    AudioAnimation.frequenciesCurve.RemoveKey(k);
                }
                
            }

            // Disabling stops Update, so the trimming runs only once.
            enabled = false;
            
        }

    }

    private void OnDestroy()
    {
        
        musicInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        musicInstance.release();
    }

}
