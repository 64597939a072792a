using System;
using System.Collections.Generic;
using UnityEngine;

namespace ALTAVEX.UI {
    /// <summary>
    /// Opens and closes the views under the root canvas. Each view sits under the node of its
    /// layer, and the layers are ordered from the bottom up as EViewLayers lists them.
    /// </summary>
    public class UIScriptableCanvas : MonoBehaviour {
        private Transform[] m_layerNodes;
        private Dictionary<string, (UIScriptableView view, UIBasePanel panel)> m_openedViews = new();

        private void Awake() {
            string[] layerNames = Enum.GetNames(typeof(EViewLayers));
            m_layerNodes = new Transform[layerNames.Length];
            for (int i = 0; i < layerNames.Length; i++) {
                GameObject layerNode = new GameObject(layerNames[i]);
                layerNode.AddComponent<RectTransform>();
                layerNode.transform.SetParent(transform);
                m_layerNodes[i] = layerNode.transform;
            }
        }

        /// <summary>
        /// Loads the prefab viewID and binds it, then creates its panel: the class classPath, else
        /// ALTAVEX.UI. and the prefab's name. A view that is open already is closed first.
        /// </summary>
        public void OpenView(string viewID, object context, string classPath, EViewLayers eViewLayer) {
            CloseViewByName(viewID);
            UIScriptableView view = AssetManager.Instance.GetInstance<UIScriptableView>(viewID, m_layerNodes[(int)eViewLayer]);
            view.prefabPath = viewID;
            ((ICollectionComponent)view).OnBindCollection();
            // Texts are blanked here, before the panel fills them.
            view.OnComponentInit();

            string className = classPath ?? "ALTAVEX.UI." + viewID.Substring(viewID.LastIndexOf('/') + 1);
            UIBasePanel panel = (UIBasePanel)Activator.CreateInstance(Type.GetType(className));
            m_openedViews[viewID] = (view, panel);
            panel.Init(view);
            view.BindPanel(panel);
            panel.OnCreated();
            panel.OnOpened(context);
            view.OnOpened();
        }

        /// <summary>
        /// Closes the panel, strips the view's listeners and destroys it. Does nothing when the view
        /// is not open.
        /// </summary>
        public void CloseViewByName(string viewID) {
            if (m_openedViews.Remove(viewID, out var opened)) {
                opened.panel.OnClosed();
                opened.view.OnComponentDispose(false);
                opened.panel.Dispose();
                Destroy(opened.view.gameObject);
            }
        }

        public bool IsViewOpened(string viewID) {
            return m_openedViews.ContainsKey(viewID);
        }
    }
}
