/*
 * Random helpers built on UnityEngine.Random and reached through an instance from GetInstance.
 * Every draw, including those made by the static StaticShuffle, uses Unity's shared random state.
 * The helpers cover plain values and ranges, a random list element, points in a circle or
 * rectangle, weighted index picks and in-place shuffling.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ALTAVEX.RandomTool
{
    public class RandomManager : BattleStandalone
    {
        static public RandomManager Instance
        {
            get
            {
                return GetInstance<RandomManager>();
            }
        }

        static public void Dispose()
        {

        }

        public float value
        {
            get
            {
                return Random.value;
            }
        }

        /// <summary>
        /// In this integer form the maximum is exclusive, so Range(0, 3) yields 0, 1 or 2.
        /// </summary>
        public int Range(int minInclusive, int maxExclusive)
        {
            return Random.Range(minInclusive, maxExclusive);
        }

        public float Range(float minInclusive, float maxInclusive)
        {
            return Random.Range(minInclusive, maxInclusive);
        }

        public T GetRandomElementInList<T>(List<T> list)
        {
            // An empty list throws when indexed.
            return list[Range(0, list.Count)];
        }

        public Vector2 GetRandomPosWithinCircle(float radius)
        {
            float angle = Random.Range(0.0f, Mathf.PI * 2);
            // Taking the square root spreads points evenly over the disc's area; a length
            // proportional to the raw value would crowd them toward the centre.
            float length = Mathf.Sqrt(value) * radius;
            return new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * length;
        }

        public Vector2 GetRandomPosInRect(float minX, float maxX, float minY, float maxY)
        {
            return new Vector2(Range(minX, maxX), Range(minY, maxY));
        }

        /// <summary>
        /// The input alternates value and weight, so every second element is taken as a weight. The
        /// chosen weight's index is doubled to give the position of its value. Example: [10, 1, 20,
        /// 3] gives weights [1, 3]; picking index 1 returns 2, the position of 20.
        /// </summary>
        public int GetRandomIndexByValueWeightArray(IEnumerable<float> valueWeightArray)
        {
            List<float> weights = new List<float>();
            int count = 0;
            foreach (var value in valueWeightArray)
            {
                if (count == 1)
                {
                    weights.Add(value);
                    count = 0;
                }
                else
                {
                    count++;
                }
            }
            return GetRandomIndexByWeightArray(weights) * 2;
        }

        public int GetRandomIndexByValueWeightArray(IEnumerable<int> valueWeightArray)
        {
            List<float> weights = new List<float>();
            int count = 0;
            foreach (var value in valueWeightArray)
            {
                if (count == 1)
                {
                    weights.Add(value);
                    count = 0;
                }
                else
                {
                    count++;
                }
            }
            return GetRandomIndexByWeightArray(weights) * 2;
        }

        /// <summary>
        /// Draws a number between 0 and the sum of the weights, then returns the first index whose
        /// running total reaches it. Example: weights [1, 3] and a draw of 2.5 give running totals
        /// 1 then 4, so the result is index 1. The sequence is enumerated twice and must yield the
        /// same values both times. An empty or all-zero input returns 0.
        /// </summary>
        public int GetRandomIndexByWeightArray(IEnumerable<float> weightArray)
        {
            float maxValue = 0;
            foreach (float value in weightArray)
            {
                maxValue += value;
            }

            float random = Range(0, maxValue);
            float randomWeight = 0;
            int index = 0;
            foreach (float value in weightArray)
            {
                randomWeight += value;
                if (random <= randomWeight)
                {
                    break;
                }
                index++;
            }
            return index;
        }

        /// <summary>
        /// Fisher–Yates shuffle from the end: each position n swaps with a random k from 0 to n
        /// inclusive. A list with zero or one element is left unchanged.
        /// </summary>
        public void Shuffle<T>(List<T> list)
        {
            int n = list.Count;
            while (n > 1)
            {
                n--;
                int k = Range(0, n + 1);
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }

        /// <summary>
        /// The same shuffle, callable without an instance.
        /// </summary>
        static public void StaticShuffle<T>(List<T> list)
        {
            int n = list.Count;
            while (n > 1)
            {
                n--;
                int k = Random.Range(0, n + 1);
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }
    }
}
