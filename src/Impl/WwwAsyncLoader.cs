using System;
using System.IO;
using FenleNix;
using FenleNix.Impl;
using FenleNix.RemoteContent;
using UnityEngine;

namespace FenleNix.Impl
{
    public class WwwAsyncLoader
    {
        private readonly WWW _www;
        private readonly Action<WWW> _resultHandler;

        public static void Load(string url, Action<WWW> handler)
        {
            // The new instance is not stored anywhere; its scheduled CheckContentLoaded callback
            // keeps it in use until the request finishes.
            new WwwAsyncLoader(url, handler);
        }

		public static void LoadFile(string filePath, BasicTask<Texture2D> task)
		{
			if (!File.Exists(filePath))
			{
				// A missing file finishes the task at once, inside the caller, not through
				// MessageQueue.
				task.Finish(false, "File not found");
			}
			else Load("file://" + filePath, task);
		}

		private static void Load(string url, BasicTask<Texture2D> task)
		{
			Load(url, (www) =>
			{
				if (string.IsNullOrEmpty(www.error))
				{
					MessageQueue.Instance.PostAction(() => task.FinishSuccessfully(www.texture));
				}
				else
				{
					Log.E("Download from url failed: " + www.error);
					MessageQueue.Instance.PostAction(() => task.Finish(false, www.error));
				}
			});
		}
		public static void LoadFile(string filePath, BasicTask<AssetBundle> task)
		{
			if (!File.Exists(filePath))
			{
				task.Finish(false, "File not found");
			}
			else Load("file://" + filePath, task);
		}

		private static void Load(string url, BasicTask<AssetBundle> task)
		{
			Load(url, (www) =>
			{
				if (string.IsNullOrEmpty(www.error))
				{
					MessageQueue.Instance.PostAction(() => task.FinishSuccessfully(www.assetBundle));
				}
				else
				{
					Log.E("Download from url failed: " + www.error);
					MessageQueue.Instance.PostAction(() => task.Finish(false, www.error));
				}
			});
		}

        private WwwAsyncLoader(string url, Action<WWW> handler)
        {
            _resultHandler = handler;
            _www = new WWW(url);
            MessageQueue.Instance.ScheduleNextFrame(CheckContentLoaded);
        }

        private void CheckContentLoaded()
        {
            if (_www.isDone)
            {
                MessageQueue.Instance.PostAction(() => _resultHandler(_www));
            }
            else
            {
                MessageQueue.Instance.ScheduleNextFrame(CheckContentLoaded);
            }
        }
    }
}
