// Stands in for the Unity engine's UI: the controls keep their state and events; nothing is drawn
// and nothing is laid out.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public RectTransform rectTransform
        {
            get
            {
                return transform as RectTransform;
            }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();

        /// <summary>
        /// The Image on the button's own object.
        /// </summary>
        public Image image
        {
            get
            {
                return GetComponent<Image>();
            }
        }
    }

    public class Toggle : MonoBehaviour
    {
        /// <summary>
        /// This is a plain field that fires nothing, while setting Unity's isOn to a new value
        /// invokes onValueChanged.
        /// </summary>
        public bool isOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
    }

    public class Slider : MonoBehaviour
    {
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
    }

    public class InputField : MonoBehaviour
    {
        /// <summary>
        /// This is a plain field, while assigning Unity's InputField.text invokes onValueChanged.
        /// </summary>
        public string text = "";
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();
    }

    public class Dropdown : MonoBehaviour
    {
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize;
    }

    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution;
    }

    public class GraphicRaycaster : MonoBehaviour
    {
    }
}
