using ALTAVEX.Level;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ALTAVEX.UI {
    /// <summary>
    /// The start screen. It shows the saved player count, card count and nine names, and starts a
    /// round with them once they pass the rules: 2 to 9 players, as there are nine saved name
    /// slots, and at least 9 cards, as LevelManager.StartLevel enforces. An empty name takes one of
    /// the default names.
    /// </summary>
    public class UIHomeMenu : UIBasePanel {
        private const int MaxPlayerCount = 9;

        private InputField m_inputPlayerCount;
        private InputField m_inputOptionCount;
        private List<InputField> m_inputNames = new();
        private Text m_textError;
        private Button m_buttonStart;

        public override void OnCreated() {
            base.OnCreated();
            m_inputPlayerCount = Get<InputField>("InputField_PlayerCount");
            m_inputOptionCount = Get<InputField>("InputField_OptionCount");
            for (int i = 0; i < MaxPlayerCount; i++) {
                m_inputNames.Add(Get<InputField>("InputField_Name" + (i + 1)));
            }
            m_textError = Get<Text>("Text_Error");
            m_buttonStart = Get<Button>("Button_Start");
        }

        public override void OnOpened(object context) {
            base.OnOpened(context);
            m_inputPlayerCount.text = LevelManager.Instance.GetUserPlayerCount().ToString();
            m_inputOptionCount.text = LevelManager.Instance.GetUserOptionCount().ToString();
            List<string> userNames = LevelManager.Instance.GetUserNames();
            for (int i = 0; i < m_inputNames.Count; i++) {
                m_inputNames[i].text = userNames[i];
            }
        }

        public override void OnButtonClicked(Component comp) {
            base.OnButtonClicked(comp);
            if (m_buttonStart == comp) {
                StartLevel();
            }
        }

        /// <summary>
        /// Refuses counts out of range and says why; else saves the settings as typed and starts
        /// the round.
        /// </summary>
        private void StartLevel() {
            int playerCount;
            int optionCount;
            if (!int.TryParse(m_inputPlayerCount.text, out playerCount) || playerCount < 2 || playerCount > MaxPlayerCount) {
                m_textError.text = "玩家人数必须是2到" + MaxPlayerCount + "之间的整数";
                return;
            }
            if (!int.TryParse(m_inputOptionCount.text, out optionCount) || optionCount < 9) {
                m_textError.text = "卡牌数量必须是不小于9的整数";
                return;
            }

            List<string> userNames = new();
            List<string> playerNames = new();
            for (int i = 0; i < m_inputNames.Count; i++) {
                userNames.Add(m_inputNames[i].text.Trim());
                if (i < playerCount) {
                    playerNames.Add(userNames[i].Length > 0 ? userNames[i] : LevelManager.Instance.DefaultNames[i]);
                }
            }
            LevelManager.Instance.SaveUserPlayerCount(playerCount);
            LevelManager.Instance.SaveUserOptionCount(optionCount);
            LevelManager.Instance.SaveUserNames(userNames);

            CloseView();
            LevelManager.Instance.StartLevel(playerNames, optionCount);
        }
    }
}
