using System;
using System.IO;
using System.Threading;
using FenleNix;
using UnityEngine;
using Xunit;

// MessageQueue.Instance, Log.Threshold, Time.deltaTime and the console are shared statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Plays the engine's part for each test: enters play mode, creates a fresh message queue and
    /// runs its frames; afterwards quits the queue and puts the shared statics back.
    /// </summary>
    public abstract class EngineTest : IDisposable
    {
        protected readonly StringWriter Output = new StringWriter();
        protected readonly StringWriter Errors = new StringWriter();
        private readonly TextWriter _out = Console.Out;
        private readonly TextWriter _error = Console.Error;

        protected EngineTest()
        {
            Application.isPlaying = true;
            MessageQueue.CreateMessageQueue();
            Console.SetOut(Output);
            Console.SetError(Errors);
        }

        protected static void Frames(int count, float deltaTime = 1.0f / 60)
        {
            for (; count > 0; --count)
            {
                Time.deltaTime = deltaTime;
                MessageQueue.Instance.Update();
            }
        }

        /// <summary>
        /// Runs frames until the condition holds, for five seconds at the most.
        /// </summary>
        protected static void FramesUntil(Func<bool> condition)
        {
            for (int i = 0; i < 5000 && !condition(); ++i)
            {
                Frames(1);
                Thread.Sleep(1);
            }
        }

        public void Dispose()
        {
            MessageQueue.Instance.OnApplicationQuit();
            Log.Threshold = LogLevel.Warn;
            Console.SetOut(_out);
            Console.SetError(_error);
        }
    }
}
