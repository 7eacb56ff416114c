/*
 * Checks the scene's behaviour from the outside: each test builds a fresh scene with
 * Program.BuildScene, runs it with Engine.Run or frame by frame with Scene.Step, then inspects the
 * voices under the Spheres root (roots[3]), the listener (roots[0]) or a reverb zone (roots[1],
 * roots[2]). A 0.1 s run only lets Start lay out the copies. Runs of 659 to 760 s cover whole
 * cycles of playing, reversing, logging and restoring. Scene.Log captures the console, so the
 * tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// One test a job of ../shared/JOBS.md, each through the scene as the example builds it.
public class JobTests
{
    [Fact]
    public void ShellsHoldTheirCopiesAtTheirRadii()
    {
        var roots = Program.BuildScene();
        Engine.Run(0.1f, roots);
        var voices = Scene.Voices(roots);
        // Shell s holds counts[s] copies at radius radii[s], named sphere{s+1}_{i} in creation
        // order, for 9 × 6 + 19 + 39 + 39 = 151 voices.
        int[] counts = { 9, 9, 9, 9, 9, 9, 19, 39, 39 }, radii = { 65, 60, 55, 50, 45, 40, 30, 20, 10 };
        var expected = Enumerable.Range(0, 9).SelectMany(s => Enumerable.Range(0, counts[s]).Select(i => ("sphere" + (s + 1) + "_" + i, radii[s]))).ToList();
        Assert.Equal(expected.Select(e => e.Item1), voices.Select(v => v.gameObject.name));
        for (int i = 0; i < voices.Count; i++)
        {
            var p = voices[i].position;
            Assert.Equal(expected[i].Item2, MathF.Sqrt(p.x * p.x + p.y * p.y + p.z * p.z), 2);
        }
        // Copies get their own rotations, so two neighbours should differ.
        Assert.NotEqual(voices[0].rotation, voices[1].rotation);
    }

    [Fact]
    public void VoicesTakeTheirShellsSampleSoundAndColour()
    {
        var roots = Program.BuildScene();
        Engine.Run(0.1f, roots);
        // Expected hue for shells 1 to 9. Shell 9 shares hue 0 with shell 1 but is told apart by
        // saturation 0.5.
        float[] hues = { 0, 0.08f, 0.15f, 0.19f, 0.37f, 0.5f, 0.666f, 0.8f, 0 };
        foreach (var voice in Scene.Voices(roots))
        {
            int shell = Scene.Shell(voice);
            var s = voice.localScale;
            Assert.All(new[] { s.x, s.y, s.z }, a => Assert.InRange(a, 0.95f, 1.15f));
            var aud = voice.GetComponent<AudioSource>();
            Assert.Equal(Scene.Clips[shell - 1], aud.clip.name);
            Assert.InRange(aud.volume, 0.1f, 0.5f);
            Assert.True(aud.spatialize && aud.spatialBlend == 1 && aud.dopplerLevel == 0 && aud.rolloffMode == AudioRolloffMode.Linear);
            Assert.True(aud.minDistance == 1 && aud.maxDistance == 200 && aud.reverbZoneMix == 1);
            var echo = voice.GetComponent<AudioEchoFilter>();
            Assert.False(echo.enabled);
            Assert.InRange(echo.delay, 10, 5000);
            Color.RGBToHSV(voice.GetComponent<Renderer>().material.color, out float h, out float sat, out float v);
            Assert.Equal(hues[shell - 1], h, 3);
            Assert.Equal(shell == 9 ? 0.5f : 1, sat, 3);
        }
    }

    [Fact]
    public void VoicesStartOnceACycleGoingDarkAndLogging()
    {
        var roots = Program.BuildScene();
        var log = Scene.Log(() => Engine.Run(659, roots));
        // Only a draw of second 0 skips a cycle.
        Assert.InRange(log.Length, 140, 151);
        // The text before "sound" is the voice's name, so no voice logs twice in 659 s.
        Assert.Equal(log.Length, log.Select(l => l.Split("sound")[0]).Distinct().Count());
        foreach (var line in log)
        {
            // Each line names the voice, its shell's clip and its pitch, with a colour of all
            // zeros, alpha included.
            var m = Regex.Match(line, @"^sphere(\d)_\d+sound: (.+), pitch: [\d.]+, colour: RGBA\(0\.000, 0\.000, 0\.000, 0\.000\)$");
            Assert.True(m.Success, line);
            Assert.Equal(Scene.Clips[int.Parse(m.Groups[1].Value) - 1], m.Groups[2].Value);
        }
    }

    // Tracks each voice frame by frame: where it turns, its volume, and where it stops.
    [Fact]
    public void VoicesRockBackAndForthThenPlayToTheEnd()
    {
        var roots = Program.BuildScene();
        // The previous frame's view of each source, plus how many backward-to-forward turns it has
        // made since it last stopped.
        var last = new Dictionary<AudioSource, (float pitch, float volume, int time, bool playing, int passes)>();
        int finished = 0;
        Scene.Step(roots, 659, () =>
        {
            foreach (var voice in Scene.Voices(roots))
            {
                var aud = voice.GetComponent<AudioSource>();
                if (aud == null) { continue; }
                if (!last.TryGetValue(aud, out var was)) { was = (aud.pitch, aud.volume, 0, false, 0); }
                int samples = aud.clip.samples;
                // Samples the play head moves per frame; pitch 1 on a 44100 Hz clip gives 44100 /
                // 60 = 735.
                float step = Math.Abs(aud.pitch) * aud.clip.frequency * Time.deltaTime;
                // A turn from forward to backward must come between 55% and 88% of the clip.
                if (aud.pitch < 0 && was.pitch > 0) { Assert.InRange(was.time, samples * 0.55f, samples * 0.88f); }
                // The head seen on the last backward frame must lie within one step below the
                // turning point, with 1 more for the int truncation of timeSamples.
                if (aud.pitch > 0 && was.pitch < 0)
                {
                    // Piano clips turn at sample 9000, the others at 11 to 43 percent.
                    if (Scene.Shell(voice) >= 7) { Assert.InRange(was.time, 9000 - step - 1, 9000); }
                    else { Assert.InRange(was.time, samples * 0.11f - step - 1, samples * 0.43f); }
                    // Each forward turn lowers the volume by exactly 0.01.
                    Assert.Equal(was.volume - 0.01f, aud.volume);
                    was.passes++;
                }
                // On a stop, the voice must have turned 1 to 4 times and ended going forward
                // within one step of its last sample, where AudioSource.Tick stops it.
                if (!aud.isPlaying && was.playing)
                {
                    Assert.InRange(was.passes, 1, 4);
                    Assert.True(was.pitch > 0 && was.time >= samples - step - 1);
                    was.passes = 0; finished++;
                }
                last[aud] = (aud.pitch, aud.volume, aud.timeSamples, aud.isPlaying, was.passes);
            }
        });
        // Most of the 151 voices must finish at least one cycle.
        Assert.True(finished > 130);
    }

    [Fact]
    public void VoicesGetTheirColourBackAndStartAgain()
    {
        var roots = Program.BuildScene();
        Engine.Run(0.1f, roots);
        var starts = Scene.Voices(roots).ToDictionary(v => v, v => (v.GetComponent<Renderer>().material.color, v.GetComponent<AudioSource>().volume));
        var log = Scene.Log(() => Engine.Run(760, roots));
        // Colour and volume are back to where they started.
        Assert.All(starts, c => Assert.True(c.Key.GetComponent<AudioSource>().isPlaying || (c.Key.GetComponent<Renderer>().material.color, c.Key.GetComponent<AudioSource>().volume) == c.Value));
        Assert.True(log.Length > 140);
        // Over 760 s at least one voice logs twice, so it was started again.
        Assert.Contains(log.GroupBy(l => l.Split("sound")[0]), g => g.Count() == 2);
    }

    [Fact]
    public void ListenerGlidesAndTurnsBackPast40()
    {
        var roots = Program.BuildScene();
        Engine.Run(700, roots);
        Assert.Equal(10, roots[0].transform.position.z, 1);
    }

    /// <summary>
    /// Zone 1 sweeps decayTime up to 20 and reverb up to 2000; zone 2 sweeps to 10 and 1000.
    /// </summary>
    [Theory]
    [InlineData(1, 20, 2000)]
    [InlineData(2, 10, 1000)]
    public void ReverbZonesSweepBetweenTheirBounds(int root, float decayTimeMax, int reverbMax)
    {
        var roots = Program.BuildScene();
        var zone = roots[root].GetComponent<AudioReverbZone>();
        var seen = new List<(float, float, int, int)>();
        Scene.Step(roots, 700, () => seen.Add((zone.decayHFRatio, zone.decayTime, zone.reverb, zone.reflections)));
        Assert.True(zone.enabled && zone.reverbPreset == AudioReverbPreset.User && zone.minDistance == 5555 && zone.maxDistance == 5555);
        Assert.True(zone.room == -1000 && zone.reverbDelay == 0.001f && zone.reflectionsDelay == 0.1f && zone.diffusion == 0.1f && zone.density == 50);
        Assert.InRange(seen.Min(s => s.Item1), 0.108f, 0.11f); Assert.InRange(seen.Max(s => s.Item1), 2, 2.002f);
        Assert.InRange(seen.Min(s => s.Item2), 0.105f, 0.11f); Assert.InRange(seen.Max(s => s.Item2), decayTimeMax, decayTimeMax + 0.006f);
        Assert.Equal((-2001, reverbMax), (seen.Min(s => s.Item3), seen.Max(s => s.Item3)));
        Assert.Equal((-10000, 1000), (seen.Min(s => s.Item4), seen.Max(s => s.Item4)));
    }

    [Fact]
    public void SpheresTumbleAboutTheirOwnAxes()
    {
        var roots = Program.BuildScene();
        Engine.Run(Time.deltaTime, roots);
        // A turn of 0.003 to 0.006 degrees about each axis, as half-angles in radians.
        var q = roots[3].transform.rotation;
        // Three tiny turns compose to vector parts of about sin(a·π/360) each; 0.003 degrees gives
        // about 2.6e-5, with 1e-7 spare for float rounding.
        Assert.All(new[] { q.x, q.y, q.z }, a => Assert.InRange(a, 0.003f * MathF.PI / 360 - 1e-7f, 0.006f * MathF.PI / 360 + 1e-7f));
    }
}
