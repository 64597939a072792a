using ALTAVEX.UI;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// UI 辅助工具类
/// </summary>
public static class UIUtils
{
    /// <summary>
    /// 根据屏幕坐标获取相对于指定父节点的局部坐标点
    /// 如果父节点不是 ScreenSpaceOverlay 模式,需要指定相机
    /// </summary>
    /// <param name="parentRectTransform"></param>
    /// <param name="screenPoint"></param>
    /// <param name="camera"></param>
    /// <returns></returns>
    public static Vector2 ScreenPointToUILocalPoint(RectTransform parentRectTransform, Vector2 screenPoint, Camera camera)
    {
        Vector2 localPoint;
        // The bool result is not checked. The returned point is whatever the method wrote to
        // localPoint.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(parentRectTransform, screenPoint, camera, out localPoint);
        return localPoint;
    }

    /// <summary>
    /// 将世界坐标转换成UI坐标
    /// 如果父节点不是ScreenSpaceOverlay模式,需要指定相机
    /// </summary>
    /// <param name="parentRectTransform"></param>
    /// <param name="worldPoint"></param>
    /// <param name="camera"></param>
    /// <returns></returns>
    public static Vector2 WorldPositionToUIPosition(RectTransform parentRectTransform, Vector3 worldPoint, Camera UICamera)
    {
        // Two cameras are involved: Camera.main projects the world point to the screen, and
        // UICamera only maps the screen point into the parent.
        return ScreenPointToUILocalPoint(parentRectTransform, WorldPointToScreenPoint(worldPoint), UICamera);
    }

    public static Vector2 WorldPointToScreenPoint(Vector3 worldPoint)
    {
        // Camera.main must exist, or this throws NullReferenceException.
        return Camera.main.WorldToScreenPoint(worldPoint);
    }

    /// <summary>
    /// 数值转换成百分比（保留后两位小数）
    /// number为 小数
    /// </summary>
    /// <param name="number"></param>
    /// <returns></returns>
    public static float NumberToPercent(float number)
    {
        // This truncates downward. For example 0.12345 becomes 1234.5, floors to 1234 and gives
        // 12.34, while -0.12345 gives -12.35.
        return Mathf.Floor(number * 10000) / 100;
    }

    /// <summary>
    /// 根据品质获取对应背景图
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    public static Sprite GetBgSpriteByQuality(int quality)
    {
        return null;
    }

}
