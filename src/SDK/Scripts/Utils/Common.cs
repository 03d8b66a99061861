using System;
using System.Collections.Generic;

namespace SDK.Scripts.Utils
{
    public static class Common
    {
        private static readonly Queue<Action> _mainThreadActions = new Queue<Action>();

        /// <summary>
        /// Runs the call and logs what it throws instead of passing it on.
        /// </summary>
        public static void SafeCall(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debuger.LogError(e.ToString());
            }
        }

        /// <summary>
        /// Queues a call from any thread for the next SendMessageByMainThread.
        /// </summary>
        public static void RunOnMainThread(Action action)
        {
            lock (_mainThreadActions)
            {
                _mainThreadActions.Enqueue(action);
            }
        }

        /// <summary>
        /// Runs what other threads queued; App calls it once a frame on the main thread.
        /// </summary>
        public static void SendMessageByMainThread()
        {
            while (true)
            {
                Action action;
                lock (_mainThreadActions)
                {
                    if (_mainThreadActions.Count == 0)
                    {
                        return;
                    }
                    action = _mainThreadActions.Dequeue();
                }
                SafeCall(action);
            }
        }
    }
}
