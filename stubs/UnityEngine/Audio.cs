// Stand-in for the game engine's audio and resources: only the members that the scripts in src/
// call. It sounds nothing; an AudioSource only moves its play head through the clip.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples, frequency;
    }

    public enum AudioRolloffMode { Logarithmic, Linear }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1;
        public bool spatialize;
        public float spatialBlend, dopplerLevel = 1;
        public AudioRolloffMode rolloffMode;
        public float minDistance = 1, maxDistance = 500, reverbZoneMix = 1;
        double playHead;

        public bool isPlaying { get; private set; }

        public int timeSamples
        {
            get { return (int)playHead; }
            set { playHead = value; }
        }

        // Plays on from wherever timeSamples stands.
        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
            playHead = 0;
        }

        // A negative pitch plays backwards; the clip stops at its end, or at its start going back.
        internal override void Tick()
        {
            if (!isPlaying) { return; }
            playHead += pitch * clip.frequency * Time.deltaTime;
            if (playHead < 0 || playHead >= clip.samples) { Stop(); }
        }
    }

    public class AudioEchoFilter : Behaviour
    {
        public float delay = 500, decayRatio = 0.5f, dryMix = 1, wetMix = 1;
    }

    public enum AudioReverbPreset { Off, User }

    public class AudioReverbZone : Behaviour
    {
        public AudioReverbPreset reverbPreset;
        public float minDistance = 10, maxDistance = 15;
        public int room, reverb, reflections;
        public float decayHFRatio, decayTime, reverbDelay, reflectionsDelay, diffusion, density;
    }

    public static class Resources
    {
        // Loads Resources/<path>.wav beside the program, reading the clip's size from its header.
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav");
            if (!File.Exists(file)) { return null; }
            var clip = new AudioClip { name = Path.GetFileName(path) };
            using (var reader = new BinaryReader(File.OpenRead(file)))
            {
                reader.ReadBytes(12);
                int frameSize = 1;
                while (true)
                {
                    string id = Encoding.ASCII.GetString(reader.ReadBytes(4));
                    int size = reader.ReadInt32();
                    if (id == "data") { clip.samples = size / frameSize; return clip; }
                    byte[] chunk = reader.ReadBytes(size + size % 2);
                    // fmt: channels at 2, sample rate at 4, bits per sample at 14.
                    if (id == "fmt ") { clip.frequency = BitConverter.ToInt32(chunk, 4); frameSize = BitConverter.ToInt16(chunk, 2) * BitConverter.ToInt16(chunk, 14) / 8; }
                }
            }
        }
    }
}
