/*
 * Base for every test class. The constructor rebuilds the shared engine state before each test,
 * since xUnit makes a new instance per test. The helpers load scenes and run their first frame,
 * hold a finger for a span of frames, search the scene list and capture console output.
 */
using System;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// The engine stand-in is one for the process: the tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Each test starts from nothing, with the scenes that the start registers.</summary>
    public abstract class Play
    {
        protected Play()
        {
            // Clears the state left by the previous test. A new platform, a fixed random seed and
            // the scenes follow, so asteroid positions and waves repeat from run to run.
            Engine.Reset();
            PlayGamesPlatform.Instance = new PlayGamesPlatform();
            UnityEngine.Random.seed = 1;
            Scenes.Register();
        }

        protected static void Load(string level)
        {
            // One Step runs the loaded scene's first frame before the test looks at it.
            Engine.Load(level);
            Engine.Step();
        }

        protected static void Tap(float x, float y) => Engine.Hold(x, y, 0.1f);

        /// <summary>A finger held at (x, y) for that long, or until it is done.</summary>
        protected static void Touching(float x, float y, float seconds, Func<bool> done = null)
        {
            // One frame of 0.02 seconds per step, so 0.4 seconds gives about 20. When a done check
            // is given, it is made before each frame.
            for (int i = 0; i < seconds / Time.deltaTime && !(done != null && done()); i++)
                Engine.Step(new Touch { position = new Vector3(x, y, 0), phase = TouchPhase.Stationary });
        }

        protected static GameObject Named(string name) => Engine.scene.Find(o => o.name == name);

        protected static int Count(string name) => Engine.scene.FindAll(o => o.name == name).Count;

        protected static T Find<T>() where T : Component
        {
            // Returns the component of the first object that has it, or null when none does.
            GameObject owner = Engine.scene.Find(o => o.GetComponent<T>() != null);
            return owner == null ? null : owner.GetComponent<T>();
        }

        /// <summary>
        /// Throws if no object has that name.
        /// </summary>
        protected static string Text(string name) => Named(name).GetComponent<GUIText>().text;

        protected static bool Until(Func<bool> done, float seconds)
        {
            // done is checked once more after the loop, so a switch in the last frame still
            // counts.
            for (float t = 0; t < seconds && !done(); t += Time.deltaTime)
                Engine.Step();
            return done();
        }

        protected static string Printed(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                action();
            }
            finally
            {
                // The console is restored even if the action throws. Debug.Log writes to the
                // console, so its output is what is captured.
                Console.SetOut(console);
            }
            return printed.ToString();
        }
    }
}
