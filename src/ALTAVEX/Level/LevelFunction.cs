/*
 * Runs one poison-guessing round over a set of character cards. InitLevel deals m_itemCount cards,
 * makes the first player current and sets the phase to POISON_SELECT. SetPlayerPoisionIndex is
 * then called once per player, in seat order, to record the card each player poisons; after the
 * last player the phase becomes OPTION_SELECT. CheckPoison handles each pick by the current alive
 * player. Picking a poisoned card removes the picker from the alive players, adds a KillRecord,
 * and can stop the level. Either way the turn passes to the next alive player. The expected call
 * order is the constructor, InitLevel, StartLevel, then these two methods.
 */
using System.Collections.Generic;
using System;
using ALTAVEX.Config;
using ALTAVEX.RandomTool;
using ALTAVEX.Event;
using ALTAVEX.UI;

namespace ALTAVEX.Level
{
    public class LevelFunction
    {
        /// <summary>
        /// One OptionItem per card. A card's position in this list is the index that players poison
        /// and pick.
        /// </summary>
        private List<OptionItem> m_optionItems;
        /// <summary>
        /// All players in seat order, dead ones included. InitLevel sets each playerID to the
        /// player's position in this list.
        /// </summary>
        private List<PlayerInfo> m_playerInfos;

        /// <summary>
        /// 储存所有存活玩家的列表
        /// </summary>
        private List<PlayerInfo> m_alivePlayerInfos = new List<PlayerInfo>();
        /// <summary>
        /// 储存所有存活玩家的列表
        /// </summary>
        public List<PlayerInfo> AlivePlayerInfos { get { return m_alivePlayerInfos; } }

        /// <summary>
        /// 当前选中的玩家信息
        /// </summary>
        private PlayerInfo m_curSelectPlayerInfo;
        /// <summary>
        /// 当前选中的玩家信息
        /// </summary>
        public PlayerInfo CurSelectPlayerInfo { get { return m_curSelectPlayerInfo; } }

        /// <summary>
        /// 游戏的实例
        /// </summary>
        public Dictionary<Type, BattleStandalone> m_battleStandaloneDic = new Dictionary<Type, BattleStandalone>();

        /// <summary>
        /// Number of cards dealt. LevelManager raises it to at least 9.
        /// </summary>
        private readonly int m_itemCount;

        /// <summary>
        /// InitLevel and SetPlayerPoisionIndex write this directly, bypassing the private CurPhase
        /// setter.
        /// </summary>
        private ELevelPhase m_curPhase;

        /// <summary>
        /// 玩家击杀记录
        /// </summary>
        public List<KillRecord> m_killRecords = new List<KillRecord>();

        /// <summary>
        /// Set once by StopLevel and never cleared.
        /// </summary>
        private bool m_isStopped = false;

        /// <summary>
        /// 突变概率值
        /// </summary>
        private float m_variationPossibility = 0.1f;

        /// <summary>
        /// 所有毒物的index列表，当毒物被拿走了的时候就会将元素去除
        /// </summary>
        private List<int> poisonItemIndexList = new List<int>();

        /// <summary>
        /// The player list is kept as given, not copied, and InitLevel writes playerID into its
        /// elements.
        /// </summary>
        public LevelFunction(int itemCount, List<PlayerInfo> playerInfos)
        {
            this.m_itemCount = itemCount;
            this.m_playerInfos = playerInfos;
            // Sets capacity only; InitLevel adds the cards.
            m_optionItems = new List<OptionItem>(m_itemCount);
            m_curPhase = ELevelPhase.READY;
        }

        /// <summary>
        /// 当前游戏阶段
        /// </summary>
        public ELevelPhase CurPhase
        {
            get
            {
                return m_curPhase;
            }
            private set
            {
                if (m_curPhase != value)
                {
                    m_curPhase = value;
                }
            }
        }

