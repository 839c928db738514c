using System;
using System.Threading;

namespace FenleNix
{
    /// <summary>
    /// Represents a task that notifies the user through the message queue
    /// once it is complete.
    /// </summary>
    public class BasicTask : ITask
    {
        private event System.Action<ITask> EventFinished;
        /// <summary>
        /// Set when the task finishes. Being manual-reset, it lets every WaitUntilFinished through
        /// until a failed task's Retry resets it.
        /// </summary>
        private ManualResetEvent _event = new ManualResetEvent(false);

        protected readonly object _locker = new object();
        private bool _eventFinishedFired = false;

        public BasicTask(System.Action action)
        {
            Action = action;
        }

        public BasicTask()
        {
        }

        public System.Action Action
        {
            get; set;
        }

        public bool Finished
        {
            get; private set;
        }

        public bool Success
        {
            get; private set;
        }

        public string ErrorMessage
        {
            get; private set;
        }

        public void Retry()
        {
            // Waits 30 seconds before rerunning or renotifying.
            Retry(30.0f);
        }

        /// <summary>
        /// Once a certain amount of time has passed, restarts the current task if it failed,
        /// otherwise fires the finished notification again.
        /// </summary>
        public virtual void Retry(float waitSeconds)
        {
            // Counts down by frame time, rescheduling itself each frame. For example, 30 seconds
            // at 60 fps takes about 1800 frames. This needs MessageQueue.Instance to exist and
            // reads Time.deltaTime on the main thread.
            if (waitSeconds > 0.0f)
            {
                MessageQueue.Instance.ScheduleNextFrame(() =>
                {
                    Retry(waitSeconds - UnityEngine.Time.deltaTime);
                });
            }
            else
            {
                // A task that succeeded is not rerun. Its listeners are notified again.
                if (Success)
                {
                    // Manually invoke.
                    lock (_locker)
                    {
                        MessageQueue.Instance.PostAction(() => FireEventFinished());
                        _event.Set();
                    }
                }
                else
                {
                    lock (_locker)
                    {
                        // All completion state is cleared before Start, so NotifyWhenFinished does
                        // not fire immediately on the previous outcome.
                        Finished = false;
                        Success = false;
                        ErrorMessage = null;
                        _eventFinishedFired = false;
                        _event.Reset();
                        Start();
                    }
                }
            }
        }

        public ITask NotifyWhenFinished(System.Action<ITask> callback)
        {
            lock (_locker)
            {
                EventFinished += callback;
                if (_eventFinishedFired)
                {
                    callback(this);
                }
            }
            return this;
        }

        /// <summary>
        /// Blocks the calling thread until Finish or a successful Retry sets the event.
        /// </summary>
        public ITask WaitUntilFinished()
        {
            _event.WaitOne();
            return this;
        }

        public virtual ITask Start()
        {
            // Action must be assigned first. With the parameterless constructor and no Action,
            // invoking null throws.
            Action();
            return this;
        }

        /// <summary>
        /// Can be called from any thread. The properties change at once, but listeners run later on
        /// the main thread when MessageQueue.Update drains the queue.
        /// </summary>
        public ITask Finish(bool success, string errorMessage)
        {
            lock (_locker)
            {
                Finished = true;
                Success = success;
                ErrorMessage = errorMessage;
                MessageQueue.Instance.PostAction(() => FireEventFinished());
                _event.Set();
            }
            return this; 
        }

        public ITask FinishSuccessfully()
        {
            return Finish(true, null);
        }

        public static ITask Start(System.Action action)
        {
            return new BasicTask(action).Start();
        }

        protected bool EventFinishedFired
        {
            get { return _eventFinishedFired; }
        }

        /// <summary>
        /// Listeners are invoked before the flag is set, under the lock, so a listener that another
        /// thread adds meanwhile is called by NotifyWhenFinished once this returns.
        /// </summary>
        protected virtual void FireEventFinished()
        {
            lock (_locker)
            {
                if(EventFinished != null) EventFinished(this);
                _eventFinishedFired = true;
            }
        }
    }

    /// <summary>
    /// The typed (T) version. Identical to the other but fires the notification with the given result passed in.
    /// </summary>
    public class BasicTask<T> : BasicTask, ITask<T> where T : class
    {
        public BasicTask()
        {
        }

        public BasicTask(System.Action action) : base(action)
        {
        }

        public T Result
        {
            get; private set;
        }

        private event System.Action<ITask<T>> EventFinishedT;

        public ITask<T> NotifyWhenFinished(System.Action<ITask<T>> callback)
        {
            lock (_locker)
            {
                EventFinishedT += callback;
                if (EventFinishedFired)
                {
                    callback(this);
                }
            }
            return this;
        }

        public ITask<T> FinishSuccessfully(T result)
        {
            lock (_locker)
            {
                // Result is set before Finish under the same lock, so a listener never sees
                // success without the result. Monitor locks are reentrant, so the nested lock in
                // Finish does not block.
                Result = result;
                Finish(true, null);            
            }
            return this;
        }

        /// <summary>
        /// Typed listeners fire before the untyped ones.
        /// </summary>
        protected override void FireEventFinished()
        {
            lock (_locker)
            {
                if(EventFinishedT != null)
                {
                    EventFinishedT(this);
                }

                base.FireEventFinished();
            }
        }
    }
}
