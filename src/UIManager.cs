using System;
using ALTAVEX;
using ALTAVEX.UI;
using UnityEngine;
using UnityEngine.UI;
using UObject = UnityEngine.Object;
public class UIManager
{
    private static UIManager instance;

    /// <summary>
    /// 获取 UIManager 单例
    /// </summary>
    public static UIManager Instance
    {
        get
        {
            if (instance == null)
            { 
                instance = new UIManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// 重置 UIManager
    /// </summary>
    public static void Dispose()
    {
        // Only the reference is dropped. The next Instance access runs the constructor and looks
        // up RootCanvas again.
        if (instance != null)
        { 
            instance = null;
        }
    }
    public Vector2 ReferenceResolution
    {
        get
        {
            // The root canvas must have a CanvasScaler. Every read calls GetComponent again.
            return _rootCanvas.GetComponent<CanvasScaler>().referenceResolution;
        }
    }


    /// <summary>
    /// 获取 根画布的高度
    /// </summary>
    public float RootCanvasHeight
    {
        get
        {
            // This is measured in canvas units, not screen pixels, once the canvas is scaled.
            return _rootCanvas.GetComponent<RectTransform>().rect.height;
        }
    }

    /// <summary>
    /// 获取 根画布的宽度
    /// </summary>
    public float RootCanvasWidth
    {
        get
        {
            return _rootCanvas.GetComponent<RectTransform>().rect.width;
        }
    }
    /// <summary>
    /// The camera is looked up once in the constructor and is not refreshed afterwards.
    /// </summary>
    public Camera Camera
    {
        get
        {
            return m_camera;
        }
    }
    private UIScriptableCanvas _rootCanvas;
    private Camera m_camera;
    //构造函数
    public UIManager()
    {
        // GameObject.Find only sees active objects. Without an active RootCanvas carrying
        // UIScriptableCanvas, these lines throw NullReferenceException.
        _rootCanvas = GameObject.Find("RootCanvas").GetComponent<UIScriptableCanvas>();
        // This takes the first camera found under the root canvas.
        m_camera = _rootCanvas.GetComponentInChildren<Camera>();
    }

    /// <summary>
    /// 打开视图
    /// </summary>
    /// <param name="viewId"></param>
    public void OpenView(string viewID, object context = null, string classPath = null, EViewLayers eViewLayer = EViewLayers.UIDefault)
    {
        // This passes the call straight to the root canvas. Layer placement and context handling
        // happen there.
        _rootCanvas.OpenView(viewID, context, classPath, eViewLayer);
    }
    /// <summary>
    /// 关闭视图
    /// </summary>
    /// <param name="viewId"></param>
    public void CloseView(string viewID)
    {
        _rootCanvas.CloseViewByName(viewID);
    }
    public bool IsViewOpened(string viewID)
    {
        return _rootCanvas.IsViewOpened(viewID);
    }
}
