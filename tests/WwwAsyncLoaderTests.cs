using System.IO;
using FenleNix;
using FenleNix.Impl;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class WwwAsyncLoaderTests : EngineTest
    {
        [Fact]
        public void LoadFileFinishesWithATextureOrAnAssetBundle()
        {
            string path = Path.GetTempFileName();
            BasicTask<Texture2D> texture = new BasicTask<Texture2D>();
            BasicTask<AssetBundle> bundle = new BasicTask<AssetBundle>();
            WwwAsyncLoader.LoadFile(path, texture);
            WwwAsyncLoader.LoadFile(path, bundle);
            // Runs for 5000 frames at most. The file is deleted only after both tasks have
            // finished.
            FramesUntil(() => texture.Finished && bundle.Finished);
            File.Delete(path);

            Assert.True(texture.Success);
            Assert.NotNull(texture.Result);
            Assert.True(bundle.Success);
            Assert.NotNull(bundle.Result);
        }

        [Fact]
        public void LoadFileFailsAtOnceForAMissingFile()
        {
            BasicTask<Texture2D> task = new BasicTask<Texture2D>();
            // No frames run, so the task must already be failed when LoadFile returns.
            WwwAsyncLoader.LoadFile(Path.Combine(Path.GetTempPath(), "missing.png"), task);

            Assert.True(task.IsFailed());
            Assert.Equal("File not found", task.ErrorMessage);
        }

        [Fact]
        public void LoadHandsTheFinishedRequestToItsHandler()
        {
            string path = Path.GetTempFileName();
            WWW loaded = null;
            WwwAsyncLoader.Load("file://" + path, www => loaded = www);
            FramesUntil(() => loaded != null);
            File.Delete(path);

            // The handler gets the finished request, and a null error means the read succeeded.
            Assert.True(loaded.isDone);
            Assert.Null(loaded.error);
        }
    }
}
