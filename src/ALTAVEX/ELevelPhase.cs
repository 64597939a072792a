/*
 * Level phases. LevelFunction sets READY, POISON_SELECT and OPTION_SELECT.
 */
namespace ALTAVEX
{
    /// <summary>
    /// 关卡阶段
    /// </summary>
    public enum ELevelPhase
    {
        NONE = 0,
        READY = 1,
        POISON_SELECT = 3,
        OPTION_SELECT = 5,
        STOPPED = 99,
    }
}
