using System;
using UnityEngine;

// The start: engine scenes are not written, so the scene is built here in code and run on the
// stand-in engine's frame loop for the given number of seconds (700 where none is given).
public static class Program
{
    // The scene's root objects; the template sphere stays outside it, as randomConcentricSphere's cube.
    public static GameObject[] BuildScene()
    {
        var listener = new GameObject("Listener");
        listener.AddComponent<MovingListener>();

        var zone = new GameObject("Reverb Zone");
        zone.AddComponent<AudioReverbZone>();
        zone.AddComponent<reverbAnimator>();
        var zone2 = new GameObject("Reverb Zone 2");
        zone2.AddComponent<AudioReverbZone>();
        zone2.AddComponent<reverbAnimator2>();

        var sphere = new GameObject("sphere");
        sphere.AddComponent<MeshRenderer>();
        sphere.AddComponent<v5_poly_pad_concentric_automatic>();

        var spheres = new GameObject("Spheres");
        spheres.AddComponent<randomConcentricSphere>().cube = sphere;
        spheres.AddComponent<rotator>();
        return new[] { listener, zone, zone2, spheres };
    }

    static void Main(string[] args)
    {
        var roots = BuildScene();
        Engine.Run(args.Length > 0 ? float.Parse(args[0]) : 700, roots);
        foreach (var root in roots)
        {
            Console.WriteLine(root.name + ": position " + root.transform.position + ", rotation " + root.transform.rotation + ", children " + root.transform.childCount);
            var zone = root.GetComponent<AudioReverbZone>();
            if (zone != null) { Console.WriteLine(root.name + ": decayHFRatio " + zone.decayHFRatio + ", decayTime " + zone.decayTime + ", reverb " + zone.reverb + ", reflections " + zone.reflections); }
        }
    }
}
