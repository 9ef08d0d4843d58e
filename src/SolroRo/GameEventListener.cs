using UnityEngine;
using UnityEngine.Events;

namespace SolroRo
{
    /// <summary>
    /// Invokes its response whenever its event is raised, while it is enabled.
    /// </summary>
    public class GameEventListener : MonoBehaviour
    {
        #region Visuals
        [SerializeField] private GameEvent m_Event;
        [SerializeField] private UnityEvent m_Response;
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
        public void OnEventRaised()
        {
            m_Response.Invoke();
        }
        #endregion
    }
}
