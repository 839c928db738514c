using System;
using System.Threading;
using FenleNix;
using FenleNix.Impl;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Plays the engine's part: creates the message queue and runs its frames until every file
    /// named on the command line has loaded or failed.
    /// </summary>
    public static class Program
    {
        private const int MaxFrames = 600;

        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: dotnet run --project example/Example.csproj -- FILE...");
                return 2;
            }

            Log.Threshold = LogLevel.Info;
            Application.isPlaying = true;
            MessageQueue.CreateMessageQueue();
            MessageQueue.Instance.Start();

            int pending = args.Length;
            bool allLoaded = true;
            foreach (string path in args)
            {
                BasicTask<Texture2D> task = new BasicTask<Texture2D>();
                task.Action = () => WwwAsyncLoader.LoadFile(path, task);
                task.NotifyWhenFinished((ITask<Texture2D> t) =>
                {
                    if (t.Success) Log.I(path + ": loaded");
                    else Log.E(path + ": " + t.ErrorMessage);
                    allLoaded &= t.Success;
                    pending--;
                });
                task.Start();
            }

            // One frame each 1/60 s, so that the files' reads can end between frames.
            for (int frame = 0; pending > 0 && frame < MaxFrames; ++frame)
            {
                Time.deltaTime = 1.0f / 60;
                MessageQueue.Instance.Update();
                Thread.Sleep(16);
            }
            MessageQueue.Instance.OnApplicationQuit();

            return pending == 0 && allLoaded ? 0 : 1;
        }
    }
}
