/*
 * Abstract front for an event channel. Each subclass instance owns a private EventChannel, and
 * Regist, Dispatch and Unregist forward to it unchanged, so listeners on one instance never hear
 * dispatches on another. The methods are virtual so that a subclass can wrap them.
 */
using UnityEngine;
using System;
namespace ALTAVEX.Event
{
    public abstract class EventSystemBase
    {
        /// <summary>
        /// Built without CreateChannel, so its Name is null and the channel's dispatch error log
        /// shows no name.
        /// </summary>
        private EventChannel m_eventChannel = new EventChannel();

        /// <summary>
        /// 注册事件
        /// </summary>
        /// <param name="eventID"></param>
        /// <param name="callback"></param>
        public virtual void Regist(int eventID, Action<int, IEventParam> callback, IEventListener owner = null)
        {
            m_eventChannel.Regist(eventID, callback, owner);
        }

        /// <summary>
        /// 派发事件
        /// </summary>
        /// <param name="eventID"></param>
        /// <param name="param"></param>
        public virtual void Dispatch(int eventID, IEventParam param = null)
        {
            m_eventChannel.Dispatch(eventID, param);
        }

        /// <summary>
        /// 反注册事件
        /// </summary>
        /// <param name="eventID"></param>
        /// <param name="callback"></param>
        public virtual void Unregist(int eventID, Action<int, IEventParam> callback, IEventListener owner = null)
        {
            m_eventChannel.Unregist(eventID, callback, owner);
        }
    }
}
