/*
 * Panel that shows one clickable item per option of the current level in a grid and drives the
 * poison-selection game through clicks. OnCreated looks up the grid, item template, phase text and
 * back button; OnOpened starts the fighting BGM and builds the grid, sizing square cells and
 * cloning the template once per option. Each click is mapped back to its item and, by the level's
 * phase, either records the player's poison choice or hides the item and checks it for poison,
 * after which the phase text is refreshed.
 */
using ALTAVEX.Level;
using ALTAVEX.Event;
using ALTAVEX.Config;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ALTAVEX.RandomTool;

namespace ALTAVEX.UI {
    public class UIOptions : UIBasePanel {
        private UIComponentCollection ItemsGrid;
        private UIComponentCollection ItemTemplate;
        private GridLayoutGroup Grid;
        private Text m_textPhaseInfo;

        private Button m_buttonBack;

        /// <summary>
        /// Index is the option index in the level; root and image come from the clone's "Root"
        /// RectTransform and "Button" image.
        /// </summary>
        private class UIOptionItem {
            public readonly int index;
            public RectTransform root;
            public UIComponentCollection comp;
            public Image image;
            public bool isVariation;

            public UIOptionItem(int index, UIComponentCollection comp,bool isVariation) {
                this.index = index;
                this.comp = comp;
                this.isVariation = isVariation;
                root = comp.Get<RectTransform>("Root");
                image = comp.Get<Button>("Button").image;
            }
        }
        List<UIOptionItem> m_uiOptionItems = new ();

        readonly string[] selectPoisonSound = new string[] { "Audio/laugh1", "Audio/laugh2", "Audio/laugh3" };

        public override void OnCreated() {
            base.OnCreated();
            m_textPhaseInfo = Get<Text>("Text_PhaseInfo");
            ItemsGrid = Get<UIComponentCollection>("Grid");
            ItemsGrid.gameObject.SetActive(true);
            Grid = ItemsGrid.GetComponent<GridLayoutGroup>();

            ItemTemplate = Get<UIComponentCollection>("ItemTemplate");
            m_buttonBack = Get<Button>("Button_Back");
            m_buttonBack.gameObject.SetActive(false);
            ItemTemplate.gameObject.SetActive(false);
        }
        public override void OnOpened(object context) {
            base.OnOpened(context);
            Controller_Base<Controller_Sound>.Instance.PlayBgm("Audio/bgm_phase_fighting");
            RegistEvents();
            RefreshView();
        }

        private void RegistEvents() { }

        private void RefreshView() {
            int itemCount = LevelManager.Instance.CurLevelFunc.GetItemCount();
            // Cells are square, sized from the option count and the grid RectTransform's current
            // height.
            float size = CalculateCellSize(itemCount, Grid.GetComponent<RectTransform>().rect.height);
            Grid.cellSize = new Vector2(size, size);
            for (int i = 0; i < itemCount; i++) {
                var itemComp = InstantiateCollection(ItemTemplate.gameObject, ItemsGrid);
                OptionItem optionItem = LevelManager.Instance.CurLevelFunc.GetOptionItemByIndex(i);
                UIOptionItem uiOptionItem = new(i, itemComp, optionItem.isVariation);
                SetItem(uiOptionItem, i);
                m_uiOptionItems.Add(uiOptionItem);
            }
            RefreshTextPhase();
        }

        void SetItem(UIOptionItem optionItem, int index) {
            UIComponentCollection comp = optionItem.comp;
            comp.gameObject.SetActive(true);
            var info = LevelManager.Instance.CurLevelFunc.GetOptionItemByIndex(index);
            CharacterConfig config = info.characterConfig;
            string sheetPath = config.IconSheetPath;
            int iconIndex = config.IconIndex;
            // Pixel sheet and index replace the normal ones only for variation items whose config
            // has a non-empty pixel sheet path.
            if (!string.IsNullOrEmpty(config.PixelIconSheetPath) && optionItem.isVariation) {
                sheetPath = config.PixelIconSheetPath;
                iconIndex = config.PixelIconIndex;
            }
            // The key repeats the sheet path and appends the icon index, e.g. sheet "A" with index
            // 3 gives "Texture/Character/A/A3".
            optionItem.image.sprite = AssetManager.Instance.GetSpriteFromSheet("Texture/Character/" + sheetPath + "/" + sheetPath + iconIndex.ToString());
            // Item clicks arrive through this trigger at OnPointerClick rather than at
            // OnButtonClicked.
            SetupEventTrigger(comp.Get<Button>("Button"), EventTriggerType.PointerClick, true);
        }

