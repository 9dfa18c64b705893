// Host side of the engine stand-in, not part of Unity's API: what the player does around the
// scripts. It runs frames (time, Start and Update, coroutines, LateUpdate), runs frames for a span
// of real seconds, and unloads the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal static class Engine
    {
        internal sealed class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal float resumeAt;
            internal int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();

        /// <summary>
        /// Set by Application.Quit: no more frames run.
        /// </summary>
        internal static bool quit;

        private static int FrameRate
        {
            get { return Application.targetFrameRate > 0 ? Application.targetFrameRate : 60; }
        }

        internal static IEnumerable<Component> Components(Type type)
        {
            return objects.SelectMany(gameObject => gameObject.components).Where(type.IsInstanceOfType);
        }

        internal static void RunFrame()
        {
            if (quit)
                return;

            Time.frameCount++;
            Time.deltaTime = Time.timeScale / FrameRate;
            Time.time += Time.deltaTime;

            MonoBehaviour[] behaviours = Components(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => behaviour.IsRunning && !behaviour.hasStarted))
            {
                behaviour.hasStarted = true;
                behaviour.CallMessage("Start");
            }

            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.IsRunning && behaviour.hasStarted)
                    behaviour.CallMessage("Update");
            }

            foreach (Routine routine in routines.ToArray())
            {
                if (routines.Contains(routine) && routine.frame != Time.frameCount && Time.time >= routine.resumeAt)
                    Step(routine);
            }

            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.IsRunning && behaviour.hasStarted)
                    behaviour.CallMessage("LateUpdate");
            }
        }

        internal static void Run(float seconds)
        {
            for (int frame = 0; frame < Math.Round(seconds * FrameRate) && !quit; frame++)
                RunFrame();
        }

        /// <summary>
        /// Deactivates every object, as Unity runs OnDisable on the whole scene before destroying it,
        /// then destroys them all and starts the clock, input and quit state anew for the next scene.
        /// </summary>
        internal static void Unload()
        {
            foreach (GameObject gameObject in objects.ToArray())
                gameObject.SetActive(false);
            foreach (GameObject gameObject in objects.ToArray())
                Object.Destroy(gameObject);

            routines.Clear();
            quit = false;
            Time.time = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Input.mouseButtonHeld = false;
            Input.keysHeld.Clear();
            AudioSource.played.Clear();
        }

        /// <summary>
        /// Resumes a routine: `yield return null` waits for the next frame, WaitForSeconds for that
        /// much game time.
        /// </summary>
        internal static void Step(Routine routine)
        {
            routine.frame = Time.frameCount;
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }

            var wait = routine.body.Current as WaitForSeconds;
            routine.resumeAt = wait == null ? 0f : Time.time + wait.seconds;
        }

        internal static void StopCoroutines(Predicate<Routine> match)
        {
            routines.RemoveAll(match);
        }
    }
}
