/*
 * Scene entry point, kept as a static singleton. Awake loads the data sheets and prepares a
 * shuffled list of default player names, and Start opens the home menu. StartLevel builds
 * PlayerInfo objects from the given names, creates a LevelFunction, initialises it and opens the
 * options view. The other methods save and load the card count, the player count and up to nine
 * player names in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using ALTAVEX.Event;
using ALTAVEX.RandomTool;
using ALTAVEX.UI;

namespace ALTAVEX.Level
{
    public class LevelManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so Instance is null before then. A second LevelManager's Awake replaces
        /// it.
        /// </summary>
        static LevelManager instance;

        public static LevelManager Instance
        {
            get
            {
                return instance;
            }
        }

        private LevelFunction m_curLevelFunc;

        public LevelFunction CurLevelFunc
        {
            get
            {
                return m_curLevelFunc;
            }
        }

        /// <summary>
        /// 记录默认名字
        /// </summary>
        private List<string> m_defaultNames = new List<string>();
        public List<string> DefaultNames { get { return m_defaultNames; } }


        private void Awake()
        {
            instance = this;
            // Must run before any level starts, because InitLevel reads the character table.
            DataSheetManager.OnStartup();

            m_defaultNames.Add("曼波");
            m_defaultNames.Add("井盖");
            m_defaultNames.Add("go学长");
            m_defaultNames.Add("瓦学弟");
            m_defaultNames.Add("芙芙");
            m_defaultNames.Add("sakura");
            m_defaultNames.Add("皮克啾");
            m_defaultNames.Add("渣克斯");
            m_defaultNames.Add("天命人");
            m_defaultNames.Add("蛋炒饭");
            m_defaultNames.Add("胡萝卜");
            m_defaultNames.Add("doro");
            m_defaultNames.Add("欧润几");


            // Shuffled once per run, so the default names come in a different order each time.
            RandomManager.StaticShuffle(m_defaultNames);
        }

        /// <summary>
        /// 创建玩家信息
        /// </summary>
        /// <param name="playerNames"></param>
        /// <returns></returns>
        private List<PlayerInfo> CreatePlayerInfos(List<string> playerNames)
        {
            List<PlayerInfo> list = new List<PlayerInfo>();

            foreach (string itemName in playerNames)
            {
                list.Add(new PlayerInfo(itemName));
            }

            return list;
        }

        /// <summary>
        /// 保存玩家选项个数
        /// </summary>
        public void SaveUserOptionCount(int value)
        {
            // GetUserOptionCount reads this back under the same key.
            PlayerPrefs.SetInt("USER_OPTION_COUNT", value);
        }


        /// <summary>
        /// 获取玩家选项个数
        /// </summary>
        public int GetUserOptionCount()
        {
            // Returns 9 when nothing has been saved, which matches the minimum StartLevel
            // enforces.
            return PlayerPrefs.GetInt("USER_OPTION_COUNT", 9);
        }

        /// <summary>
        /// 保存玩家数量
        /// </summary>
        public void SaveUserPlayerCount(int value)
        {
            // The key is spelled exactly as in GetUserPlayerCount. Both must match, or the saved
            // count is never read.
            PlayerPrefs.SetInt("USER_PLYAER_COUNT", value);
        }


        /// <summary>
        /// 获取玩家数量
        /// </summary>
        public int GetUserPlayerCount()
        {
            // Returns 2 when nothing has been saved.
            return PlayerPrefs.GetInt("USER_PLYAER_COUNT", 2);
        }

        /// <summary>
        /// 从p玩家偏好设置中获取玩家名字
        /// </summary>
        /// <returns></returns>
        public List<string> GetUserNames()
        {
            List<string> list = new List<string>();

            //玩家名字的前缀
            string prefix = "USER_NAME_";

            //从偏好设置读取玩家名字，并添加玩家容器中
            for (int i = 0; i < 9; i++)
            {
                // Always returns nine entries. Slots that were never saved come back as
                // PlayerPrefs' default string.
                list.Add(PlayerPrefs.GetString(prefix + i));
            }

            return list;
        }

        /// <summary>
        /// 把玩家的名字保存到偏好设置
        /// </summary>
        /// <param name="useNames"></param>
        public void SaveUserNames(List<string> useNames)
        {
            //玩家名字的前缀
            string prefix = "USER_NAME_";

            // Only indexes below useNames.Count are written. Example: saving 3 names overwrites
            // slots 0 to 2 and leaves slots 3 to 8 as they were. Names past index 8 are written
            // but never read by GetUserNames.
            for (int i = 0; i < useNames.Count; i++)
            {
                PlayerPrefs.SetString(prefix + i, useNames[i]);
            }
        }

        void Start()
        {
            UIManager.Instance.OpenView(ViewID.UIHomeMenu);
        }

        /// <summary>
        /// 启动关卡
        /// </summary>
        public void StartLevel(List<string> playerNames, int optionCount)
        {

            // Example: 6 becomes 9, and 12 stays 12.
            if (optionCount < 9)
                optionCount = 9;

            List<PlayerInfo> playerInfos = CreatePlayerInfos(playerNames);

            m_curLevelFunc = new LevelFunction(optionCount, playerInfos);

            // InitLevel must run first, so the options view opens with the cards dealt and a
            // current player set.
            m_curLevelFunc.InitLevel();

            CurLevelFunc.StartLevel();

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
