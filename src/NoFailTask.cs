/*
 * Wraps another task and restarts it after every failure with no limit, raising its own finished
 * notification only once an attempt succeeds. The constructor subscribes to the wrapped task; each
 * completion runs OnInternalTaskFinished, which either calls the wrapped task's Retry and waits
 * for the next completion or calls FireEventFinished. Success, ErrorMessage and, in the typed
 * class, Result are read through from the wrapped task, so during retries they show the latest
 * failed attempt.
 */
namespace FenleNix
{
    /// <summary>
    /// A task that will automatically retry the underlying wrapped task forever if it fails
    /// </summary>
    internal class NoFailTask : ITask
    {
        private readonly ITask _task;
        private bool _eventFinishedFired = false;

        private event System.Action<ITask> EventFinished;

        public NoFailTask(ITask task)
        {
            _task = task;
            // A wrapped task that has already finished may invoke this callback immediately, as
            // BasicTask does, so the field is set first.
            _task.NotifyWhenFinished(OnInternalTaskFinished);
        }

        public bool Finished
        {
            // The finished event only fires on success, so this stays false while a retry is
            // pending or running.
            get { return _task.Success; }
        }

        public bool Success
        {
            get { return _task.Success; }
        }

        public string ErrorMessage
        {
            get { return _task.ErrorMessage; }
        }
        public void Retry()
        {
        }

        public ITask NotifyWhenFinished(System.Action<ITask> callback)
        {
            EventFinished += callback;
            if (_eventFinishedFired)
            {
                callback(this);
            }
            return this;
        }

        private void OnInternalTaskFinished(ITask task)
        {
            if (!task.Success)
            {
                // With a BasicTask inside, Retry() waits 30 seconds before restarting, so each
                // failure costs at least that long, and a task that always fails keeps this
                // wrapper unfinished.
                task.Retry();
            }
            else
            {
                FireEventFinished();
            }
        }

        private void FireEventFinished()
        {
            // Listeners run before the flag is set; a callback added after this returns is invoked
            // immediately by NotifyWhenFinished.
            if (EventFinished != null) EventFinished(this);
            _eventFinishedFired = true;
        }
    }

    /// <summary>
    /// A typed task that will automatically retry the underlying wrapped task forever if it fails
    /// </summary>
    internal class NoFailTask<T> : ITask<T> where T : class
    {
        private readonly ITask<T> _task;
        private bool _eventFinishedFired = false;

        private event System.Action<ITask> EventFinished;
        private event System.Action<ITask<T>> EventFinishedT;

        public NoFailTask(ITask<T> task)
        {
            _task = task;
            _task.NotifyWhenFinished(OnInternalTaskFinished);
        }

        public bool Finished
        {
            get { return _task.Success; }
        }

        public bool Success
        {
            get { return _task.Success; }
        }

        public string ErrorMessage
        {
            get { return _task.ErrorMessage; }
        }

        public T Result
        {
            get { return _task.Result; }
        }

        public void Retry()
        {
        }

        public ITask NotifyWhenFinished(System.Action<ITask> callback)
        {
            EventFinished += callback;
            if (_eventFinishedFired)
            {
                callback(this);
            }
            return this;
        }

        public ITask<T> NotifyWhenFinished(System.Action<ITask<T>> callback)
        {
            EventFinishedT += callback;
            if (_eventFinishedFired)
            {
                callback(this);
            }
            return this;
        }

        private void OnInternalTaskFinished(ITask<T> task)
        {
            if (!task.Success)
            {
                task.Retry();
            }
            else
            {
                FireEventFinished();
            }
        }

        protected virtual void FireEventFinished()
        {
            if (EventFinished != null) EventFinished(this);
            // Untyped listeners run before typed ones, and both receive the wrapper rather than
            // the wrapped task.
            if (EventFinishedT != null) EventFinishedT(this);
            _eventFinishedFired = true;
        }
    }
}
