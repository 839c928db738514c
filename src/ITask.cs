/*
 * Contracts for asynchronous tasks: ITask reports finished state, success and an error message and
 * accepts completion callbacks; the generic variants add a typed Result, and progress variants add
 * a Progress value with change callbacks.
 */
using System;

namespace FenleNix
{
	public interface IProgressTask : ITask
	{
		float Progress { get; }

		IProgressTask NotifyProgressChanged(Action<IProgressTask> callback);
	}

	public interface IProgressTask<T> : ITask<T> where T : class
	{
		float Progress { get; }

		IProgressTask<T> NotifyProgressChanged(Action<IProgressTask<T>> callback);
	}

	public interface ITask
	{
		bool Finished { get; }

		bool Success { get; }

		string ErrorMessage { get; }

		void Retry();

		ITask NotifyWhenFinished(Action<ITask> callback);
	}

	public interface ITask<T> : ITask where T : class
	{
		T Result { get; }

		ITask<T> NotifyWhenFinished(Action<ITask<T>> callback);
	}
}
