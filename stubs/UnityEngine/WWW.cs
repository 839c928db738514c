// Stands in for the Unity engine's WWW, so that the library runs outside it: reads a file:// URL
// from disk and any other over the network, on a worker thread.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;

namespace UnityEngine
{
    public class WWW
    {
        private const string FilePrefix = "file://";

        private static readonly HttpClient _client = new HttpClient();

        private byte[] _bytes;
        private volatile bool _isDone;

        public WWW(string url)
        {
            ThreadPool.QueueUserWorkItem(state => Read(url));
        }

        public bool isDone
        {
            get { return _isDone; }
        }

        /// <summary>
        /// The failure's message, null on success.
        /// </summary>
        public string error
        {
            get; private set;
        }

        public Texture2D texture
        {
            get { return _bytes != null ? new Texture2D() : null; }
        }

        public AssetBundle assetBundle
        {
            get { return _bytes != null ? new AssetBundle() : null; }
        }

        /// <summary>
        /// The rest after file:// is the path, so relative and absolute paths both work.
        /// </summary>
        private void Read(string url)
        {
            try
            {
                _bytes = url.StartsWith(FilePrefix)
                    ? File.ReadAllBytes(url.Substring(FilePrefix.Length))
                    : _client.GetByteArrayAsync(url).Result;
            }
            catch (Exception ex)
            {
                error = ex.GetBaseException().Message;
            }
            _isDone = true;
        }
    }
}
