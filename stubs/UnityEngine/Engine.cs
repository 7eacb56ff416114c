// Stand-in for the game engine's frame loop: runs a scene on its own clock at a fixed frame time,
// as the engine would. Calling Run again on the same roots goes on where the last run stopped.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        // Each frame: Start once for each new MonoBehaviour under the roots, then every Update,
        // then the play heads and InvokeRepeating calls move on by one frame.
        public static void Run(float seconds, params GameObject[] roots)
        {
            int frames = (int)Math.Round(seconds / Time.deltaTime);
            for (int frame = 0; frame < frames; frame++)
            {
                var components = new List<Component>();
                foreach (var root in roots) { Collect(root.transform, components); }
                var behaviours = components.OfType<MonoBehaviour>().ToList();
                behaviours.ForEach(b => b.StartOnce());
                behaviours.ForEach(b => b.UpdateFrame());
                components.ForEach(c => c.Tick());
            }
        }

        static void Collect(Transform transform, List<Component> components)
        {
            components.AddRange(transform.gameObject.components);
            foreach (var child in transform.children) { Collect(child, components); }
        }
    }
}
