/*
 * Player data holder; the constructor sets only name, so playerID and poisonItemIndex start at 0.
 */
namespace ALTAVEX.Level
{
    public class PlayerInfo
    {
        public int playerID;
        public string name;
        public int poisonItemIndex;

        public PlayerInfo(string name)
        {
            this.name = name;
        }
    }
}
