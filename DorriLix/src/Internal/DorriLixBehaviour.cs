using UnityEngine;

namespace DorriLix.Internal
{
    /// <summary>
    /// Persistent behaviour that runs the library's coroutines and the main-thread queue.
    /// </summary>
    internal class DorriLixBehaviour : MonoBehaviour
    {
        private static DorriLixBehaviour s_instance;

        /// <summary>
        /// Created on first use, on an object kept across scene loads.
        /// </summary>
        public static DorriLixBehaviour Instance
        {
            get
            {
                if (s_instance == null)
                {
                    GameObject go = new GameObject("DorriLix");
                    DontDestroyOnLoad(go);
                    s_instance = go.AddComponent<DorriLixBehaviour>();
                }
                return s_instance;
            }
        }

        void Update()
        {
            UnityThreadDispatcher.RunQueued();
        }
    }
}
