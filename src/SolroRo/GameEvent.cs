using System.Collections.Generic;
using UnityEngine;

namespace SolroRo
{
    /// <summary>
    /// An event asset. Raise calls every GameEventListener registered on it.
    /// </summary>
    [CreateAssetMenu(fileName = "GameEvent", menuName = "ScriptableObjects/Game Event")]
    public class GameEvent : ScriptableObject
    {
        #region Data
        private readonly List<GameEventListener> m_Listeners = new List<GameEventListener>();
        #endregion

        #region Logic
        public void Raise()
        {
            // Backwards, so a response may unregister its own listener.
            for (int i = m_Listeners.Count - 1; i >= 0; i--)
            {
                m_Listeners[i].OnEventRaised();
            }
        }

        public void RegisterListener(GameEventListener listener)
        {
            m_Listeners.Add(listener);
        }

        public void UnregisterListener(GameEventListener listener)
        {
            m_Listeners.Remove(listener);
        }
        #endregion
    }
}
