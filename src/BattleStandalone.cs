/*
 * Caches one instance per subclass type in LevelManager.Instance.CurLevelFunc's
 * m_battleStandaloneDic, creating it with new() on first request, and lets any instance convert to
 * bool as a non-null test.
 */
using System;
using ALTAVEX.Level;
using UnityEngine;

public class BattleStandalone
{

    public static T GetInstance<T>() where T : BattleStandalone, new()
    {
        var dic = LevelManager.Instance.CurLevelFunc.m_battleStandaloneDic;
        Type type = typeof(T);
        if (dic.ContainsKey(type))
        {
            return dic[typeof(T)] as T;
        }

        // On a miss the new instance is stored under its type, so later calls return this same
        // object.
        T instance = new T();
        dic[type] = instance;
        return instance;
    }


    public static implicit operator bool(BattleStandalone obj)  // explicit 显式　implicit 隐式
    {
        if (obj == null)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
}
