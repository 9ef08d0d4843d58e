using System.Collections.Generic;
using UnityEngine;

namespace SolroRo
{
    /// <summary>
    /// An event asset with an int argument. Raise calls every GameEventListenerOneArgInt registered
    /// on it.
    /// </summary>
    [CreateAssetMenu(fileName = "GameEventOneArgInt", menuName = "ScriptableObjects/Game Event One Arg Int")]
    public class GameEventOneArgInt : ScriptableObject
    {
        #region Data
        private readonly List<GameEventListenerOneArgInt> m_Listeners = new List<GameEventListenerOneArgInt>();
        #endregion

        #region Logic
        public void Raise(int arg)
        {
            // Backwards, so a response may unregister its own listener.
            for (int i = m_Listeners.Count - 1; i >= 0; i--)
            {
                m_Listeners[i].OnEventRaised(arg);
            }
        }

        public void RegisterListener(GameEventListenerOneArgInt listener)
        {
            m_Listeners.Add(listener);
        }

        public void UnregisterListener(GameEventListenerOneArgInt listener)
        {
            m_Listeners.Remove(listener);
        }
        #endregion
    }
}
