/*
 * Holds the state of one repeating callback. TimerManager feeds it each frame's length through
 * Tick, which uses up the stored elapsed time one interval at a time. Repeat counts down the calls
 * that are left and calls onComplete after the last one.
 */
using System;

namespace ALTAVEX.TimerTool
{
    /// <summary>
    /// Calls onRepeat every Interval seconds, repeatCount times or for ever when it is -1, then
    /// onComplete. A long frame runs every interval that it covers.
    /// </summary>
    public class Timer
    {
        private int m_repeatCount;
        private float m_interval;
        private float m_elapsed;
        private Action<Timer> m_onComplete;
        private Action<Timer> m_onRepeat;

        public Timer(int repeatCount, float interval, Action<Timer> onComplete, Action<Timer> onRepeat)
        {
            m_repeatCount = repeatCount;
            m_interval = interval;
            m_onComplete = onComplete;
            m_onRepeat = onRepeat;
        }

        /// <summary>
        /// 间隔秒数
        /// </summary>
        public float Interval
        {
            get
            {
                return m_interval;
            }
        }

        internal bool IsFinished
        {
            get
            {
                return m_repeatCount == 0;
            }
        }

        internal void Tick(float deltaTime)
        {
            // With an interval of 1 and three repeats, Tick(2.5) runs Repeat twice, keeps 0.5
            // seconds and leaves one repeat.
            m_elapsed += deltaTime;
            while (!IsFinished && m_elapsed >= m_interval)
            {
                m_elapsed -= m_interval;
                Repeat();
            }
        }

        internal void Repeat()
        {
            // A count of -1 is never lowered, so the timer never finishes and onComplete is never
            // called.
            if (m_repeatCount > 0)
            {
                m_repeatCount--;
            }
            if (m_onRepeat != null)
            {
                m_onRepeat(this);
            }
            if (IsFinished && m_onComplete != null)
            {
                m_onComplete(this);
            }
        }
    }
}
