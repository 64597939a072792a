using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ALTAVEX.UI {
    /// <summary>
    /// The collection at the root of a view's prefab. It hands the events of its own exported
    /// controls, and of the event triggers set up through it, to the panel that drives the view.
    /// </summary>
    public class UIScriptableView : UIComponentCollection, IUIEventTriggerHandler {
        /// <summary>
        /// The path the view was loaded from, which is also the key it is opened and closed by.
        /// </summary>
        public string prefabPath;

        private UIBasePanel m_panel;

        /// <summary>
        /// Hooks the exported Buttons, Toggles, Sliders, Dropdowns and InputFields to the panel.
        /// Controls inside a nested collection belong to that collection and are not hooked.
        /// </summary>
        public void BindPanel(UIBasePanel panel) {
            m_panel = panel;
            foreach (Component comp in Components) {
                if (comp is Button button) {
                    button.onClick.AddListener(() => m_panel.OnButtonClicked(button));
                } else if (comp is Toggle toggle) {
                    toggle.onValueChanged.AddListener(value => m_panel.OnValueChanged(toggle, value));
                } else if (comp is Slider slider) {
                    slider.onValueChanged.AddListener(value => m_panel.OnValueChanged(slider, value));
                } else if (comp is Dropdown dropdown) {
                    dropdown.onValueChanged.AddListener(value => m_panel.OnValueChanged(dropdown, value));
                } else if (comp is InputField inputField) {
                    inputField.onValueChanged.AddListener(value => m_panel.OnValueChanged(inputField, value));
                    inputField.onEndEdit.AddListener(value => m_panel.OnEndEdit(inputField, value));
                }
            }
        }

        /// <summary>
        /// Copies original under parent, or at the scene's root, and returns the copy's collection.
        /// </summary>
        public UIComponentCollection InstantiateCollection(GameObject original, Component parent = null) {
            return Instantiate(original, parent ? parent.transform : null).GetComponent<UIComponentCollection>();
        }

        /// <summary>
        /// Adds, or removes, the entry of target's EventTrigger for eventType. Setting it up twice
        /// still leaves one entry.
        /// </summary>
        public void SetupEventTrigger(Component target, int eventType, bool enabled) {
            EventTriggerType triggerType = (EventTriggerType)eventType;
            EventTrigger trigger = target.GetComponent<EventTrigger>();
            if (trigger == null) {
                trigger = target.gameObject.AddComponent<EventTrigger>();
            }
            trigger.triggers.RemoveAll(entry => entry.eventID == triggerType);
            if (enabled) {
                EventTrigger.Entry entry = new EventTrigger.Entry();
                entry.eventID = triggerType;
                entry.callback.AddListener(eventData => OnEventTrigger(triggerType, target, eventData, null));
                trigger.triggers.Add(entry);
            }
        }

        public void OnEventTrigger(EventTriggerType eventType, Component eventComponent, BaseEventData eventData, string eventHandlerName) {
            m_panel.OnEventTrigger(eventType, eventComponent, eventData);
        }
    }
}
