/*
 * MonoBehaviour that holds a flat list of exported UI components found under its transform and
 * fans lifecycle calls out to them. BindCollection fills the list by walking the child hierarchy
 * depth-first, while nested collections bind their own subtree instead of adding it here. Get and
 * Check then look components up by GameObject name or list position. The init, open, layer,
 * dispose and loop-scroll methods each loop over the list and forward to every entry implementing
 * the matching interface, with extra handling for Text, Canvas and the standard uGUI controls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ALTAVEX.UI {

    /// <summary>
    /// 控件集合
    /// </summary>
    public class UIComponentCollection : MonoBehaviour, ICollectionComponent, IEnumerable<Component>
        , ICustomInitableComponent, ICustomComponent, IInitableComponent, IDisposableComponent, ILayerActiveEventHandler
        , ICustomDisposableComponent, IOnOpenedEventHandler, ILoopScrollCellDisposeHandler {

        /// <summary>
        /// 控件集合导出类型
        /// </summary>
        public enum ExportType {
            Dictionary = 0,
            Array = 1,
        }

        public ExportType exportType = ExportType.Dictionary;

        /// <summary>
        /// Filled by BindCollection in depth-first discovery order, which is the order Get(int)
        /// indexes into.
        /// </summary>
        public List<Component> Components = new List<Component>();
        public IEnumerator<UnityEngine.Component> GetEnumerator() {
            // Boxes the list's struct enumerator, which implements IEnumerator<Component>.
            return this.Components.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return this.Components.GetEnumerator();
        }

        /// <summary>
        /// 组件初始化
        /// </summary>
        public void OnComponentInit() {
            for (int i = 0; i < Components.Count; i++) {
                IInitableComponent components = Components[i] as IInitableComponent;
                if (components != null) {
                    components.OnComponentInit();
                }

                // Each bound Text is set to an empty string, so any text authored in the prefab is
                // gone after init.
                Text text = Components[i] as Text;
                if (text != null) {
                    text.text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Scans the whole list without stopping, so when several components share a name the last
        /// one wins; if that last match is not a T the result is null rather than an earlier match,
        /// and no match also gives null.
        /// </summary>
        public T Get<T>(string name) where T : Component {
            T component = null;
            for (int i = 0; i < Components.Count; i++) {
                if (Components[i].name == name) {
                    component = Components[i] as T;
                }
            }
            return component;
        }

        public T Get<T>(int index) where T : Component {
            T component = null;
            // An index equal to or past Count returns null instead of throwing.
            if (Components.Count > index) {
                component = Components[index] as T;
            }
            return component;
        }

        public bool Check(Component target, string name) {
            // Uses Unity's bool conversion, so a null or destroyed target is false even when the
            // lookup also returns null.
            return target && this.Get<Component>(name) == target;
        }

        public bool Check(Component target, int index) {
            return target && this.Get<Component>(index) == target;
        }

        public void OnOpened() {
            for (int i = 0; i < Components.Count; i++) {
                var components = Components[i] as IOnOpenedEventHandler;
                if (components != null) {
                    components.OnOpened();
                }
            }
        }
        public void OnComponentDispose(bool immediate) {
            for (int i = 0; i < Components.Count; i++) {
                // A component can pass several of these checks, and after its listeners are
                // removed it is still passed to its own dispose handler below.
                Button button = Components[i] as Button;
                if (button != null) {
                    button.onClick.RemoveAllListeners();
                }
                Toggle toggle = Components[i] as Toggle;
                if (toggle != null) {
                    toggle.onValueChanged.RemoveAllListeners();
                }
                Slider slider = Components[i] as Slider;
                if (slider != null) {
                    slider.onValueChanged.RemoveAllListeners();
                }
                InputField inputField = Components[i] as InputField;
                if (inputField != null) {
                    inputField.onValueChanged.RemoveAllListeners();
                    inputField.onEndEdit.RemoveAllListeners();
                }
                Dropdown dropdown = Components[i] as Dropdown;
                if (dropdown != null) {
                    dropdown.onValueChanged.RemoveAllListeners();
                }

                IDisposableComponent components = Components[i] as IDisposableComponent;
                if (components != null) {
                    components.OnComponentDispose(immediate);
                }
            }
        }

        public void OnLayerActive(bool active) {
            for (int i = 0; i < Components.Count; i++) {
                Canvas canvas = Components[i] as Canvas;
                if (canvas != null) {
                    // Moves the canvas between the UI and Default layers and switches its
                    // GraphicRaycaster to match, so an inactive layer stops receiving UI raycasts.
                    canvas.gameObject.layer = active ? Defines.Layer.UI : Defines.Layer.Default;
                    GraphicRaycaster canvasTarget = Components[i].GetComponent<GraphicRaycaster>();
                    if (canvasTarget != null) {
                        canvasTarget.enabled = active;
                    }
                }

                ILayerActiveEventHandler components = Components[i] as ILayerActiveEventHandler;
                if (components != null) {
                    components.OnLayerActive(active);
                }
            }
        }

        void ILoopScrollCellDisposeHandler.OnLoopScrollCellDispose() {
            for (int i = 0; i < Components.Count; i++) {
                var components = Components[i] as ILoopScrollCellDisposeHandler;
                if (components != null) {
                    components.OnLoopScrollCellDispose();
                }
            }
        }

        #region 绑定导出控件

        void ICollectionComponent.OnBindCollection() {
            BindCollection(this);
        }

        /// <summary>
        /// 自动绑定导出控件
        /// </summary>
        private void BindCollection(UIComponentCollection collection) {
            // 清除
            collection.Components.Clear();

            // Binding starts from the direct children; the collection's own GameObject is never
            // added to its list.
            Transform node = collection.transform;
            int count = node.childCount;
            for (int i = 0; i < count; i++) {
                Transform element = node.GetChild(i);
                BindCompontent(collection, element);
            }
        }

        private void BindCompontent(UIComponentCollection collection, Transform node) {
            // An ignore-tagged node removes any entry on that same transform, but its children are
            // still walked afterwards.
            if (node.CompareTag(UIViewTags.TAG_UIVIEW_IGNORE)) {
                collection.Components.RemoveAll(item => item.transform == node);
            } else {
                // A node with an ICustomComponent is added as itself, or as whatever its
                // ICustomExportComponent returns; a null export result adds nothing.
                ICustomComponent component = node.GetComponent<ICustomComponent>();
                if (component != null) {
                    Component com = component as Component;
                    var export = node.GetComponent<ICustomExportComponent>();
                    if (export != null) {
                        com = export.GetExportComponent();
                    }
                    if (com != null) {
                        AddCompontent(com, collection);
                    }
                    // 继续绑定
                    ICollectionComponent collectionComponent = node.GetComponent<ICollectionComponent>();
                    // A nested collection has already been added above as a component; it then
                    // binds its own subtree, and the early return keeps its children out of this
                    // list.
                    if (collectionComponent != null) {
                        collectionComponent.OnBindCollection();
                        return;
                    }
                } else {
                    bool success;
                    Component comp;
                    // Controls are tried in this fixed priority and the || chain stops at the
                    // first hit, leaving comp holding that hit, so a node with both a Button and a
                    // Toggle binds only the Button.
                    success = TryGetCompontent<Button>(node, out comp);
                    success = success || TryGetCompontent<InputField>(node, out comp);
                    success = success || TryGetCompontent<Slider>(node, out comp);
                    success = success || TryGetCompontent<Dropdown>(node, out comp);
                    success = success || TryGetCompontent<Toggle>(node, out comp);
                    success = success || TryGetCompontent<Canvas>(node, out comp);
                    if (success) {
                        AddCompontent(comp, collection);
                    } else if (node.CompareTag(UIViewTags.TAG_UIVIEW_EXPORT)) {
                        success = TryGetCompontent<Text>(node, out comp);
                        success = success || TryGetCompontent<Image>(node, out comp);
                        success = success || TryGetCompontent<RawImage>(node, out comp);
                        success = success || TryGetCompontent<Toggle>(node, out comp);
                        AddCompontent(success ? comp : node, collection);
                    }
                }
            }

            // Every node that did not return early recurses into its children, including ignored
            // and untagged ones.
            int count = node.childCount;
            for (int i = 0; i < count; i++) {
                Transform element = node.GetChild(i);
                BindCompontent(collection, element);
            }
        }

        private bool TryGetCompontent<T>(Transform node, out Component comp) where T : Component {
            comp = node.GetComponent<T>();
            return comp != null;
        }

        private void AddCompontent(Component com, UIComponentCollection contatiner) {
            // Reference comparison, so a component reached more than once appears in the list only
            // once.
            foreach (var item in contatiner.Components) {
                if (item == com) {
                    return;
                }
            }
            contatiner.Components.Add(com);
        }
        #endregion
    }
}
