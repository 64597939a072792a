using System;
using System.Collections.Generic;
using UnityEngine;

namespace ALTAVEX.TimerTool
{
    /// <summary>
    /// Runs every timer once a frame by Time.deltaTime. It makes its own GameObject on first use,
    /// and makes a new one once that object is destroyed.
    /// </summary>
    public class TimerManager : MonoBehaviour
    {
        static TimerManager instance;

        public static TimerManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("TimerManager").AddComponent<TimerManager>();
                }
                return instance;
            }
        }

        private List<Timer> m_timers = new List<Timer>();

        /// <summary>
        /// 添加计时器
        /// </summary>
        /// <param name="repeatCount">onRepeat 的次数, -1 为无限次</param>
        /// <param name="interval">两次 onRepeat 之间的秒数</param>
        /// <param name="onComplete">最后一次 onRepeat 之后调用</param>
        /// <param name="onRepeat">每次间隔到时调用</param>
        /// <param name="immediately">是否立即调用第一次 onRepeat</param>
        public Timer AddTimer(int repeatCount, float interval, Action<Timer> onComplete, Action<Timer> onRepeat, bool immediately)
        {
            Timer timer = new Timer(repeatCount, interval, onComplete, onRepeat);
            m_timers.Add(timer);
            if (immediately)
            {
                timer.Repeat();
            }
            return timer;
        }

        void Update()
        {
            // A copy is walked, so a callback may add timers.
            foreach (Timer timer in m_timers.ToArray())
            {
                timer.Tick(Time.deltaTime);
            }
            m_timers.RemoveAll(timer => timer.IsFinished);
        }
    }
}
