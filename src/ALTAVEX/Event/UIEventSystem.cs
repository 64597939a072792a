/*
 * Provides one shared UIEventSystem through Instance, created on first access, and two internal
 * IEventParam types that carry an int or string value with a settable Subject.
 */
namespace ALTAVEX.Event
{
    public class UIEventSystem : EventSystemBase
    {
        private static UIEventSystem instance;
        public static UIEventSystem Instance
        {
            get
            {
                // Built lazily on first read; after Dispose nulls the field, the next read builds
                // a new one.
                if (instance == null)
                {
                    instance = new UIEventSystem();
                }
                return instance; 
            }
        }

        /// <summary>
        /// 清空事件
        /// </summary>
        public static void Dispose()
        {
            // Only clears the static reference, so code still holding the old instance keeps using
            // it.
            instance = null;
        }

        /// <summary>
        /// Private, so Instance is the only way outside code obtains one.
        /// </summary>
        private UIEventSystem() : base() 
        {
        }
    }

    #region INTERNAL
    internal class IntEventParam : IEventParam
    {
        public int value;
        object subject;
        public object Subject
        {
            get
            {
                return subject;
            }
            set
            {
                subject = value;
            }
        }
        /// <summary>
        /// Subject stays null until a caller assigns it.
        /// </summary>
        public IntEventParam(int value)
        {
            this.value = value;
        }
    }
    internal class StringEventParam : IEventParam
    {
        public string value;
        object subject;
        public object Subject
        {
            get
            {
                return subject;
            }
            set
            {
                subject = value;
            }
        }
        public StringEventParam(string value) 
        {
            this.value = value;
        }
    }
    #endregion
}
