/*
 * Event payloads that are passed to EventChannel callbacks as IEventParam: a single bool or float,
 * a pair of ints, or the text and OK and cancel actions for a message box. Each one has a settable
 * Subject, so a responder can attach itself as context. A receiving callback has to cast the
 * IEventParam back to the class it expects before it can read these fields.
 */
using UnityEngine;

namespace ALTAVEX.Event
{
    class BoolEventParam : IEventParam
    {
        public bool value;
        public object Subject { get; set; }
        public BoolEventParam(bool value)
        {
            this.value = value;
        }
    }
    class FloatEventParam : IEventParam
    {
        public float value;
        public object Subject { get; set; }
        public FloatEventParam(float value)
        {
            this.value = value;
        }
    }
    class TwoIntEventParam : IEventParam
    {
        public int value1;
        public int value2;
        public object Subject { get; set; }
        public TwoIntEventParam(int value1, int value2)
        {
            this.value1 = value1;
            this.value2 = value2;
        }
    }

    class OpenMessageBoxParam : IEventParam
    {
        public OpenMessageBoxParam(string content, System.Action okCallback, System.Action cancelCallback)
        {
            Content = content;
            OKCallback = okCallback;
            CancelCallback = cancelCallback;
        }

        public object Subject { get; set; }
        public string Content { get; set; }
        public System.Action OKCallback { get; set; }
        public System.Action CancelCallback { get; set; }
    }
}
