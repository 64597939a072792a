namespace ALTAVEX
{
    /// <summary>
    /// Logs through Unity's console, joining the parts of a message so callers need not build the
    /// string themselves.
    /// </summary>
    public static class Debug
    {
        public static void LogError(params object[] messages)
        {
            UnityEngine.Debug.LogError(string.Concat(messages));
        }
    }
}
