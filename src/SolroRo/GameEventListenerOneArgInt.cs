using UnityEngine;
using UnityEngine.Events;

namespace SolroRo
{
    /// <summary>
    /// Invokes its response with the raised value whenever its event is raised, while it is enabled.
    /// </summary>
    public class GameEventListenerOneArgInt : MonoBehaviour
    {
        #region Visuals
        [SerializeField] private GameEventOneArgInt m_Event;
        [SerializeField] private UnityEvent<int> m_Response;
        #endregion

        #region Methods
        private void OnEnable()
        {
            m_Event.RegisterListener(this);
        }

        private void OnDisable()
        {
            m_Event.UnregisterListener(this);
        }
        #endregion

        #region Logic
        public void OnEventRaised(int arg)
        {
            m_Response.Invoke(arg);
        }
        #endregion
    }
}
