/*
 * Gives each sphere a clip, pitch, volume, colour and loop points chosen from its name and from
 * random draws, then plays it once at a random second of each 660-second cycle. Start sets
 * everything up and schedules tickTock every second; tickTock counts seconds and calls
 * playAutomatically when the drawn second comes round. During playback, Update watches the sample
 * position and bounces between the end and start loop points through playBackwards and
 * playForwards, lowering volume on each return, until the drawn number of passes is used up. The
 * darkened colour set at trigger time marks a play in progress, and Update restores colour, volume
 * and the trigger flag once the source stops.
 */
using UnityEngine;
using System;

public class v5_poly_pad_concentric_automatic : MonoBehaviour
{
    private float[] pitches = new float[13];
    private float[] cosmicOctaves = new float[4];
    /// <summary>
    /// Holds "forward" or "backward"; Update compares it to decide which loop point to test, and it
    /// is left at "forward" after the last pass.
    /// </summary>
    private string playDirection = "forward";
    private float volumeMax = 0.5f;
    private float volumeMin = 0.1f;

    AudioSource aud1;
    AudioEchoFilter dubber;

    AudioClip sound1, sound2, sound3, sound4, sound5, sound6, sound7, sound8, sound9, sound10, sound11;
    /// <summary>
    /// clipLength and clipLengthStart are the forward and backward turning points in samples;
    /// loopBackAndForthCount is the number of returns drawn per play and loopBandFCounting counts
    /// them.
    /// </summary>
    int clipLength, clipLengthStart, loopBackAndForthCount, loopBandFCounting, playTime, startTime;
    /// <summary>
    /// Set while a triggered play is under way so playAutomatically cannot restart it; cleared in
    /// Update when playback ends.
    /// </summary>
    bool triggerSwitch;
    float oneHertz = 0.00022636726f, threeQuartersHertz;
    Vector3 thisPos;
    Color thisColor;
    float thisVolume;
    float thisPosX,thisPosY,thisPosZ;
    Vector3 thisSize;

    MeshRenderer myMeshRenderer;
    Renderer myRenderer;

    /// <summary>
    /// seconds counts tickTock calls within the current 660-second cycle; automaticPlaySeconds is
    /// the second at which playback starts.
    /// </summary>
    int seconds, automaticPlaySeconds;