        /// <summary>
        /// 初始化关卡数据
        /// </summary>
        public void InitLevel()
        {
            //找配置表拿随机的指定个数的英雄 注：限定了角色个数的取值范围  记得在生成界面做规则验证
            List<CharacterConfig> characterConfigs = new List<CharacterConfig>(m_itemCount);
            foreach (CharacterConfig item in DataSheetManager.Instance.CharacterConfig)
            {
                characterConfigs.Add(item);
            }

            //如果配置的数量比给定的m_itemCount多就随机挑选出来m_itemCount个元素
            if (characterConfigs.Count > m_itemCount)
            {
                // Example: with 12 configs and 9 cards, the list is shuffled and the last 3 are
                // dropped, leaving 9 distinct characters.
                RandomManager.Instance.Shuffle(characterConfigs);
                characterConfigs.RemoveRange(m_itemCount, (characterConfigs.Count - m_itemCount));
            }
            else//如果不足，则随机补全足，再随机打乱所有元素
            {
                // Example: with 5 configs and 9 cards, 4 more are copied from random positions 0
                // to 4, so duplicates appear, and then all 9 are shuffled. With an empty table,
                // the copy step indexes an empty list and throws.
                int count = characterConfigs.Count;
                for (int i = count; i < m_itemCount; i++)
                {
                    characterConfigs.Add(characterConfigs[RandomManager.Instance.Range(0, count)]);
                }

                RandomManager.Instance.Shuffle(characterConfigs);
            }

            for (int i = 0; i < m_itemCount; i++)
            {
                // A card is a variation only if its config has a non-empty PixelIconSheetPath and
                // a random value between 0 and 1 comes out at or below m_variationPossibility,
                // about one time in ten. The && skips the random draw for configs without that
                // path.
                m_optionItems.Add(new OptionItem(characterConfigs[i], (characterConfigs[i].PixelIconSheetPath != null && characterConfigs[i].PixelIconSheetPath.Length > 0) && RandomManager.Instance.value <= m_variationPossibility));
            }

            // Every player starts alive.
            m_alivePlayerInfos.AddRange(m_playerInfos);

            for (int i = 0; i < m_playerInfos.Count; i++)
            {
                m_playerInfos[i].playerID = i;
            }

            // Needs at least one player; otherwise indexing throws.
            m_curSelectPlayerInfo = m_playerInfos[0];
            m_curPhase = ELevelPhase.POISON_SELECT;
        }



        /// <summary>
        /// 获取选项列表的元素个数
        /// </summary>
        /// <returns></returns>
        public int GetItemCount()
        {
            return m_optionItems.Count;
        }

        /// <summary>
        /// 根据索引获取选项
        /// </summary>
        /// <param name="index">索引</param>
        /// <returns></returns>
        public OptionItem GetOptionItemByIndex(int index)
        {
            // The index is not range-checked here.
            return m_optionItems[index];
        }

        /// <summary>
        /// 启动关卡
        /// </summary>
        public void StartLevel()
        {
            UIManager.Instance.OpenView(ViewID.UIOptions, null, null, EViewLayers.UIDefault);
        }

        /// <summary>
        /// 为当前的玩家指定他的毒物
        /// </summary>
        /// <param name="poisonItemIndex">毒物的索引</param>
        public void SetPlayerPoisionIndex(int poisonItemIndex)
        {
            // Calling again for the same player overwrites that player's earlier choice.
            m_curSelectPlayerInfo.poisonItemIndex = poisonItemIndex;

            // Each card appears once in this list even when several players poison it, so a single
            // pick of that card clears it.
            if (poisonItemIndexList.IndexOf(poisonItemIndex) < 0)
            {
                poisonItemIndexList.Add(poisonItemIndex);
            }

            // Relies on playerID matching the player's list position. Example: with IDs 0, 1 and
            // 2, the call for ID 2 returns to player 0 and moves the phase to OPTION_SELECT.
            if (m_curSelectPlayerInfo.playerID == m_playerInfos.Count - 1)
            {
                m_curSelectPlayerInfo = m_playerInfos[0];
                m_curPhase = ELevelPhase.OPTION_SELECT;
            }
            else
            {
                m_curSelectPlayerInfo = m_playerInfos[m_curSelectPlayerInfo.playerID + 1];
            }
        }

