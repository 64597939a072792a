/*
 * Base class for UI panels: it holds the UIScriptableView given to Init and forwards component
 * lookup, collection instantiation and event-trigger setup to it, and supplies empty virtual hooks
 * for the panel lifecycle and UI input that subclasses override. Registrations made through
 * RegistUIEvent are recorded so that OnClosed can remove each one from UIEventSystem. Init must
 * run before any Get, Check, InstantiateCollection, SetupEventTrigger or CloseView call, since
 * each of them dereferences the stored view.
 */
using ALTAVEX.Event;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ALTAVEX.UI {
    public class RegistEventRcord {
        public int eventID;
        public Action<int, IEventParam> callback;
        public RegistEventRcord(int eventID, Action<int, IEventParam> callback) {
            this.eventID = eventID;
            this.callback = callback;
        }
    }

    public class UIBasePanel : IEventListener {
        protected UIScriptableView _scriptableView;
        /// <summary>
        /// One entry per RegistUIEvent call, in call order; duplicates are kept, so registering the
        /// same pair twice leads to two Unregist calls.
        /// </summary>
        List<RegistEventRcord> m_registEventRecords = new ();
        private Action<float, float>[] _registedRepeatFunc;
        private Dictionary<int, Action<object[]>> _registedEventFunc;
        protected float m_openTimeStamp;


        protected Transform _viewNode;

        public void Init(UIScriptableView view) {
            _scriptableView = view;
        }

        public virtual void OnCreated() {

        }

        public virtual void OnOpened(object context) {
            // Stamps the open time with realtimeSinceStartup, which keeps counting while
            // Time.timeScale is zero; overrides have to call base to keep this stamp set.
            m_openTimeStamp = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// Both Get overloads and both Check overloads pass straight through to the view, which
        /// resolves the name or index.
        /// </summary>
        public T Get<T>(string name) where T : Component {
            return _scriptableView.Get<T>(name);
        }

        public T Get<T>(int index) where T : Component {
            return _scriptableView.Get<T>(index);
        }

        public bool Check(Component target, string name) {
            return _scriptableView.Check(target, name);
        }

        public bool Check(Component target, int index) {
            return _scriptableView.Check(target, index);
        }

        public UIComponentCollection InstantiateCollection(GameObject original, Component parent = null) {
            return _scriptableView.InstantiateCollection(original, parent);
        }

        /// <summary>
        /// Keeps the exact callback instance, because Unregist is later called with that same
        /// delegate and this panel as owner.
        /// </summary>
        protected void RegistUIEvent(int eventID, Action<int, IEventParam> callback) {
            m_registEventRecords.Add(new RegistEventRcord(eventID, callback));
            UIEventSystem.Instance.Regist(eventID, callback, this);
        }

        protected void UnregistAllSystemEvents() {
            // Unregisters in registration order, then clears the list so a second close does not
            // unregister again.
            for (int i = 0; i < m_registEventRecords.Count; i++) {
                UIEventSystem.Instance.Unregist(m_registEventRecords[i].eventID, m_registEventRecords[i].callback, this);
            }
            m_registEventRecords.Clear();
        }

        public void SetupEventTrigger(Component target, int eventType, bool enabled) {
            _scriptableView.SetupEventTrigger(target, eventType, enabled);
        }
        public void SetupEventTrigger(Component target, EventTriggerType eventType, bool enabled) {
            // Casts the Unity EventTriggerType to its int value so both overloads reach the same
            // view call.
            SetupEventTrigger(target, (int)eventType, enabled);
        }

        /// <summary>
        /// Overrides call base first, as the panels below do, so the click sound plays before their
        /// own handling.
        /// </summary>
        public virtual void OnButtonClicked(Component comp) {
            PlayButtonClickSound(comp);
        }

        protected virtual void PlayButtonClickSound(Component comp) {
            Controller_Base<Controller_Sound>.Instance.PlaySound("Audio/clickButton");
        }

        public virtual void OnValueChanged(Component comp, bool value) { }
        public virtual void OnValueChanged(Component comp, float value) { }
        public virtual void OnValueChanged(Component comp, int value) { }
        public virtual void OnValueChanged(Component comp, string value) { }
        public virtual void OnEndEdit(Component comp, string value) { }
        /// <summary>
        /// Routes each trigger type to its matching protected hook; eventData is cast with as, so a
        /// hook gets null when the data is not PointerEventData, and types without a case, such as
        /// Scroll or Select, do nothing.
        /// </summary>
        public virtual void OnEventTrigger(EventTriggerType eventType, Component comp, BaseEventData eventData) {
            switch (eventType) {
                case EventTriggerType.PointerEnter: {
                        OnPointerEnter(comp, eventData as PointerEventData);
                        break;
                    }
                case EventTriggerType.PointerExit: {
                        OnPointerExit(comp, eventData as PointerEventData);
                        break;
                    }
                case EventTriggerType.PointerDown: {
                        OnPointerDown(comp, eventData as PointerEventData);
                        break;
                    }
                case EventTriggerType.PointerUp: {
                        OnPointerUp(comp, eventData as PointerEventData);
                        break;
                    }
                case EventTriggerType.PointerClick: {
                        OnPointerClick(comp, eventData as PointerEventData);
                        break;
                    }
                case EventTriggerType.Drag: {
                        OnDrag(comp, eventData as PointerEventData);
                        break;
                    }
                case EventTriggerType.Drop: {
                        OnDrop(comp, eventData as PointerEventData);
                        break;
                    }
                case EventTriggerType.EndDrag: {
                        OnEndDrag(comp, eventData as PointerEventData);
                        break;
                    }
                case EventTriggerType.BeginDrag: {
                        OnBeginDrag(comp, eventData as PointerEventData);
                        break;
                    }
            }
        }
        protected virtual void OnPointerEnter(Component comp, PointerEventData pointerEventData) { }
        protected virtual void OnPointerUp(Component comp, PointerEventData pointerEventData) { }
        protected virtual void OnPointerExit(Component comp, PointerEventData pointerEventData) { }
        protected virtual void OnPointerDown(Component comp, PointerEventData pointerEventData) { }
        protected virtual void OnBeginDrag(Component comp, PointerEventData pointerEventData) { }
        protected virtual void OnPointerClick(Component comp, PointerEventData pointerEventData) { }
        protected virtual void OnDrag(Component comp, PointerEventData pointerEventData) { }
        protected virtual void OnDrop(Component comp, PointerEventData pointerEventData) { }
        protected virtual void OnEndDrag(Component comp, PointerEventData pointerEventData) { }

        protected void CloseView() {
            // UIManager is given the view's prefab path, so the panel is identified by its prefab
            // rather than by this instance.
            UIManager.Instance.CloseView(_scriptableView.prefabPath);
        }

        public virtual void OnClosed() {
            // Overrides must call base.OnClosed, or the events registered through RegistUIEvent
            // stay attached to UIEventSystem after the panel closes.
            UnregistAllSystemEvents();
        }

        public virtual void Dispose() {

        }
    }

}
