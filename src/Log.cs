/*
 * Writes messages to the Unity console, filtering each by comparing a shared static threshold
 * against the message's level; Temp writes regardless of the threshold.
 */
using System;
using UnityEngine;

namespace FenleNix
{
    public static class Log
    {
        private static LogLevel _threshold = LogLevel.Warn;

        public static event Action<LogLevel> ThresholdChanged;

        public static LogLevel Threshold
        {
            get
            {
                return _threshold;
            }

            set
            {
                _threshold = value;
                // Listeners are told on every assignment, even when the new value equals the old
                // one.
                if (ThresholdChanged != null) ThresholdChanged(_threshold);
            }
        }

        public static void Temp(string message)
        {
            Debug.Log(message);
        }

        public static void D(string message)
        {
            // A message is written only when the threshold compares at or below the message's
            // level in the enum's ordering.
            if (_threshold <= LogLevel.Debug) Debug.Log(message);
        }

        public static void I(string message)
        {
            if (_threshold <= LogLevel.Info) Debug.Log(message);
        }

        public static void W(string message)
        {
            if (_threshold <= LogLevel.Warn) Debug.LogWarning(message);
        }

        public static void E(string message)
        {
            if (_threshold <= LogLevel.Error) Debug.LogError(message);
        }

        public static void E(string message, Exception ex)
        {
            if (_threshold <= LogLevel.Error) Debug.LogError(message + Environment.NewLine + ex);
        }
    }
}
