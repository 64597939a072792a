// Stands in for the Unity engine's player, for the example and the tests: it runs frames, empties
// the scene, plays the pointer and the keyboard, and writes the screen as text.
using System.Collections.Generic;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class ScenePlayer
    {
        /// <summary>
        /// What the last Render numbered, [1] first.
        /// </summary>
        public static readonly List<GameObject> Targets = new List<GameObject>();

        /// <summary>
        /// One frame of the given length: Start before a behaviour's first Update, then Update, for
        /// every enabled behaviour of an active scene object.
        /// </summary>
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds;
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in GameObject.ActiveSceneObjects())
            {
                foreach (Component component in gameObject.m_components)
                {
                    if (component is MonoBehaviour behaviour)
                    {
                        behaviours.Add(behaviour);
                    }
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.m_destroyed || !behaviour.enabled || !behaviour.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (!behaviour.m_started)
                {
                    behaviour.m_started = true;
                    GameObject.Call(behaviour, "Start");
                }
                GameObject.Call(behaviour, "Update");
            }
        }

        /// <summary>
        /// Destroys every object of the scene.
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject root in GameObject.s_roots.ToArray())
            {
                Object.Destroy(root);
            }
        }

        /// <summary>
        /// A pointer click: the Button's onClick, the Toggle's switch and the EventTrigger's
        /// PointerClick entries. Gives false when the object is gone or inactive.
        /// </summary>
        public static bool Click(GameObject target)
        {
            if (target == null || !target.activeInHierarchy)
            {
                return false;
            }
            foreach (Component component in target.m_components.ToArray())
            {
                if (component is Button button && button.enabled)
                {
                    button.onClick.Invoke();
                }
                else if (component is Toggle toggle && toggle.enabled)
                {
                    toggle.isOn = !toggle.isOn;
                    toggle.onValueChanged.Invoke(toggle.isOn);
                }
                else if (component is EventTrigger trigger && trigger.enabled)
                {
                    foreach (EventTrigger.Entry entry in trigger.triggers.ToArray())
                    {
                        if (entry.eventID == EventTriggerType.PointerClick)
                        {
                            entry.callback.Invoke(new PointerEventData());
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Types text into an active InputField and ends the edit.
        /// </summary>
        public static bool Type(InputField field, string text)
        {
            if (field == null || !field.gameObject.activeInHierarchy)
            {
                return false;
            }
            field.text = text;
            field.onValueChanged.Invoke(text);
            field.onEndEdit.Invoke(text);
            return true;
        }

        /// <summary>
        /// Every active scene object a line, indented by depth: [n] before what can be clicked or
        /// typed into, a text in quotes, an image's sprite, a playing source's clip.
        /// </summary>
        public static string Render()
        {
            Targets.Clear();
            StringBuilder screen = new StringBuilder();
            foreach (GameObject root in GameObject.s_roots)
            {
                Render(root, 0, screen);
            }
            return screen.ToString();
        }

        private static void Render(GameObject gameObject, int depth, StringBuilder screen)
        {
            if (!gameObject.activeSelf)
            {
                return;
            }
            screen.Append(' ', depth * 2);
            if (IsTarget(gameObject))
            {
                Targets.Add(gameObject);
                screen.Append('[').Append(Targets.Count).Append("] ");
            }
            screen.Append(gameObject.name);
            foreach (Component component in gameObject.m_components)
            {
                if (component is Text text)
                {
                    screen.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
                }
                else if (component is InputField field)
                {
                    screen.Append(" \"").Append(field.text).Append('"');
                }
                else if (component is Image image && image.sprite != null)
                {
                    screen.Append(" image:").Append(image.sprite.name);
                }
                else if (component is AudioSource source && source.isPlaying)
                {
                    screen.Append(" audio:").Append(source.clip?.name).Append(source.loop ? " loop" : "");
                }
            }
            screen.AppendLine();
            foreach (Transform child in gameObject.transform.m_children)
            {
                Render(child.gameObject, depth + 1, screen);
            }
        }

        private static bool IsTarget(GameObject gameObject)
        {
            EventTrigger trigger = gameObject.GetComponent<EventTrigger>();
            return gameObject.GetComponent<Button>() != null || gameObject.GetComponent<Toggle>() != null || gameObject.GetComponent<InputField>() != null
                || (trigger != null && trigger.triggers.Exists(entry => entry.eventID == EventTriggerType.PointerClick));
        }
    }
}