        /// <summary>
        /// 检测是否拿到毒物
        /// </summary>
        /// <param name="optionItemIndex">要选项的索引</param>
        /// <returns>true为是 否则否</returns>
        public bool CheckPoison(int optionItemIndex)
        {
            // Stays null when no player has poisoned this card.
            List<PlayerInfo> killerPlayerInfos = null;

            // Dead players are searched too, so their poison still counts.
            foreach (PlayerInfo item in m_playerInfos)
            {

                if (item.poisonItemIndex == optionItemIndex)
                {
                    if (killerPlayerInfos == null)
                    {
                        killerPlayerInfos = new List<PlayerInfo>();
                    }
                    killerPlayerInfos.Add(item);
                }
            }

            if (killerPlayerInfos != null)
            {
                PlayerInfo preSelectPlayerInfo = m_curSelectPlayerInfo;

                // The position is taken before the removal below, so the next turn is counted from
                // the old list.
                int curSelectPlayerInfoIndex = m_alivePlayerInfos.IndexOf(preSelectPlayerInfo);
                KillRecord killRecord = new KillRecord(killerPlayerInfos, preSelectPlayerInfo);
                // Every player in the killer list shares this index, so removing the first one's
                // index clears that card from the poison list.
                poisonItemIndexList.Remove(killerPlayerInfos[0].poisonItemIndex);

                m_killRecords.Add(killRecord);

                // The result view receives the KillRecord here, and only the bare card index in
                // the no-poison branch.
                UIManager.Instance.OpenView(ViewID.UISelectResult, killRecord, null, EViewLayers.UIPopup);

                //当前玩家切换，如果在最后一个则切换到第一个
                if ((curSelectPlayerInfoIndex + 1) >= m_alivePlayerInfos.Count)
                {
                    m_curSelectPlayerInfo = m_alivePlayerInfos[0];
                }
                else
                {
                    m_curSelectPlayerInfo = m_alivePlayerInfos[curSelectPlayerInfoIndex + 1];
                }

                m_alivePlayerInfos.Remove(preSelectPlayerInfo);

                // The level ends when one alive player remains or when every poisoned card has
                // been picked.
                if (m_alivePlayerInfos.Count == 1 || poisonItemIndexList.Count == 0)
                {
                    string resultString = "";

                    for (int i = 0; i < m_alivePlayerInfos.Count; i++)
                    {
                        resultString += m_alivePlayerInfos[i].name;

                        if (i != (m_alivePlayerInfos.Count - 1))
                        {
                            resultString += ",";
                        }
                    }

                    // Only sets IsStopped; CurPhase is left unchanged.
                    StopLevel();
                }

                // Returns true even when this pick also stopped the level.
                return true;
            }
            else
            {
                UIManager.Instance.OpenView(ViewID.UISelectResult, optionItemIndex, null, EViewLayers.UIPopup);

                // Same wrap-around turn order as the kill branch, but nobody is removed.
                int curSelectPlayerInfoIndex = m_alivePlayerInfos.IndexOf(m_curSelectPlayerInfo);

                if ((curSelectPlayerInfoIndex + 1) >= m_alivePlayerInfos.Count)
                {
                    m_curSelectPlayerInfo = m_alivePlayerInfos[0];
                }
                else
                {
                    m_curSelectPlayerInfo = m_alivePlayerInfos[curSelectPlayerInfoIndex + 1];
                }
            }

            return false;
        }

        /// <summary>
        /// 终止关卡
        /// </summary>
        public bool IsStopped
        {
            get
            {
                return m_isStopped;
            }
        }

        /// <summary>
        /// 终止关卡
        /// </summary>
        public void StopLevel()
        {
            // Repeated calls change nothing.
            if (!m_isStopped)
            {
                m_isStopped = true;
            }
        }
    }

    /// <summary>
    /// 选项目类
    /// </summary>
    public class OptionItem
    {
        public CharacterConfig characterConfig;

        /// <summary>
        /// InitLevel sets this for about one card in ten, and only for cards whose config has a
        /// pixel icon sheet path.
        /// </summary>
        public bool isVariation;

        public OptionItem(CharacterConfig characterConfig, bool isVariation)
        {
            this.characterConfig = characterConfig;
            this.isVariation = isVariation;
        }

    }

    /// <summary>
    /// 死亡记录
    /// </summary>
    public class KillRecord
    {
        /// <summary>
        /// Every player who poisoned the picked card. This can include the dead player, if they
        /// picked their own card.
        /// </summary>
        public List<PlayerInfo> killerPlayerInfos;

        /// <summary>
        /// The player who picked the card and was removed from the alive list.
        /// </summary>
        public PlayerInfo deadPlayerInfo;

        public KillRecord(List<PlayerInfo> killerPlayerInfos, PlayerInfo deadPlayerInfo)
        {
            this.killerPlayerInfos = killerPlayerInfos;
            this.deadPlayerInfo = deadPlayerInfo;
        }
    }
}
