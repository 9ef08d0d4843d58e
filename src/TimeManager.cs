/*
 * Counts the match down from the configured duration in one-second steps, shows the remaining time
 * as mm:ss and raises the game-over event at zero. Awake shows the starting time, and Start
 * launches the countdown coroutine.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    [SerializeField] private GameConfigurationSO m_GameConfiguration;
    [SerializeField] private TextMeshProUGUI m_TimerText;
    [SerializeField] private SolroRo.GameEvent m_GameOverEvent;

    private float m_TimeCounter;


    private void Awake()
    {
        m_TimeCounter = m_GameConfiguration.GameDuration;
        m_TimerText.text = ConvertSecondsInTimeFormat(m_TimeCounter);
    }

    private void Start()
    {
        StartCoroutine(CountTime());
    }

    private IEnumerator CountTime()
    {
        while (m_TimeCounter > 0)
        {
            // The counter drops before each wait. A 60 s match shows 00:59 at once and 00:00 one
            // second before the event; a start of 2.5 shows 1.5, then 0.5, then 0 after clamping.
            m_TimeCounter--;
            if (m_TimeCounter <= 0) m_TimeCounter = 0;
            m_TimerText.text = ConvertSecondsInTimeFormat(m_TimeCounter);
            yield return new WaitForSeconds(1f);
        }
        m_TimerText.text = ConvertSecondsInTimeFormat(0);
        m_GameOverEvent.Raise();

    }

    private string ConvertSecondsInTimeFormat(float secs)
    {
        System.TimeSpan time = System.TimeSpan.FromSeconds(secs);
        // Only minutes and seconds are shown. TimeSpan.Minutes stays within 0 to 59, so 3600 s
        // would read 00:00, and fractions are dropped, so 1.5 s reads 00:01.
        return string.Format("{0:D2}:{1:D2}", time.Minutes, time.Seconds);
    }
}