    void Start()
    {
        // First call comes after one second, then one every second.
        InvokeRepeating("tickTock", 1.0f, 1.0f);
        // The int Range excludes 660, so the draw is 0 to 659; because seconds is incremented
        // before the comparison, a draw of 0 gives no play in that cycle.
        automaticPlaySeconds = UnityEngine.Random.Range(0, 660);

        // Subtracted from the upper pitch bounds and the octave base below, so those pitches sit
        // just under whole values.
        threeQuartersHertz = oneHertz * 0.75f;

        gameObject.transform.localScale = new Vector3(UnityEngine.Random.Range(0.95f, 1.15f), UnityEngine.Random.Range(0.95f, 1.15f), UnityEngine.Random.Range(0.95f, 1.15f));
        thisSize = gameObject.transform.localScale;
        
        thisPos = gameObject.transform.position;
        thisPosX = thisPos.x; thisPosY = thisPos.y; thisPosZ = thisPos.z;
        
        // assigning AudioSource and Clip
        if (!gameObject.TryGetComponent<AudioSource>(out aud1)) { aud1 = gameObject.AddComponent<AudioSource>(); }
        sound1 = (AudioClip)Resources.Load("Sounds/v5_poly_pad14_C#4"); sound2 = (AudioClip)Resources.Load("Sounds/v5_poly_pad13_C#5"); sound3 = (AudioClip)Resources.Load("Sounds/v5_poly_pad3_C#4"); sound4 = (AudioClip)Resources.Load("Sounds/v5_poly_pad12_C#5"); sound5 = (AudioClip)Resources.Load("Sounds/v5_poly_pad6_bass_C#1"); sound6 = (AudioClip)Resources.Load("Sounds/rain"); sound7 = (AudioClip)Resources.Load("Sounds/GrandPianoC#1"); sound8 = (AudioClip)Resources.Load("Sounds/GrandPianoC#5"); sound9 = (AudioClip)Resources.Load("Sounds/GrandPianoPadC#5");
        
        // Name matching uses IndexOf, so a name such as "sphere10_0" would match "sphere1" too;
        // with no match the clip stays null and reading its samples for the loop points throws.
        if(gameObject.name.IndexOf("sphere1") != -1) { aud1.clip = sound1; }
        if(gameObject.name.IndexOf("sphere2") != -1) { aud1.clip = sound2; }
        if(gameObject.name.IndexOf("sphere3") != -1) { aud1.clip = sound3; }
        if(gameObject.name.IndexOf("sphere4") != -1) { aud1.clip = sound4; }
        if(gameObject.name.IndexOf("sphere5") != -1) { aud1.clip = sound5; }
        if(gameObject.name.IndexOf("sphere6") != -1) { aud1.clip = sound6; }
        if(gameObject.name.IndexOf("sphere7") != -1) { aud1.clip = sound7; }
        if(gameObject.name.IndexOf("sphere8") != -1) { aud1.clip = sound8; }
        if(gameObject.name.IndexOf("sphere9") != -1) { aud1.clip = sound9; }
        
        // Four pitches an octave apart, each half the one before: with b = 1 - threeQuartersHertz
        // they are b, b/2, b/4 and b/8.
        cosmicOctaves[0] = 1 - threeQuartersHertz; cosmicOctaves[1] = cosmicOctaves[0] * 0.5f; cosmicOctaves[2] = cosmicOctaves[0] * 0.25f; cosmicOctaves[3] = cosmicOctaves[0] * 0.125f;
        pitches[0] = 0.0625f;
        pitches[1] = pitches[0] * 1.3333f;
        pitches[2] = pitches[1] * 1.3333f;
        pitches[3] = pitches[2] * 1.3333f;
        pitches[4] = pitches[3] * 1.3333f;
        pitches[5] = pitches[4] * 1.3333f;
        pitches[6] = pitches[5] * 1.3333f;
        pitches[7] = pitches[6] * 1.3333f;
        pitches[8] = pitches[7] * 1.3333f;
        pitches[9] = pitches[8] * 1.3333f;
        pitches[10] = pitches[9] * 1.3333f;
        pitches[11] = pitches[10] * 1.3333f;
        pitches[12] = pitches[11] * 1.3333f;

        // Loop points are percentages of the clip: the end falls at 55–87% and the start at
        // 11–43%, so the start is always before the end. For example, a 100000-sample clip with
        // draws 60 and 20 gives clipLength 60000 and clipLengthStart 20000.
        int changeEndPoint = UnityEngine.Random.Range(55,88), changeStartPoint = UnityEngine.Random.Range(11,44);
        // The multiplication and division are int arithmetic, so the product of samples and
        // percentage must stay below int.MaxValue.
        clipLength = (int)Mathf.Floor((aud1.clip.samples * changeEndPoint) / 100);
        clipLengthStart = (int)Mathf.Floor((aud1.clip.samples * changeStartPoint) / 100);
        
        // The three piano clips use a fixed backward turning point at sample 9000 instead of a
        // percentage.
        if((aud1.clip == sound7) || (aud1.clip == sound8) || (aud1.clip == sound9)) { clipLengthStart = 9000; }
        
        // Default pitch range; sound5 and sound7 then get one of the octave pitches, and sound8 is
        // narrowed to the upper half.
        aud1.pitch = UnityEngine.Random.Range(0.0625f - threeQuartersHertz, 1 - threeQuartersHertz);
        if(aud1.clip == sound5) { aud1.pitch = cosmicOctaves[UnityEngine.Random.Range(0,cosmicOctaves.Length)]; }
        if(aud1.clip == sound7) { aud1.pitch = cosmicOctaves[UnityEngine.Random.Range(0,cosmicOctaves.Length)]; }
        if(aud1.clip == sound8) { aud1.pitch = UnityEngine.Random.Range(0.5f - threeQuartersHertz, 1 - threeQuartersHertz); }
        
        // Kept in thisVolume so Update can restore it after playForwards has lowered it.
        aud1.volume = UnityEngine.Random.Range(volumeMin, volumeMax);
        thisVolume = aud1.volume;
        // Fully 3D, with linear fall-off from 1 to 200 units, no Doppler shift and the full signal
        // sent into reverb zones.
        aud1.spatialize = true; aud1.spatialBlend = 1.0f; aud1.dopplerLevel = 0; aud1.rolloffMode = AudioRolloffMode.Linear; aud1.minDistance = 1.0f; aud1.maxDistance = 200.0f; aud1.reverbZoneMix = 1.0f;

        // assigning AudioEchoFilter
        if (!gameObject.TryGetComponent<AudioEchoFilter>(out dubber)) { dubber = gameObject.AddComponent<AudioEchoFilter>(); }
        // Added disabled; its delay is an int draw from 10 to 4999 milliseconds, with random decay
        // and wet mix.
        dubber.enabled = false;
        dubber.delay = UnityEngine.Random.Range(10,5000); dubber.decayRatio = UnityEngine.Random.Range(0, 0.75f); dubber.dryMix = 1; dubber.wetMix = UnityEngine.Random.Range(0, 0.75f);

        // assigning MeshRenderer
        myMeshRenderer = gameObject.GetComponent<MeshRenderer>();
        myMeshRenderer.enabled = true;
        myRenderer = gameObject.GetComponent<Renderer>();
        // Each shell gets a fixed hue with full saturation and value; sphere9 alone gets half
        // saturation, so its colour is paler.
        if(gameObject.name.IndexOf("sphere1") != -1) { myRenderer.material.color = UnityEngine.Random.ColorHSV(0.0f, 0.0f, 1, 1, 1, 1, 1, 1); }
        if(gameObject.name.IndexOf("sphere2") != -1) { myRenderer.material.color = UnityEngine.Random.ColorHSV(0.08f, 0.08f, 1, 1, 1, 1, 1, 1); }
        if(gameObject.name.IndexOf("sphere3") != -1) { myRenderer.material.color = UnityEngine.Random.ColorHSV(0.15f, 0.15f, 1, 1, 1, 1, 1, 1); }
        if(gameObject.name.IndexOf("sphere4") != -1) { myRenderer.material.color = UnityEngine.Random.ColorHSV(0.19f, 0.19f, 1, 1, 1, 1, 1, 1); }
        if(gameObject.name.IndexOf("sphere5") != -1) { myRenderer.material.color = UnityEngine.Random.ColorHSV(0.37f, 0.37f, 1, 1, 1, 1, 1, 1); }
        if(gameObject.name.IndexOf("sphere6") != -1) { myRenderer.material.color = UnityEngine.Random.ColorHSV(0.5f, 0.5f, 1, 1, 1, 1, 1, 1); }
        if(gameObject.name.IndexOf("sphere7") != -1) { myRenderer.material.color = UnityEngine.Random.ColorHSV(0.666f, 0.666f, 1, 1, 1, 1, 1, 1); }
        if(gameObject.name.IndexOf("sphere8") != -1) { myRenderer.material.color = UnityEngine.Random.ColorHSV(0.8f, 0.8f, 1, 1, 1, 1, 1, 1); }
        if(gameObject.name.IndexOf("sphere9") != -1) { myRenderer.material.color = UnityEngine.Random.ColorHSV(0.0f, 0.0f, 0.5f, 0.5f, 1.0f, 1, 1, 1); }
        // Reference colour: playAutomatically changes the material colour, and Update treats any
        // difference from this value as a play in progress.
        thisColor = myRenderer.material.color;
    }
    
