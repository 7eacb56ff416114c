/*
 * Drives the AudioReverbZone on the same object through a slowly shifting set of custom values.
 * Start takes the component, enables it, switches it to the User preset and sets both distances to
 * 5555 so the zone spans a large area. Each Update then steps the decay HF ratio, decay time,
 * reverb level and reflections level by a fixed amount, reversing direction at each bound. It
 * writes those values and the constant ones to the zone.
 */
using UnityEngine;

public class reverbAnimator : MonoBehaviour
{
    public AudioReverbZone reverbZone;
    
    int rzRoom = -1000;
    /// <summary>
    /// Steps are applied per frame, not per second, so sweep speed follows the frame rate; for
    /// example, decay time climbs from 0.12 to 20 at 0.005 in about 3976 frames.
    /// </summary>
    float incDecayHFRatio = 0.001f, rzDecayHFRatio = 0.12f, incDecayTime = 0.005f, rzDecayTime = 0.12f;
    int incReverb = 1, rzReverb = -2000;
    float rzReverbDelay = 0.001f;
    int incReflections = 1, rzReflections = -10000;
    float rzReflectionsDelay = 0.1f, rzDiffusion = 0.1f, rzDensity = 50;
    
    // Start is called before the first frame update
    void Start()
    {
        reverbZone = GetComponent<AudioReverbZone>();
        reverbZone.enabled = true;
        reverbZone.reverbPreset = AudioReverbPreset.User;
        reverbZone.minDistance = 5555; reverbZone.maxDistance = 5555;
    }

    // Update is called once per frame
    void Update()
    {
        reverbZone.room = rzRoom;

        rzDecayHFRatio += incDecayHFRatio; if(rzDecayHFRatio <= 0.11f) { incDecayHFRatio *= -1; } if(rzDecayHFRatio >= 2) { incDecayHFRatio *= -1; }
        reverbZone.decayHFRatio = rzDecayHFRatio;
        rzDecayTime += incDecayTime; if(rzDecayTime <= 0.11f) { incDecayTime *= -1; } if(rzDecayTime >= 20) { incDecayTime *= -1; }
        reverbZone.decayTime = rzDecayTime;
        
        // Starting at -2000, the level rises by 1 each frame to 2000, about 4000 frames, then
        // falls back to -2001 and turns again.
        rzReverb += incReverb; if (rzReverb <= -2001) { incReverb *= -1; } if (rzReverb >= 2000) { incReverb *= -1; }
        reverbZone.reverb = rzReverb;
        reverbZone.reverbDelay = rzReverbDelay;
        
        rzReflections += incReflections; if (rzReflections <= -10000) { incReflections *= -1; } if (rzReflections >= 1000) { incReflections *= -1; }
        reverbZone.reflections = rzReflections;
        reverbZone.reflectionsDelay = rzReflectionsDelay;
        
        reverbZone.diffusion = rzDiffusion;
        reverbZone.density = rzDensity;
    }
}
