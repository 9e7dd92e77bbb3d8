using System;
using System.Collections.Generic;

namespace DorriLix.Internal
{
    /// <summary>
    /// Queues actions from any thread and runs them on the Unity main thread in the next frame.
    /// </summary>
    internal static class UnityThreadDispatcher
    {
        private static readonly Queue<Action> s_queue = new Queue<Action>();

        /// <summary>
        /// Must be called on the main thread: creates the behaviour that runs the queue.
        /// </summary>
        public static void Init()
        {
            _ = DorriLixBehaviour.Instance;
        }

        public static void DispatchInUnityThread(Action action)
        {
            lock (s_queue)
                s_queue.Enqueue(action);
        }

        /// <summary>
        /// Runs what was queued until now, on the main thread.
        /// </summary>
        internal static void RunQueued()
        {
            Action[] actions;
            lock (s_queue)
            {
                actions = s_queue.ToArray();
                s_queue.Clear();
            }
            foreach (Action action in actions)
                action();
        }
    }
}
