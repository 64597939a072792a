using System.Collections;
using System.Collections.Generic;
using ALTAVEX.Config;
using LitJson;
using UnityEngine;

namespace ALTAVEX
{
    /// <summary>
    /// One config table: the configs of a JSON array, keyed by their ID. Enumerating it gives the
    /// configs in the order of the file.
    /// </summary>
    public class DataEntry<TKey, TValue> : IEnumerable<TValue> where TValue : ConfigBase<TKey>
    {
        private Dictionary<TKey, TValue> m_configs = new Dictionary<TKey, TValue>();

        /// <summary>
        /// 从 Resources 读取配置表
        /// </summary>
        /// <param name="path">TextAsset 的路径</param>
        public static DataEntry<TKey, TValue> LoadData(string path)
        {
            DataEntry<TKey, TValue> dataEntry = new DataEntry<TKey, TValue>();
            TextAsset textAsset = Resources.Load<TextAsset>(path);
            foreach (TValue config in JsonMapper.ToObject<TValue[]>(textAsset.text))
            {
                dataEntry.m_configs.Add(config.ID, config);
            }
            return dataEntry;
        }

        public IEnumerator<TValue> GetEnumerator()
        {
            return m_configs.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
