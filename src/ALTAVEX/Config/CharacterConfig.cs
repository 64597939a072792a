/*
 * Read-only character card data keyed by an int ID. LevelFunction builds its cards from these, and
 * it can flag a card as a variation only when PixelIconSheetPath is non-empty.
 */
using System;

namespace ALTAVEX.Config
{
    [Serializable]
    public class CharacterConfig : ConfigBase<int>
    {
        public readonly int type;
        public readonly string name;
        public readonly string desc;
        public readonly int quality;
        public readonly string IconSheetPath;
        public readonly int IconIndex;
        public readonly int TotalFrameCount;
        public readonly string audioPath;
        public readonly string PixelIconSheetPath;
        public readonly int PixelIconIndex;
        public readonly int PixelTotalFrameCount;
    }
}
