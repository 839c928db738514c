/*
 * Receives each push notification payload as string key-value pairs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FenleNix.Push
{
	public interface IPushNotificationListener
	{
		void OnNotificationReceived(IDictionary<string, string> message);
	}
}
