/*
 * Checks how UIManager opens and closes views on their layers, and how UIComponentCollection binds
 * its controls. The first three tests use the views that a round opens; the last builds a
 * collection by hand with Child and calls its bind, init and dispose steps in order. Tags on the
 * child objects and the shape of the tree decide which components are bound.
 */
using System.Linq;
using ALTAVEX.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Views opened under the root canvas, and the component collections that they are bound through.
    /// </summary>
    public class ViewTests
    {
        /// <summary>
        /// The tag must be one that the project defines, since the default one is used when none is
        /// given.
        /// </summary>
        private static GameObject Child(GameObject parent, string name, string tag = "Untagged")
        {
            GameObject child = new GameObject(name);
            child.tag = tag;
            child.transform.SetParent(parent.transform);
            return child;
        }

        [Fact]
        public void ViewsOpenUnderTheirLayerReplaceThemselvesAndCloseOnTheirPanelsClick()
        {
            Game.StartRound(9, "A", "B");
            UIManager.Instance.OpenView(ViewID.UIOptions);
            // Opening UIOptions while it is already open replaces it, so the default layer still
            // holds a single copy.
            UIManager.Instance.OpenView(ViewID.UISelectResult, 0, null, EViewLayers.UIPopup);

            Transform defaultLayer = GameObject.Find("UIDefault").transform;
            Assert.Equal(1, defaultLayer.childCount);
            Assert.Equal("UIOptions(Clone)", defaultLayer.GetChild(0).name);
            Assert.Equal("UISelectResult(Clone)", GameObject.Find("UIPopup").transform.GetChild(0).name);

            // The background's click reaches the panel, which closes its view.
            Game.Click("Image_Bg");
            Assert.False(UIManager.Instance.IsViewOpened(ViewID.UISelectResult));
            Assert.Null(GameObject.Find("UISelectResult(Clone)"));
            Assert.True(UIManager.Instance.IsViewOpened(ViewID.UIOptions));
        }

        [Fact]
        public void AViewBindsItsOwnControlsAndANestedCollectionKeepsItsOwn()
        {
            Game.StartRound(9, "A", "B");
            UIScriptableView view = GameObject.Find("UIOptions(Clone)").GetComponent<UIScriptableView>();
            UIComponentCollection tile = Game.Tile(0).GetComponent<UIComponentCollection>();

            Assert.Equal(ViewID.UIOptions, view.prefabPath);
            // Nested collections are bound whole, so the controls inside a tile are not listed
            // among the view's components.
            Assert.Equal(new[] { "Text_PhaseInfo:Text", "Grid:UIComponentCollection", "ItemTemplate:UIComponentCollection", "Button_Back:Button" }, view.Select(comp => comp.name + ":" + comp.GetType().Name));
            Assert.Equal(new[] { "Root:RectTransform", "Button:Button" }, tile.Select(comp => comp.name + ":" + comp.GetType().Name));
            // Get returns the bound transform itself, not a copy.
            Assert.Same(Game.Tile(0).GetChild(0), tile.Get<RectTransform>("Root"));
        }

        [Fact]
        public void AnEventTriggerIsSetUpOnceAndCanBeRemoved()
        {
            Game.StartRound(9, "A", "B");
            UIScriptableView view = GameObject.Find("UIOptions(Clone)").GetComponent<UIScriptableView>();
            Button button = Game.Tile(0).GetComponent<UIComponentCollection>().Get<Button>("Button");

            // If the trigger fired twice for one click, both players would poison and the picks
            // would begin; the text naming B shows it ran once.
            view.SetupEventTrigger(button, (int)EventTriggerType.PointerClick, true);
            Game.ClickTile(0);
            Assert.Equal("轮到B下毒", Game.Text("Text_PhaseInfo"));

            // Once the trigger is removed a click changes nothing, so the text still names B.
            view.SetupEventTrigger(button, (int)EventTriggerType.PointerClick, false);
            Game.ClickTile(0);
            Assert.Equal("轮到B下毒", Game.Text("Text_PhaseInfo"));
        }

        [Fact]
        public void BindingSkipsIgnoredNodesInitBlanksTextsAndDisposeStripsListeners()
        {
            Game.Launch();
            GameObject root = new GameObject("Collection");
            UIComponentCollection collection = root.AddComponent<UIComponentCollection>();
            Text shown = Child(root, "Text_Shown", UIViewTags.TAG_UIVIEW_EXPORT).AddComponent<Text>();
            Text plain = Child(root, "Text_Plain").AddComponent<Text>();
            GameObject ignored = Child(root, "Button_Ignored", UIViewTags.TAG_UIVIEW_IGNORE);
            ignored.AddComponent<Button>();
            Button inner = Child(ignored, "Button_Inner").AddComponent<Button>();
            shown.text = "shown";
            plain.text = "plain";
            int clicks = 0;
            inner.onClick.AddListener(() => clicks++);

            ((ICollectionComponent)collection).OnBindCollection();
            collection.OnComponentInit();
            // The exported Text and the Button inside the ignored node are bound, while the
            // ignored node's own Button and the untagged Text are not.
            Assert.Equal(new Component[] { shown, inner }, collection.ToArray());
            // Init blanks the text of bound Texts only.
            Assert.Equal(("", "plain"), (shown.text, plain.text));
            Assert.True(collection.Check(inner, "Button_Inner"));
            // Button_Inner is the second bound component, so checking it against index 0 fails.
            Assert.False(collection.Check(inner, 0));

            // After dispose the listener added before binding is gone, so a click counts nothing.
            collection.OnComponentDispose(false);
            ScenePlayer.Click(inner.gameObject);
            Assert.Equal(0, clicks);
        }
    }
}
