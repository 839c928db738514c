/*
 * Lets any thread hand work to the Unity main thread: PostAction and ScheduleNextFrame add to
 * locked queues, and Update, called by Unity each frame, drains them on the main thread and then
 * raises EventUpdate. It also forwards application pause, resume and quit to its events. Instance
 * stays null until CreateMessageQueue runs in play mode, so callers need that call first.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Threading;

namespace FenleNix
{
    /// <summary>
    /// Thread-safe queue which allows posting messages from other threads to the main (UI) thread
    /// </summary>
	[HideInInspector]
	public class MessageQueue : MonoBehaviour
	{
        private readonly Queue<System.Action> _actions = new Queue<System.Action>();
        private readonly Queue<System.Action> _nextFrame = new Queue<System.Action>();
        private readonly object _locker = new object();

		private static MessageQueue _instance;
        private static bool _applicationPaused;
		private event System.Action _eventPause, _eventResume, _eventDestroy, _eventUpdate;
		public event System.Action EventPause { add { _eventPause += value; } remove { _eventPause -= value; } }
		public event System.Action EventResume { add { _eventResume += value; } remove { _eventResume -= value; } }
		public event System.Action EventDestroy { add { _eventDestroy += value; } remove { _eventDestroy -= value; } }
		public event System.Action EventUpdate { add { _eventUpdate += value; } remove { _eventUpdate -= value; } }
		public static MessageQueue Instance { get { return _instance; } }
        public static bool ApplicationPaused { get { return _applicationPaused; } }

        public void PostAction(System.Action action)
        {
            lock (_locker)
            {
                _actions.Enqueue(action);
            }
        }

        public void ScheduleNextFrame(System.Action action)
        {
            lock (_locker)
            {
                _nextFrame.Enqueue(action);
            }
        }

		public void Start()
		{
			Log.D("MessageQueue created");
			// Keeps the queue object, and whatever is queued in it, alive across scene loads.
			DontDestroyOnLoad(gameObject);
		}

		public void OnApplicationPause(bool pauseStatus)
		{
            _applicationPaused = pauseStatus;
            if (_applicationPaused)
            {
                if (_eventPause != null) _eventPause();
            }
            else
            {
                if (_eventResume != null) _eventResume();
            }
		}

        public void OnApplicationQuit()
        {
            if (_eventDestroy != null) _eventDestroy();
            Destroy(gameObject);
        }

        public void Update()
		{
            while(true)
            {
                System.Action action;
                lock (_locker)
                {
                    if (_actions.Count == 0) break;
                    action = _actions.Dequeue();   // pop!
                }
                // The action runs outside the lock, so it may post more work without deadlocking;
                // anything it posts runs in this same Update, because the loop stops only once the
                // queue is empty. If an action throws, the rest stay queued for the next Update.
                action();
            }

            // Next-frame work moves over only after the drain, so it runs in the following Update;
            // BasicTask.Retry relies on this to count down its wait one frame at a time.
            lock (_locker)
            {
                while (_nextFrame.Count > 0)
                    _actions.Enqueue(_nextFrame.Dequeue());
            }

            if (_eventUpdate != null) _eventUpdate();
		}

		public static void CreateMessageQueue()
		{
			if(Application.isPlaying)
			{
				const string name = "FenleNix.MessageQueue";
				GameObject obj = GameObject.Find(name);
				if(!obj)
				{
					obj = new GameObject(name);   
					_instance = obj.AddComponent<MessageQueue>();
				}
				else
				{
					// A found object without the component gets one added, so an existing object
					// with this name is reused either way.
					_instance = obj.GetComponent<MessageQueue>() ??  obj.AddComponent<MessageQueue>();
				}
			}
			else
            {
				Log.E("CreateMessageQueue() called in editor mode!");
			}
		}
	}
}
