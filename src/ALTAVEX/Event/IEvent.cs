/*
 * Keeps a list of callbacks for each event ID and calls them in registration order when that ID is
 * dispatched. Each observer pairs a callback with an optional owner, and Unregist finds an
 * observer by that pair. A LinkedList cannot change while it is being enumerated, so while any
 * dispatch runs, Regist and Unregist only queue their changes in two waiting lists. The outermost
 * Dispatch applies these after its loop, removals first and additions second. A counter of
 * dispatch layers lets a callback dispatch again without the inner call ending the dispatching
 * state early.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;

namespace ALTAVEX.Event
{
    #region Event virtual class
    /// <summary>
    /// 事件处理Handle
    /// 有需要处理事件的类，继承该类
    /// </summary>
    public interface IEventListener
    {

    }

    /// <summary>
    /// 事件参数
    /// 事件参数分两种类型
    /// 1.如果调用者或者接受者要传多个成员变量，那么需要创建子类，把子类的对象传进来
    /// 2.如果调用者和接受者只传单个简单的int，float，bool类型的数据的话，那么将不需要创建子类
    /// </summary>
    public interface IEventParam
    {
        /// <summary>
        /// 上下文
        /// 需要相应这个事件的对象可以将自己赋值给这个变量
        /// </summary>
        object Subject { get; set; }
    }

    /// <summary>
    /// base event info
    /// </summary>
    public class EventChannel
    {
        /// <summary>
        /// 观察者类(每个观察者，都只负责一个回调函数)
        /// </summary>
        public class EventObserver
        {
            /// <summary>
            /// The ID is kept so that a queued observer can later be added to, or removed from, the
            /// right event list.
            /// </summary>
            internal int eventID;
            internal System.Action<int, IEventParam> callback;
            /// <summary>
            /// Null unless one is given. It is compared by reference, together with the callback,
            /// whenever an observer is searched for.
            /// </summary>
            internal IEventListener owner;

            public EventObserver(int eventID, System.Action<int, IEventParam> callback, IEventListener owner = null)
            {
                this.eventID = eventID;
                this.callback = callback;
                this.owner = owner;
            }

            /// <summary>
            /// True for any non-null observer.
            /// </summary>
            public static implicit operator bool(EventObserver obj)
            {
                return obj != null;
            }
        }

        /// <summary>
        /// A list is created on the first Regist for an ID. It stays in the map even after all of
        /// its observers have been removed.
        /// </summary>
        private Dictionary<int, LinkedList<EventObserver>> m_eventObserversDic = new Dictionary<int, LinkedList<EventObserver>>();
        /// <summary>
        /// Observers registered during a dispatch. They are added to the map once the outermost
        /// dispatch ends.
        /// </summary>
        private List<EventObserver> m_waitingRegistObservers = new List<EventObserver>();
        /// <summary>
        /// Existing observers unregistered during a dispatch. They are removed only when the
        /// outermost dispatch ends, so the current loop still calls them if it has not reached them
        /// yet.
        /// </summary>
        private List<EventObserver> m_waitingUnregistObservers = new List<EventObserver>();

        private string m_name;

        /// <summary>
        /// A channel built with new EventChannel() leaves Name null.
        /// </summary>
        public static EventChannel CreateChannel(string name)
        {
            return new EventChannel() { m_name = name };
        }

        /// <summary>
        /// 设定是否正在遍历 和 遍历层级
        /// </summary>
        private bool m_isDispatching = false;
        /// <summary>
        /// Raised when each Dispatch starts and lowered when it ends. The waiting lists are applied
        /// only when it drops back to zero.
        /// </summary>
        private int m_dispatchingLayer = 0;

        public string Name { get { return m_name; } }

        /// <summary>
        /// 注册事件
        /// </summary>
        /// <param name="eventID">事件ID</param>
        /// <param name="callback">回调函数</param>
        /// <param name="owner">IEventListener</param>
        public void Regist(int eventID, System.Action<int, IEventParam> callback, IEventListener owner = null)
        {
            // There is no duplicate check. Registering the same callback and owner twice adds two
            // observers, and Dispatch calls each of them.
            EventObserver newEventOBserver = new EventObserver(eventID, callback, owner);

            if (!m_isDispatching) //非遍历状态才把观察者加入整列
            {
                LinkedList<EventObserver> eventObservers = null;

                //判断是否已经存在该事件列表，没有则创建一个并添加进来
                if (!m_eventObserversDic.ContainsKey(eventID))
                {
                    eventObservers = new LinkedList<EventObserver>();
                    m_eventObserversDic.Add(eventID, eventObservers);
                }
                else
                {
                    eventObservers = m_eventObserversDic[eventID];
                }
                eventObservers.AddLast(newEventOBserver);
            }
            else
            {
                // Queued while dispatching. Dispatch replays it through Regist after the outermost
                // loop.
                m_waitingRegistObservers.Add(newEventOBserver);
            }
        }


        /// <summary>
        /// 是否已经存在观察者
        /// </summary>
        /// <param name="eventObservers">观察者队列</param>
        /// <param name="callback">回调函数</param>
        /// <param name="owner">持有回调函数的对象</param>
        /// <returns></returns>
        private bool HasObserver(LinkedList<EventObserver> eventObservers, System.Action<int, IEventParam> callback, IEventListener owner)
        {
            // True when GetEventObserver finds a match.
            return GetEventObserver(eventObservers, callback, owner) != null;

        }

        /// <summary>
        /// 获取观察者，根据回调的函数和持有者判断唯一性
        /// </summary>
        /// <param name="eventObservers">观察者队列</param>
        /// <param name="callback">回调函数</param>
        /// <param name="owner">持有回调函数的对象</param>
        /// <returns></returns>
        private EventObserver GetEventObserver(LinkedList<EventObserver> eventObservers, System.Action<int, IEventParam> callback, IEventListener owner)
        {
            // Linear search that returns the first match in registration order. Delegate ==
            // compares target and method, and the owner is compared by reference.
            foreach (var eventObserver in eventObservers)
            {
                if (eventObserver.callback == callback
                    && eventObserver.owner == owner)
                {
                    return eventObserver;
                }
            }

            return null;
        }

        /// <summary>
        /// 反注册事件
        /// </summary>
        /// <param name="eventId">事件ID</param>
        /// <param name="callback">回调函数</param>
        /// <param name="owner">对象本体</param>
        public void Unregist(int eventID, System.Action<int, IEventParam> callback, IEventListener owner = null)
        {
            // A registration still queued by the current dispatch is dropped instead, so it is not
            // added once the dispatch ends.
            int waitingIndex = m_isDispatching ? m_waitingRegistObservers.FindIndex(observer => observer.callback == callback && observer.owner == owner && observer.eventID == eventID) : -1;
            if (waitingIndex >= 0)
            {
                m_waitingRegistObservers.RemoveAt(waitingIndex);
                return;
            }

            // An ID that was never registered is ignored.
            if (m_eventObserversDic.ContainsKey(eventID))
            {
                LinkedList<EventObserver> eventObservers = m_eventObserversDic[eventID];

                foreach (var eventObserver in eventObservers)
                {
                    if (eventObserver.callback == callback && eventObserver.owner == owner)
                    {
                        // Each call handles only the first matching observer.
                        if (!m_isDispatching)
                        {
                            m_eventObserversDic[eventID].Remove(eventObserver);
                        }
                        else
                        {
                            m_waitingUnregistObservers.Add(eventObserver);
                        }

                        // Leaving the loop right after Remove keeps the enumerator from moving on
                        // over a list that has just changed.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 派发/分发事件
        /// </summary>
        /// <param name="eventID">事件ID</param>
        /// <param name="eventParam">事件参数</param>
        public void Dispatch(int eventID, IEventParam eventParam)
        {
            // With no list for this ID, nothing is called and the dispatching state is left
            // untouched.
            if (m_eventObserversDic.ContainsKey(eventID))
            {
                LinkedList<EventObserver> eventObservers = m_eventObserversDic[eventID];
                // Compared after the loop to detect a list that changed size while it was being
                // dispatched.
                int oldCount = eventObservers.Count;
                m_isDispatching = true;
                ++m_dispatchingLayer;

                // A callback that throws still lets this layer end below, so the channel does not
                // stay dispatching; the exception is thrown again once the queued changes are applied.
                ExceptionDispatchInfo callbackError = null;
                try
                {
                    // Every callback receives the same eventID and parameter, in registration
                    // order.
                    foreach (var observer in eventObservers)
                    {
                        observer.callback(eventID, eventParam);
                    }
                }
                catch (System.Exception exception)
                {
                    // The first exception stops the remaining callbacks of this layer.
                    callbackError = ExceptionDispatchInfo.Capture(exception);
                }

                // On a size change, the error is logged, the layer count is set to zero, and the
                // method returns before any of the steps below.
                if (eventObservers.Count != oldCount)
                {
                    Debug.LogError("ALTAVEX : 遍历Dispatch有问题了 eventId : " + eventID + "  channelName :" + Name);
                    m_dispatchingLayer = 0;
                    return;
                }

                --m_dispatchingLayer;

                // Example: a callback dispatches another ID, so the layer count goes from 1 to 2.
                // The inner call lowers it to 1 and leaves the queues alone. Only the outer call,
                // reaching 0, applies them. The <= also covers a counter that was already set to
                // zero.
                if (m_dispatchingLayer <= 0)
                {
                    m_isDispatching = false;
                }

                //非遍历状态注销掉
                if (!m_isDispatching)
                {
                    //提交 等待反注册的观察者 反注册更改
                    foreach (var observer in m_waitingUnregistObservers)
                    {
                        // m_isDispatching is false here, so Unregist removes directly instead of
                        // queuing again. Removals run before additions, so an observer removed and
                        // then re-added during one dispatch ends up registered, at the end of its
                        // list.
                        Unregist(observer.eventID, observer.callback, observer.owner);
                    }

                    m_waitingUnregistObservers.Clear();

                    //提交 等待注册的观察者 注册更改
                    foreach (var observer in m_waitingRegistObservers)
                    {
                        // Regist now adds directly to the map, in the order the observers were
                        // queued.
                        Regist(observer.eventID, observer.callback, observer.owner);
                    }

                    m_waitingRegistObservers.Clear();
                }

                // Rethrows the callback's exception with its original stack trace, after the
                // queued changes have been applied.
                callbackError?.Throw();
            }
        }
    }
    #endregion
}
