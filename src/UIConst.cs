/*
 * Maps quality indices 0 to 5 to colours, gray through orange; other indices throw
 * IndexOutOfRangeException.
 */
using UnityEngine;


    public static class UIConst
    {
        public static Color[] QualityColors = { Color.gray, Color.white, Color.green, Color.blue, new Color(0.5f, 0, 0.5f), new Color(1f, 0.5f, 0f) };

        public static Color GetQualityColor(int quality)
        {
            return QualityColors[quality];
        }
    }
