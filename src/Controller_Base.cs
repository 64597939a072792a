/// <summary>
/// A controller that exists once. Instance creates it on first use; Dispose drops it, so the next
/// Instance access creates a new one.
/// </summary>
public class Controller_Base<T> where T : Controller_Base<T>, new()
{
    private static T instance;

    /// <summary>
    /// 获取控制器单例
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }

    /// <summary>
    /// 重置控制器
    /// </summary>
    public static void Dispose()
    {
        instance = null;
    }
}
