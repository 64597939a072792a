/*
 * Shared UI definitions: tag names, and the interfaces UI components implement to receive trigger
 * events, initialisation, disposal, layer activation, open completion and loop-scroll cell
 * clean-up. Also the ViewID strings passed to UIManager.OpenView. ICollectionComponent combines
 * all of these interfaces with enumeration of its components, plus OnBindCollection for the first
 * bind.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ALTAVEX.UI
{
    public static class UIViewTags
    {
        /// <summary>
        /// Unity compares tags as exact strings, so these must match the project's tag names
        /// character for character.
        /// </summary>
        public const string TAG_UNTAGGED = "Untagged";
        public const string TAG_UIVIEW_EXPORT = "UIViewExport";
        public const string TAG_UIVIEW_IGNORE = "UIViewIgnore";
    }

    /// <summary>
    /// UI事件处理接口
    /// </summary>
    public interface IUIEventTriggerHandler : UnityEngine.EventSystems.IEventSystemHandler
    {
        /// <summary>
        /// Receives which trigger fired, the component that raised it, Unity's event data, and a
        /// handler name string.
        /// </summary>
        void OnEventTrigger(
                                    UnityEngine.EventSystems.EventTriggerType eventType,
                                    Component eventComponent,
                                    UnityEngine.EventSystems.BaseEventData eventData,
                                    string eventHandlerName);
    }

    /// <summary>
    /// 自定义元件，绑定时导出自身
    /// </summary>
    public interface ICustomComponent
    {
    }

    /// <summary>
    /// 需要初始化的自定义元件
    /// </summary>
    public interface ICustomInitableComponent
    {
    }

    /// <summary>
    /// 需要销毁处理的自定义元件
    /// </summary>
    public interface ICustomDisposableComponent
    {
    }

    /// <summary>
    /// 带有导出元件，并使用tag(UIViewTags.TAG_UIVIEW_EXPORT)标记
    /// </summary>
    public interface ICustomExportComponent : ICustomComponent
    {
        /// <summary>
        /// 获取导出的元件
        /// </summary>
        Component GetExportComponent();
    }

    /// <summary>
    /// 收集器封装类型
    /// </summary>
    public interface ICollectionComponent :
        IEnumerable<Component>,
        IEnumerable,
        ICustomInitableComponent,
        ICustomComponent,
        IInitableComponent,
        ICustomDisposableComponent,
        IDisposableComponent,
        IOnOpenedEventHandler,
        ILayerActiveEventHandler,
        ILoopScrollCellDisposeHandler
    {
        /// <summary>
        /// 第一次绑定收集器时调用，将进行初始化
        /// </summary>
        void OnBindCollection();
    }

    /// <summary>
    /// 初始化元件时处理IInitableComponent OR ICustomComponent
    /// </summary>
    public interface IInitableComponent
    {
        /// <summary>
        /// UI元件初始化
        /// </summary>
        void OnComponentInit();
    }

    /// <summary>
    /// 销毁元件时处理IDisposableComponent OR ICustomComponent
    /// </summary>
    public interface IDisposableComponent
    {
        /// <summary>
        /// UI元件销毁
        /// </summary>
        /// <param name="immediate">是否立即销毁资源</param>
        void OnComponentDispose(bool immediate);
    }

    /// <summary>
    /// 当激活/失活时处理ILayerActiveEventHandler
    /// </summary>
    public interface ILayerActiveEventHandler
    {
        /// <summary>
        /// UI层激活/失活
        /// </summary>
        /// <param name="active">是否激活</param>
        void OnLayerActive(bool active);
    }

    /// <summary>
    /// 界面完成打开动画时处理IOnOpenedEventHandler
    /// </summary>
    public interface IOnOpenedEventHandler
    {
        void OnOpened();
    }

    /// <summary>
    /// 子节点副本要清除，回收至obj池时使用
    /// </summary>
    public interface ILoopScrollCellDisposeHandler
    {
        /// <summary>
        /// 子节点将进行清除，并不会立即回收至池子，记得将持视图需求的对象阻断掉
        /// </summary>
        void OnLoopScrollCellDispose();
    }

    /// <summary>
    /// View IDs are path-like strings under Panel/. LevelManager opens UIHomeMenu in Start, and
    /// LevelFunction opens UIOptions in the default layer and UISelectResult as a popup.
    /// </summary>
    public static class ViewID
    {
        public const string UITipsPanel = "Panel/UITipsPanel";
        public const string UIMessageBoxPanel = "Panel/UIMessageBoxPanel";
        public const string UIHomeMenu = "Panel/UIHomeMenu";
        public const string UIOptions = "Panel/UIOptions";
        public const string UISelectResult = "Panel/UISelectResult";
    }
}
