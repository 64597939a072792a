/*
 * Result panel for a chosen option: it plays the character's frame animation and audio, then shows
 * either the success root or the failure root with a generated text naming who poisoned whom.
 * OnOpened takes an int context as the option index, or else a KillRecord whose first killer's
 * poison item is displayed. The BGM handle from RefreshView is kept so OnClosed can stop it, and
 * clicking either background image closes the panel and starts the music that fits whether the
 * level has stopped.
 */
using ALTAVEX.Config;
using ALTAVEX.Event;
using ALTAVEX.Level;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ALTAVEX.UI {
    public class UISelectResult : UIBasePanel {
        private Image m_imageMain;
        private UISpriteAnimation m_spriteAnimation;
        private int bgmHandler;

        //遗书
        private RectTransform m_rootSuceed;
        private RectTransform m_rootFailed;
        private Text m_textDeadDesc;

        public override void OnCreated() {
            base.OnCreated();
            m_rootSuceed = Get<RectTransform>("Root_Succeed");
            m_rootFailed = Get<RectTransform>("Root_Failed");
            m_textDeadDesc = Get<Text>("Text_DeadDesc");

            m_imageMain = Get<Image>("Image_Main");
            m_spriteAnimation = m_imageMain.GetComponent<UISpriteAnimation>();
            // The animation stays disabled until RefreshView has loaded frames for it.
            m_spriteAnimation.m_frameInterval = 0.1f;

            m_spriteAnimation.enabled = false;
        }

        private void SetImageMainSizeByScreen() {
            Rect rect = m_imageMain.rectTransform.rect;
            // Square size from the shorter canvas side, the height when the screen is landscape or
            // square and the width otherwise, less 20 units.
            float size = Screen.width >= Screen.height ? UIManager.Instance.RootCanvasHeight : UIManager.Instance.RootCanvasWidth;
            size -= 20;
            m_imageMain.rectTransform.sizeDelta = new Vector2(size, size);
        }

        public override void OnOpened(object context) {
            base.OnOpened(context);
            int selectedOptionIndex = -1;
            KillRecord killRecord = null;
            // Any non-int context is cast with as and dereferenced, so it has to be a KillRecord
            // with at least one killer.
            if (context is int) {
                selectedOptionIndex = (int)context;
            } else {
                killRecord = context as KillRecord;
                selectedOptionIndex = killRecord.killerPlayerInfos[0].poisonItemIndex;
            }
            RegistEvents();
            RefreshView(selectedOptionIndex, killRecord);
        }

        private void RegistEvents() { }

        private void RefreshView(int optionIndex, KillRecord killRecord = null) {
            OptionItem optionItem = LevelManager.Instance.CurLevelFunc.GetOptionItemByIndex(optionIndex);
            // Presized to the normal frame count even when the pixel sheet, with its own count, is
            // used below.
            m_spriteAnimation.m_sprites = new List<Sprite>(optionItem.characterConfig.TotalFrameCount);
            CharacterConfig config = optionItem.characterConfig;
            string sheetPath = config.IconSheetPath;
            int sheetTotalFrameCount = optionItem.characterConfig.TotalFrameCount;
            if (!string.IsNullOrEmpty(config.PixelIconSheetPath) && optionItem.isVariation) {
                sheetPath = config.PixelIconSheetPath;
                sheetTotalFrameCount = config.PixelTotalFrameCount;
            }
            string itemSheetPath = "Texture/Character/" + sheetPath + "/" + sheetPath;
            // Frames are numbered from 1: a count of 3 loads sheetPath1, sheetPath2 and
            // sheetPath3, then playback starts at the first.
            for (int i = 1; i <= sheetTotalFrameCount; i++) {
                m_spriteAnimation.m_sprites.Add(AssetManager.Instance.GetSpriteFromSheet(itemSheetPath + i.ToString()));
            }
            m_spriteAnimation.SetToFrameOfIndex(0);
            m_spriteAnimation.enabled = true;

            bgmHandler = Controller_Base<Controller_Sound>.Instance.PlayBgm("Audio/" + optionItem.characterConfig.audioPath);

            if (killRecord == null) {
                m_rootSuceed.gameObject.SetActive(true);
                m_rootFailed.gameObject.SetActive(false);
            } else {
                m_rootSuceed.gameObject.SetActive(false);
                m_rootFailed.gameObject.SetActive(true);

                bool poisonedBySelf = false;
                string textDeadDesc = killRecord.deadPlayerInfo.name + "中毒了\n是";
                // If any killer is the dead player, the self-poisoning text is used whoever else
                // took part.
                for (int i = 0; i < killRecord.killerPlayerInfos.Count; i++) {
                    if (killRecord.killerPlayerInfos[i].playerID == killRecord.deadPlayerInfo.playerID) {
                        poisonedBySelf = true;
                        break;
                    }
                }
                if (poisonedBySelf) {
                    textDeadDesc += "ta自己下的毒\n";
                    textDeadDesc += "为啥吃自己下的毒，是有心事吗？\n赶紧去医院吧！\n";
                } else {
                    // Otherwise the killer names are joined with commas and none after the last,
                    // e.g. A, B, C gives "A,B,C"; seven or more killers switch to a different
                    // closing line.
                    for (int i = 0; i < killRecord.killerPlayerInfos.Count; i++) {
                        if (i < killRecord.killerPlayerInfos.Count - 1) {
                            textDeadDesc += killRecord.killerPlayerInfos[i].name + ",";
                        } else {
                            textDeadDesc += killRecord.killerPlayerInfos[i].name;
                        }
                        if (killRecord.killerPlayerInfos[i].playerID == killRecord.deadPlayerInfo.playerID) {
                            poisonedBySelf = true;
                        }
                    }

                    if (killRecord.killerPlayerInfos.Count >= 7) {
                        textDeadDesc += "一堆人下的混合毒\n";
                        textDeadDesc += "太狠了，快送去大医院！\n";
                    } else {
                        textDeadDesc += "下的毒\n";
                        textDeadDesc += "请个假回家修养吧\n";
                    }
                }
                textDeadDesc += "祝早日康复!";
                m_textDeadDesc.text = textDeadDesc;
                Controller_Base<Controller_Sound>.Instance.PlaySound("Audio/bomb");
            }
        }
        public override void OnButtonClicked(Component comp) {
            base.OnButtonClicked(comp);
            if (Check(comp, "Image_Bg") || Check(comp, "Image_Bg2")) {
                CloseView();
                // The follow-up BGM is chosen after CloseView: the fighting track while the level
                // runs, another track once it has stopped.
                if (!LevelManager.Instance.CurLevelFunc.IsStopped) {
                    Controller_Base<Controller_Sound>.Instance.PlayBgm("Audio/bgm_phase_fighting");
                } else {
                    Controller_Base<Controller_Sound>.Instance.PlayBgm("Audio/bgm_level_win_maou_game_town05");
                }
            }
        }

        public override void OnClosed() {
            base.OnClosed();
            // Base runs first to release registered events, then the character track from
            // RefreshView is stopped by its handle.
            Controller_Base<Controller_Sound>.Instance.StopBgm(bgmHandler);
        }
    }
}
