/*
 * Tests BasicTask, its typed form and the retry helpers, with frames driven through EngineTest.
 * Listeners of a task finished on another thread are called at the next Update. A listener added
 * after the task has finished is called at once. Retry waits are counted down with the deltaTime
 * passed to Frames. RetryIfFailed returns a wrapper task that finishes once the task succeeds or
 * its retries run out.
 */
using System.Collections.Generic;
using System.Threading;
using FenleNix;
using Xunit;

namespace Tests
{
    public class TaskTests : EngineTest
    {
        [Fact]
        public void TaskFinishedFromAnotherThreadIsHeardOnTheNextUpdate()
        {
            BasicTask task = new BasicTask();
            int heard = 0;
            task.NotifyWhenFinished(t => heard++);
            Thread worker = new Thread(() => task.FinishSuccessfully());
            worker.Start();
            worker.Join();

            Assert.True(task.Success);
            // Finishing on the worker thread sets Success at once, but the listener is called only
            // at the next Update.
            Assert.Equal(0, heard);
            Frames(1);
            Assert.Equal(1, heard);

            bool late = false;
            // The task has already finished, so NotifyWhenFinished calls the new listener straight
            // away, with no frame.
            task.NotifyWhenFinished(t => late = true);
            Assert.True(late);
            // WaitUntilFinished must return on a finished task, also when called twice. The
            // background thread plus the 5000 ms Join keep a hang from blocking the test run.
            Thread waiter = new Thread(() =>
            {
                task.WaitUntilFinished();
                task.WaitUntilFinished();
            });
            waiter.IsBackground = true;
            waiter.Start();
            Assert.True(waiter.Join(5000));
        }

        [Fact]
        public void TypedListenersReadResultAndRunBeforeUntypedOnes()
        {
            BasicTask<string> task = new BasicTask<string>();
            List<string> heard = new List<string>();
            // The untyped listener is added first, yet it must run after the typed one. The typed
            // one reads Result through ITask<string>.
            task.NotifyWhenFinished((ITask t) => heard.Add("untyped"));
            task.NotifyWhenFinished((ITask<string> t) => heard.Add(t.Result));
            task.FinishSuccessfully("result");
            Frames(1);

            Assert.Equal(new[] { "result", "untyped" }, heard);
        }

        [Fact]
        public void RetryRerunsAFailedTaskOnlyOnceTheWaitIsCountedDown()
        {
            int runs = 0;
            BasicTask task = null;
            // task is set to null first so the lambda can refer to it. The action fails on every
            // run.
            task = new BasicTask(() => { runs++; task.Finish(false, "failed"); });
            task.Start();
            Frames(1);

            // A 1.0 s wait with 0.25 s frames: after four frames, 4 × 0.25 = 1.0 s, there is still
            // no rerun, and the rerun comes on the fifth frame.
            task.Retry(1.0f);
            Frames(4, 0.25f);
            Assert.Equal(1, runs);
            Frames(1, 0.25f);
            Assert.Equal(2, runs);
        }

        [Fact]
        public void RetryNotifiesASucceededTaskAgainWithoutRunningIt()
        {
            int runs = 0;
            int heard = 0;
            BasicTask task = null;
            task = new BasicTask(() => { runs++; task.FinishSuccessfully(); });
            task.NotifyWhenFinished(t => heard++);
            task.Start();
            // Retry on a task that has succeeded must not call the action again (runs stays 1),
            // but it must call the listeners a second time (heard becomes 2).
            task.Retry(0.0f);
            Frames(1);

            Assert.Equal(1, runs);
            Assert.Equal(2, heard);
        }

        [Fact]
        public void RetryIfFailedWithACountRunsOnceMoreThanTheCountThenFails()
        {
            int runs = 0;
            int heard = 0;
            BasicTask task = null;
            task = new BasicTask(() => { runs++; task.Finish(false, "failed"); });
            // A count of 2 gives 3 runs: the first run plus two retries. The wrapper made with a
            // negative count must also end failed.
            ITask wrapper = task.RetryIfFailed(2);
            ITask uncounted = task.RetryIfFailed(-2);
            wrapper.NotifyWhenFinished(t => heard++);
            task.Start();
            for (int frame = 0; frame < 20; ++frame)
            {
                // On every frame, wrapper.Finished must match whether the listener has fired. So
                // the wrapper finishes at the moment it notifies, and it notifies only once.
                Assert.Equal(heard == 1, wrapper.Finished);
                // Frames of 30 s let each retry wait run out quickly, so 20 frames are enough.
                Frames(1, 30.0f);
            }

            Assert.Equal(3, runs);
            Assert.Equal(1, heard);
            Assert.False(wrapper.Success);
            Assert.True(wrapper.IsFailed());
            Assert.True(uncounted.IsFailed());
        }

        [Fact]
        public void RetryIfFailedWithoutACountRetriesUntilTheTaskSucceeds()
        {
            int runs = 0;
            int heard = 0;
            BasicTask task = null;
            // Runs 1 to 3 fail and run 4 succeeds. With no count, the wrapper keeps retrying and
            // succeeds, and its listener fires once.
            task = new BasicTask(() => { runs++; task.Finish(runs == 4, null); });
            ITask wrapper = task.RetryIfFailed();
            wrapper.NotifyWhenFinished(t => heard++);
            task.Start();
            Frames(20, 30.0f);

            Assert.Equal(4, runs);
            Assert.Equal(1, heard);
            Assert.True(wrapper.Success);
        }

        [Fact]
        public void TypedRetryIfFailedHandsOnTheResult()
        {
            int runs = 0;
            string result = null;
            BasicTask<string> task = null;
            task = new BasicTask<string>(() =>
            {
                // The first run fails and the second succeeds, so a count of 1 allows just the one
                // retry that is needed.
                if (++runs == 1) task.Finish(false, "failed");
                else task.FinishSuccessfully("result");
            });
            ITask<string> wrapper = task.RetryIfFailed(1);
            wrapper.NotifyWhenFinished((ITask<string> t) => result = t.Result);
            task.Start();
            for (int frame = 0; frame < 10; ++frame)
            {
                // The typed wrapper must pass the task's result to its listener at the moment it
                // finishes.
                Assert.Equal(result != null, wrapper.Finished);
                Frames(1, 30.0f);
            }

            Assert.Equal("result", result);
        }
    }
}
