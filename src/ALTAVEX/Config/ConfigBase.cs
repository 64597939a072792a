/*
 * Base types for config entries. The implicit bool conversion reports whether a reference is
 * non-null, so code can test if (config).
 */
using System;

namespace ALTAVEX.Config
{
    [Serializable]
    public class ConfigBase<TKey>
    {
        public TKey ID;

        public static implicit operator bool(ConfigBase<TKey> obj)
        {
            return obj != null;
        }
    }

    [Serializable]
    public class ConfigBase2
    {
        public static implicit operator bool(ConfigBase2 obj)
        {
            return obj != null;
        }
    }
}
