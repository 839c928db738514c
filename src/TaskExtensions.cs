namespace FenleNix
{
    public static class TaskExtensions
    {
        /// <summary>
        /// An unfinished task is never reported as failed.
        /// </summary>
        public static bool IsFailed(this ITask task)
        {
            return task.Finished && !task.Success;
        }

        /// <summary>
        /// Retries the current task if it fails and returns a new one
        /// </summary>
        public static ITask RetryIfFailed(this ITask task)
        {
            // With no count the wrapper retries without limit.
            return new AutoRetryTask(task);
        }

        /// <summary>
        /// Retries the current typed task if it fails and returns a new one
        /// </summary>
        public static ITask<T> RetryIfFailed<T>(this ITask<T> task) where T : class
        {
            return new AutoRetryTask<T>(task);
        }

        /// <summary>
        /// Retries the current task a max number of times if it fails and returns a new one
        /// </summary>
        public static ITask RetryIfFailed(this ITask task, int times)
        {
            // The count is retries after the first failure: 2 allows three runs, 0 allows one run,
            // and -1 means unlimited.
            return new AutoRetryTask(task, times);
        }

        /// <summary>
        /// Retries the current typed task a max number of times if it fails and returns a new one
        /// </summary>
        public static ITask<T> RetryIfFailed<T>(this ITask<T> task, int times) where T : class
        {
            return new AutoRetryTask<T>(task, times);
        }
    }
}