        /// <summary>
        /// Grows the row count from a square-root estimate until rows times columns hold every
        /// item, with columns derived from the aspect ratio. Example: 12 items, Screen.width 1600,
        /// grid height 800 give scale 2, rows (int)√6 = 2 and columns 4; 8 &lt; 12, so rows become
        /// 3 and columns 6, and the cell size is 800 / 3 ≈ 266.7.
        /// </summary>
        static float CalculateCellSize(int itemCount, float gridHeight) {
            if (Screen.width >= gridHeight) {
                float gridScale = Screen.width / gridHeight;

                int rowCount = (int)Mathf.Sqrt(itemCount / gridScale);
                int colunmCount = (int)(rowCount * gridScale);
                while (rowCount * colunmCount < itemCount) {
                    rowCount++;
                    colunmCount = (int)(rowCount * gridScale);
                }
                return gridHeight / rowCount;
            } else {
                // The float cast avoids integer division of the two int screen sizes; in this
                // branch the row count divides the root canvas width instead of the grid height.
                float gridScale = Screen.height / (float)Screen.width;

                int rowCount = (int)Mathf.Sqrt(itemCount / gridScale);
                int colunmCount = (int)(rowCount * gridScale);
                while (rowCount * colunmCount < itemCount) {
                    rowCount++;
                    colunmCount = (int)(rowCount * gridScale);
                }
                return UIManager.Instance.RootCanvasWidth / rowCount;
            }
        }

        /// <summary>
        /// Returns the list position whose collection is comp itself, or -1 when none matches.
        /// </summary>
        private int TryGetOptionIndex(Component comp) {
            for (int i = 0; i < m_uiOptionItems.Count; i++) {
                if (m_uiOptionItems[i].comp == comp) {
                    return i;
                }
            }
            return -1;
        }

        private UIOptionItem TryGetOptionItemByComp(Component comp) {
            for (int i = 0; i < m_uiOptionItems.Count; i++) {
                // Matches the item whose collection is the clicked component's grandparent, so the
                // clicked control has to sit exactly two levels under the cloned item.
                if (m_uiOptionItems[i].comp.transform == comp.transform.parent.parent) {
                    return m_uiOptionItems[i];
                }
            }
            return null;
        }

        public override void OnButtonClicked(Component comp) {
            base.OnButtonClicked(comp);
            // The back button is shown only after the level stops; clicking it opens the home menu
            // and then closes this view.
            if (m_buttonBack == comp) {
                UIManager.Instance.OpenView(ViewID.UIHomeMenu);
                CloseView();
            }
        }

        protected override void OnPointerClick(Component comp, PointerEventData pointerEventData) {
            base.OnPointerClick(comp, pointerEventData);
            // In POISON_SELECT a click only stores the poison index and plays a random laugh;
            // otherwise, while the level runs, the item's root is hidden before CheckPoison.
            if (LevelManager.Instance.CurLevelFunc.CurPhase == ELevelPhase.POISON_SELECT) {
                UIOptionItem uiOptionItem = TryGetOptionItemByComp(comp);
                if (uiOptionItem != null) {
                    LevelManager.Instance.CurLevelFunc.SetPlayerPoisionIndex(uiOptionItem.index);
                    Controller_Base<Controller_Sound>.Instance.PlaySound(selectPoisonSound[RandomManager.Instance.Range(0,selectPoisonSound.Length)]);
                    RefreshTextPhase();
                }
            } else if(!LevelManager.Instance.CurLevelFunc.IsStopped){
                UIOptionItem uiOptionItem = TryGetOptionItemByComp(comp);
                if (uiOptionItem != null) {
                    uiOptionItem.root.gameObject.SetActive(false);
                    LevelManager.Instance.CurLevelFunc.CheckPoison(uiOptionItem.index);
                    RefreshTextPhase();
                }
            }
        }

        private void RefreshTextPhase() {
            if (LevelManager.Instance.CurLevelFunc.IsStopped) {
                string playerAliveNames = "";
                for (int i = 0; i < LevelManager.Instance.CurLevelFunc.AlivePlayerInfos.Count; i++) {
                    playerAliveNames += LevelManager.Instance.CurLevelFunc.AlivePlayerInfos[i].name;
                    // Names are separated by commas, with none after the last one.
                    if (i < LevelManager.Instance.CurLevelFunc.AlivePlayerInfos.Count - 1) {
                        playerAliveNames += ",";
                    }
                }

                m_textPhaseInfo.text = "游戏结束，没有吃到毒的是 : " + playerAliveNames + " 鼓掌撒花!";

                // The grid is hidden and the back button, hidden since OnCreated, becomes visible.
                m_buttonBack.gameObject.SetActive(true);
                ItemsGrid.gameObject.SetActive(false);
            } else if (LevelManager.Instance.CurLevelFunc.CurPhase == ELevelPhase.OPTION_SELECT) {
                m_textPhaseInfo.text = "轮到" + LevelManager.Instance.CurLevelFunc.CurSelectPlayerInfo.name + "选择";
            } else if (LevelManager.Instance.CurLevelFunc.CurPhase == ELevelPhase.POISON_SELECT) {
                m_textPhaseInfo.text = "轮到" + LevelManager.Instance.CurLevelFunc.CurSelectPlayerInfo.name + "下毒";
            }
        }

        public override void OnClosed() {
            base.OnClosed();
        }
    }
}
