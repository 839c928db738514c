/*
 * Wraps another task and, when it reports failure, calls its Retry again until it succeeds or a
 * retry budget runs out, and only then raises its own finished notification. The constructor
 * subscribes to the wrapped task, so each completion of that task runs OnInternalTaskFinished,
 * which either retries or calls FireEventFinished. Success, ErrorMessage and, in the typed class,
 * Result are read through from the wrapped task, so they reflect the latest attempt. The typed
 * class follows the same path but keeps a second listener list for ITask<T> callbacks.
 */
namespace FenleNix
{
    /// <summary>
    /// A task that will automatically retry the underlying wrapped task if it fails
    /// </summary>
    internal class AutoRetryTask : ITask
    {
        /// <summary>
        /// Marks an unlimited budget; any other negative count gives no retries at all, because it
        /// is neither -1 nor above zero.
        /// </summary>
        private const int Infinity = -1;

        private readonly ITask _task;
        private int _retryCount;
        private bool _eventFinishedFired = false;

        private event System.Action<ITask> _eventFinished;

        public AutoRetryTask(ITask task, int retryCount)
        {
            _task = task;
            _retryCount = retryCount;
            // Both fields are set before subscribing because a wrapped task that has already
            // finished, such as a BasicTask whose notification has fired, calls this callback at
            // once.
            _task.NotifyWhenFinished(OnInternalTaskFinished);
        }

        public AutoRetryTask(ITask task) : this(task, Infinity)
        {
        }

        public bool Finished
        {
            // True once the finished event has fired, so never while a retry is pending or running.
            get { return _task.Success || _eventFinishedFired; }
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
            _eventFinished += callback;
            if (_eventFinishedFired)
            {
                callback(this);
            }
            return this;
        }

        private void OnInternalTaskFinished(ITask task)
        {
            // Worked example with a count of 2: the first failure leaves 1 and retries, the second
            // leaves 0 and retries, and the third falls through and fires finished with Success
            // false, so three attempts run in all.
            if (!task.Success)
            {
                if (_retryCount == Infinity)
                {
                    task.Retry();
                    return;
                }
                if (_retryCount > 0)
                {
                    _retryCount--;
                    task.Retry();
                    return;
                }
            }

            FireEventFinished();
        }

        private void FireEventFinished()
        {
            // The flag is set before listeners run, so a listener subscribing from inside one is
            // invoked immediately by NotifyWhenFinished.
            _eventFinishedFired = true;
            if (_eventFinished != null) _eventFinished(this);
        }
    }

    /// <summary>
    /// A typed task that will automatically retry the underlying wrapped task if it fails
    /// </summary>
    internal class AutoRetryTask<T> : ITask<T> where T : class
    {
        private const int Infinity = -1;

        private readonly ITask<T> _task;
        private int _retryCount;
        private bool _eventFinishedFired = false;

        private event System.Action<ITask> _eventFinished;
        private event System.Action<ITask<T>> _eventFinishedT;

        public AutoRetryTask(ITask<T> task, int retryCount)
        {
            _task = task;
            _retryCount = retryCount;
            _task.NotifyWhenFinished(OnInternalTaskFinished);
        }

        public AutoRetryTask(ITask<T> task) : this(task, Infinity)
        {
        }

        public bool Finished
        {
            // Can turn true before this wrapper's listeners run, since the wrapped task may set
            // Success before its own notification is delivered, as BasicTask does through the
            // message queue.
            get { return _task.Success || _eventFinishedFired; }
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
            _eventFinished += callback;
            if (_eventFinishedFired)
            {
                callback(this);
            }
            return this;
        }

        public ITask<T> NotifyWhenFinished(System.Action<ITask<T>> callback)
        {
            _eventFinishedT += callback;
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
                if (_retryCount > 0)
                {
                    _retryCount--;
                    task.Retry();
                    return;
                }
                if (_retryCount == Infinity)
                {
                    task.Retry();
                    return;
                }
            }
            FireEventFinished();
        }

        protected virtual void FireEventFinished()
        {
            _eventFinishedFired = true;
            if (_eventFinished != null) _eventFinished(this);
            if (_eventFinishedT != null) _eventFinishedT(this);
        }
    }
}
