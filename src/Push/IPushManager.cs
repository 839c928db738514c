using UnityEngine;

namespace FenleNix.Push
{
	/// <summary>
	/// Init takes the listener that receives incoming notifications; Subscribe and Unsubscribe each
	/// report their result through the returned task.
	/// </summary>
	public interface IPushManager
	{
		/// <summary>
		/// Inits the push user.
		/// </summary>
		/// <param name="senderId">Sender identifier.</param>
		/// <param name="listener">Listener.</param>
		/// <returns>Result task.</returns>

		ITask Init(string senderId, IPushNotificationListener listener);

		/// <summary>
		/// Subcribes the specified push channel.
		/// </summary>
		/// <param name="channel">Channel.</param>
		/// <returns>The subcribe.</returns>
		ITask Subscribe(string channel);

		/// <summary>
		/// Unsubscribes from the specified push channel.
		/// </summary>
		/// <param name="channel">Channel.</param>
		/// <returns>The unsubscribe.</returns>
		ITask Unsubscribe(string channel);
	}
}
