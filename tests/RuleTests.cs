/*
 * Checks edge cases that a normal run never reaches. Each test builds a fresh scene, then changes
 * one thing: a source left sounding, components added to the template, the listener's start pose,
 * a voice's volume, or the pitches read after Start.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on, each where a fault would hide from the job's own test.
public class RuleTests
{
    [Fact]
    public void AVoiceStillSoundingIsNotStartedAgain()
    {
        var roots = Program.BuildScene();
        Engine.Run(0.1f, roots);
        var sources = Scene.Voices(roots).Select(v => v.GetComponent<AudioSource>()).ToList();
        // A pitch of 0.0001 barely moves the head (on a 44100 Hz clip, about 2900 samples in 661
        // s), so sources stay playing and nothing should be started or logged.
        sources.ForEach(a => { a.pitch = 0.0001f; a.Play(); });
        Assert.Empty(Scene.Log(() => Engine.Run(661, roots)));
    }

    [Fact]
    public void AnAudioSourceAndEchoFilterOnTheTemplateAreUsed()
    {
        var roots = Program.BuildScene();
        var template = roots[3].GetComponent<randomConcentricSphere>().cube;
        // Added before Start copies the template; Instantiate gives each copy new components of
        // the same types.
        template.AddComponent<AudioSource>(); template.AddComponent<AudioEchoFilter>();
        Engine.Run(0.1f, roots);
        Assert.All(Scene.Voices(roots), v => Assert.True(v.GetComponent<AudioSource>().clip != null && !v.GetComponent<AudioEchoFilter>().enabled));
    }

    [Fact]
    public void ListenerTurnsBackPastMinus40()
    {
        var roots = Program.BuildScene();
        roots[0].transform.position = new Vector3(0, 0, -39.9f);
        // Faces back along z, 0.1 before the -40 bound, so the listener must turn and end at
        // -39.1.
        roots[0].transform.rotation = Quaternion.Euler(0, 180, 0);
        Engine.Run(10, roots);
        Assert.Equal(-39.1f, roots[0].transform.position.z, 2);
    }

    // A voice whose volume falls under 0.01 plays on to its end at its next forward turn.
    [Fact]
    public void AQuietVoiceEndsItsPasses()
    {
        var roots = Program.BuildScene();
        var turns = new Dictionary<AudioSource, int>();
        var backwards = new HashSet<AudioSource>();
        Scene.Step(roots, 659, () =>
        {
            foreach (var aud in Scene.Voices(roots).Select(v => v.GetComponent<AudioSource>()).Where(a => a != null))
            {
                // On a voice's first backward pass its volume becomes 0.015. One forward turn
                // takes it to 0.005, under 0.01, so it may turn forward at most once.
                if (aud.pitch < 0 && backwards.Add(aud) && turns.TryAdd(aud, 0)) { aud.volume = 0.015f; }
                if (aud.pitch > 0 && backwards.Remove(aud)) { turns[aud]++; }
            }
        });
        Assert.True(turns.Count > 130);
        Assert.All(turns.Values, t => Assert.True(t <= 1));
    }

    [Fact]
    public void PitchesFollowTheirShells()
    {
        var roots = Program.BuildScene();
        Engine.Run(0.1f, roots);
        float low = 0.75f * 0.00022636726f, top = 1 - low;
        var octaves = new[] { top, top * 0.5f, top * 0.25f, top * 0.125f };
        foreach (var voice in Scene.Voices(roots))
        {
            int shell = Scene.Shell(voice);
            float pitch = voice.GetComponent<AudioSource>().pitch;
            // Shells 5 and 7 take an exact octave step down from the top. The other shells draw
            // from a range, with shell 8 starting at 0.5.
            if (shell == 5 || shell == 7) { Assert.Contains(pitch, octaves); }
            else { Assert.InRange(pitch, (shell == 8 ? 0.5f : 0.0625f) - low, top); }
        }
    }
}