    public void tickTock()
    {
        seconds++;
        if(seconds == automaticPlaySeconds) { playAutomatically(); }
        // After 660 ticks the cycle restarts with a freshly drawn play second.
        if(seconds >= 660) { seconds = 0; automaticPlaySeconds = UnityEngine.Random.Range(0, 660); }
    }
    
    void playAutomatically()
    {
        // Skips if a play is already under way, whether it was flagged by triggerSwitch or the
        // source is still sounding.
        if(!triggerSwitch && !aud1.isPlaying)
        {
            triggerSwitch = true;

            // Draws 1 to 4 returns from the end point back toward the start.
            loopBackAndForthCount = UnityEngine.Random.Range(1,5);
            loopBandFCounting = 0;

            float h, s, v; Color.RGBToHSV(thisColor, out h, out s, out v);
            // Value 0 and alpha 0 make the sphere black while it sounds, and this colour differs
            // from thisColor so Update can detect the end.
            Color newColor = Color.HSVToRGB(h,s,0); newColor.a = 0;

            myRenderer.material.color = newColor;
            aud1.Play();
            Debug.Log(gameObject.name + "sound: " + aud1.clip + ", pitch: " + aud1.pitch + ", colour: " + myRenderer.material.color);
        }
    }

    void Update()
    {
        // Playback has ended, so the colour and volume are restored and the object can be triggered again.
        if(!aud1.isPlaying && (myRenderer.material.color != thisColor)) { myRenderer.material.color = thisColor; aud1.volume = thisVolume; triggerSwitch = false; }

        // stuck in a loop
        if(aud1.isPlaying)
        {
            // At the end point with passes left, playback turns around; once loopBandFCounting
            // reaches the count, the clip plays on to its natural end.
            if((playDirection == "forward") && (aud1.timeSamples >= clipLength) && (loopBandFCounting < loopBackAndForthCount)) { playBackwards(aud1.timeSamples, aud1.pitch); }
            // Not limited by the pass count, so every backward run turns forward again at the
            // start point.
            if((playDirection == "backward") && (aud1.timeSamples <= clipLengthStart)) { playForwards(aud1.timeSamples, aud1.pitch); }
        }
    }
    
    void playBackwards(int position,float pitch)
    {
        // Unity plays a clip in reverse at negative pitch; stopping, repositioning to the current
        // sample and restarting continues playback from the same point in the other direction.
        aud1.Stop(); aud1.timeSamples = position; aud1.pitch  = -pitch; aud1.Play();
        playDirection = "backward";
    }
    
    void playForwards(int position,float pitch)
    {
        // Negating the already negative pitch restores the original forward pitch.
        aud1.Stop(); aud1.timeSamples = position; aud1.pitch  = -pitch;
        // Each return lowers volume by 0.01; for example, 0.3 with three returns ends at 0.27 and
        // is restored later from thisVolume.
        aud1.volume -= 0.01f;
        playDirection = "forward";
        // Once volume falls below 0.01 the count is set to its maximum, so the next forward run
        // goes to the end of the clip instead of turning.
        loopBandFCounting++; if(aud1.volume < 0.01f) { loopBandFCounting = loopBackAndForthCount; }
        aud1.Play();
    }
}
