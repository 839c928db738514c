using System.Collections.Generic;
using System.Threading;
using FenleNix;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MessageQueueTests : EngineTest
    {
        /// <summary>
        /// Name of the queue's game object, looked up to tell whether a queue exists.
        /// </summary>
        private const string QueueName = "FenleNix.MessageQueue";

        [Fact]
        public void CreateMessageQueueOutsidePlayModeLogsAnErrorAndCreatesNone()
        {
            // Quits the queue made by the base constructor, so that the later Find can only see a
            // queue made outside play mode.
            MessageQueue.Instance.OnApplicationQuit();
            Application.isPlaying = false;
            MessageQueue.CreateMessageQueue();

            Assert.Contains("CreateMessageQueue() called in editor mode!", Errors.ToString());
            Assert.Null(GameObject.Find(QueueName));
        }

        [Fact]
        public void CreateMessageQueueTwiceKeepsOneQueue()
        {
            MessageQueue first = MessageQueue.Instance;
            // A second call while a queue exists must leave Instance as it was.
            MessageQueue.CreateMessageQueue();

            Assert.Same(first, MessageQueue.Instance);
        }

        [Fact]
        public void ActionPostedFromAnotherThreadRunsOnUpdate()
        {
            bool ran = false;
            // Join makes sure the post has happened. The false check then shows that the action
            // does not run on the posting thread and waits for Update.
            Thread worker = new Thread(() => MessageQueue.Instance.PostAction(() => ran = true));
            worker.Start();
            worker.Join();

            Assert.False(ran);
            Frames(1);
            Assert.True(ran);
        }

        [Fact]
        public void ScheduledActionWaitsForTheFollowingUpdate()
        {
            bool ran = false;
            // The first Update after scheduling must skip the action, and the second must run it.
            MessageQueue.Instance.ScheduleNextFrame(() => ran = true);
            Frames(1);
            Assert.False(ran);
            Frames(1);
            Assert.True(ran);
        }

        [Fact]
        public void PauseResumeUpdateAndQuitRaiseTheirEvents()
        {
            MessageQueue queue = MessageQueue.Instance;
            List<string> raised = new List<string>();
            queue.EventPause += () => raised.Add("pause");
            queue.EventResume += () => raised.Add("resume");
            queue.EventUpdate += () => raised.Add("update");
            queue.EventDestroy += () => raised.Add("destroy");

            // Pausing sets ApplicationPaused and raises EventPause. Resuming raises EventResume, a
            // frame raises EventUpdate, and quitting raises EventDestroy and removes the game
            // object.
            queue.OnApplicationPause(true);
            Assert.True(MessageQueue.ApplicationPaused);
            queue.OnApplicationPause(false);
            Frames(1);
            queue.OnApplicationQuit();

            Assert.Equal(new[] { "pause", "resume", "update", "destroy" }, raised);
            Assert.Null(GameObject.Find(QueueName));
        }
    }
}
