using ALTAVEX;
using System;
using UnityEngine;
using UObject = UnityEngine.Object;

public class AssetManager
{
    private static AssetManager instance;

    /// <summary>
    /// 获取 AssetManager 单例
    /// </summary>
    public static AssetManager Instance
    {
        get
        {
            if (instance == null)
            { 
                instance = new AssetManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// 重置 AssetManager
    /// </summary>
    public static void Dispose()
    {
        // Only the reference is dropped. The next Instance access builds a new manager.
        if (instance != null)
        { 
            instance = null;
        }
    }

    /// <summary>
    /// 获取类型为 assetPath 并返回类型为 T 的对象
    /// </summary>
    /// <typeparam name="T">返回的类型限制,必须是 UObject 的子类 </typeparam>
    /// <param name="assetPath">资源路径</param>
    /// <returns>类型为 T 的对象</returns>
    private T GetAsset<T>(string assetPath) where T : UObject
    {
        // 这里工具使用的都是 Resources 文件夹,所有使用 Resources 加载
        // Resources.Load returns null when nothing of type T exists at the path.
        return Resources.Load<T>(assetPath);
    }

    /// <summary>
    /// 获取 T 类型对象 (将会复制一份)
    /// </summary>
    /// <typeparam name="T">返回的类型限制,必须是 UObject 的子类 </typeparam>
    /// <param name="assetPath">资源路径</param>
    public T GetInstance<T>(string assetPath) where T : UObject
    {
        T asset = GetAsset<T>(assetPath);
        if (asset != null)
        {
            // Every call returns a new copy, which the caller owns and must destroy.
            return UObject.Instantiate(asset);
        }
        // Only this overload logs a failure. The parent and position overloads return null
        // silently.
        ALTAVEX.Debug.LogError("ALTAVEX : GetInstance Failed! path : ", assetPath, " Type : ", typeof(T));
        return null;
    }
    /// <summary>
    /// 获取 T 类型对象 (将会复制一份)
    /// </summary>
    /// <typeparam name="T">返回的类型限制,必须是 UObject 的子类 </typeparam>
    /// <param name="assetPath">资源路径</param>
    public T GetInstance<T>(string assetPath, Transform parent) where T : Component
    {
        T asset = GetAsset<T>(assetPath);
        if (asset != null)
        {
            // The copy is created as a child of parent.
            return UObject.Instantiate(asset, parent);
        }
        return null;
    }

    /// <summary>
    /// 获取 T 类型对象 (将会复制一份)
    /// </summary>
    /// <typeparam name="T">返回的类型限制,必须是 UObject 的子类 </typeparam>
    /// <param name="assetPath">资源路径</param>
    public T GetInstance<T>(string assetPath, Vector3 pos, Quaternion rotate) where T : Component
    {
        T asset = GetAsset<T>(assetPath);
        if (asset != null)
        {
            return UObject.Instantiate(asset, pos, rotate);
        }
        return null;
    }
    public Sprite GetSpriteFromSheet(string sheetPath, int index = 0)
    {
        // Every call reloads the whole sheet and copies the chosen sprite.
        Sprite[] sprites = Resources.LoadAll<Sprite>(sheetPath);
        if (sprites != null)
        {
            // The index must be below the number of sprites in the sheet. A larger index logs and
            // returns null.
            if (sprites.Length > index)
            {
                return UnityEngine.Object.Instantiate(sprites[index]);
            }
            else
            {
                ALTAVEX.Debug.LogError("ALTAVEX : index越界:", index, " sheetPath : ", sheetPath);
            }
        }
        else
        {
            ALTAVEX.Debug.LogError("ALTAVEX : 图集不存在 : ", sheetPath);
        }
        return null;
    }
}
