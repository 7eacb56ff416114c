/*
 * Runs the same per-frame reverb sweep as reverbAnimator on this object's AudioReverbZone, but
 * with lower peaks: decay time turns at 10 instead of 20 and reverb level at 1000 instead of 2000.
 */
using UnityEngine;

public class reverbAnimator2 : MonoBehaviour
{
    public AudioReverbZone reverbZone;
    
    int rzRoom = -1000;
    float incDecayHFRatio = 0.001f, rzDecayHFRatio = 0.12f, incDecayTime = 0.005f, rzDecayTime = 0.12f;
    int incReverb = 1, rzReverb = -2000;
    float rzReverbDelay = 0.001f;
    int incReflections = 1, rzReflections = -10000;
    float rzReflectionsDelay = 0.1f, rzDiffusion = 0.1f, rzDensity = 50;
    
    // Start is called before the first frame update
    void Start()
    {
        // GetComponent replaces any zone assigned in the Inspector; with no AudioReverbZone on the
        // object, the next line throws.
        reverbZone = GetComponent<AudioReverbZone>();
        reverbZone.enabled = true;
        reverbZone.reverbPreset = AudioReverbPreset.User;
        reverbZone.minDistance = 5555; reverbZone.maxDistance = 5555;
    }

    // Update is called once per frame
    void Update()
    {
        reverbZone.room = rzRoom;

        // Bounce pattern: add the step, then flip its sign once the value passes either bound. For
        // example, the ratio rises from 0.12 to 2 at 0.001 per frame (about 1880 frames), then
        // falls to 0.11.
        rzDecayHFRatio += incDecayHFRatio; if(rzDecayHFRatio <= 0.11f) { incDecayHFRatio *= -1; } if(rzDecayHFRatio >= 2) { incDecayHFRatio *= -1; }
        reverbZone.decayHFRatio = rzDecayHFRatio;
        rzDecayTime += incDecayTime; if(rzDecayTime <= 0.11f) { incDecayTime *= -1; } if(rzDecayTime >= 10) { incDecayTime *= -1; }
        reverbZone.decayTime = rzDecayTime;
        
        // From -2000 up to 1000 takes about 3000 frames, then the level heads back down to -2001.
        rzReverb += incReverb; if (rzReverb <= -2001) { incReverb *= -1; } if (rzReverb >= 1000) { incReverb *= -1; }
        reverbZone.reverb = rzReverb;
        reverbZone.reverbDelay = rzReverbDelay;
        
        // Starts at the -10000 floor and climbs to 1000 at 1 per frame, about 11000 frames each
        // way.
        rzReflections += incReflections; if (rzReflections <= -10000) { incReflections *= -1; } if (rzReflections >= 1000) { incReflections *= -1; }
        reverbZone.reflections = rzReflections;
        reverbZone.reflectionsDelay = rzReflectionsDelay;
        
        reverbZone.diffusion = rzDiffusion;
        reverbZone.density = rzDensity;
    }
}
