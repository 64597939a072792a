/*
 * Checks the helpers a round depends on: RandomManager, AssetManager, the UI utilities,
 * AutoDestroy, BattleStandalone lifetimes and the CharacterConfig rows. RandomManager belongs to
 * the running level and is replaced when a new round starts, so its tests start a round first.
 * Failed asset lookups write lines beginning with "ALTAVEX : " to standard error, which one test
 * captures and counts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ALTAVEX;
using ALTAVEX.Config;
using ALTAVEX.RandomTool;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The random tools, the assets, the UI helpers and the small parts that the round rests on.
    /// </summary>
    public class ToolTests
    {
        [Fact]
        public void WeightedPicksSkipZeroWeightsAndGiveTheIndexOfTheValue()
        {
            Game.StartRound(9, "A", "B");
            RandomManager random = RandomManager.Instance;

            // Weights that are all zero give index 0, and a single non-zero weight is always the
            // one picked.
            Assert.Equal(0, random.GetRandomIndexByWeightArray(new float[] { 0, 0 }));
            Assert.Equal(2, random.GetRandomIndexByWeightArray(new float[] { 0, 0, 5 }));
            // The int and float overloads must agree: for 7, 0, 8 and 1 both return index 2.
            Assert.Equal(2, random.GetRandomIndexByValueWeightArray(new[] { 7, 0, 8, 1 }));
            Assert.Equal(2, random.GetRandomIndexByValueWeightArray(new[] { 7f, 0f, 8f, 1f }));
        }

        [Fact]
        public void ShufflesKeepEveryElementAndPositionsStayInTheirShapes()
        {
            Game.StartRound(9, "A", "B");
            RandomManager random = RandomManager.Instance;
            List<int> shuffled = Enumerable.Range(0, 20).ToList();
            List<int> staticShuffled = Enumerable.Range(0, 20).ToList();
            random.Shuffle(shuffled);
            RandomManager.StaticShuffle(staticShuffled);

            Assert.Equal(Enumerable.Range(0, 20), shuffled.OrderBy(i => i));
            Assert.Equal(Enumerable.Range(0, 20), staticShuffled.OrderBy(i => i));
            // Only the instance shuffle is checked for a changed order; the static one is checked
            // only for keeping every element.
            Assert.NotEqual(Enumerable.Range(0, 20), shuffled);
            for (int i = 0; i < 50; i++)
            {
                Vector2 inCircle = random.GetRandomPosWithinCircle(2);
                // The arguments are the x range and then the y range, as the asserts below check.
                Vector2 inRect = random.GetRandomPosInRect(-1, 1, 3, 4);
                // A point within radius 2 has a squared length of at most 4, with a little extra
                // allowed for float rounding.
                Assert.True(inCircle.x * inCircle.x + inCircle.y * inCircle.y <= 4.0001f);
                Assert.InRange(inRect.x, -1, 1);
                Assert.InRange(inRect.y, 3, 4);
                Assert.Contains(random.GetRandomElementInList(shuffled), shuffled);
            }
        }

        [Fact]
        public void SpriteSheetsGiveCopiesOfTheirFramesAndLogWhatIsMissing()
        {
            Game.Launch();
            TextWriter console = Console.Error;
            StringWriter log = new StringWriter();
            // Standard error is redirected so the log lines can be counted, and the finally block
            // restores it even when an assert throws.
            Console.SetError(log);
            try
            {
                Sprite frame = AssetManager.Instance.GetSpriteFromSheet("Texture/Character/Bat/Bat2");
                Assert.Equal("Bat2(Clone)", frame.name);
                // Each call returns a new copy of the frame, not a shared sprite.
                Assert.NotSame(frame, AssetManager.Instance.GetSpriteFromSheet("Texture/Character/Bat/Bat2"));
                Assert.Null(AssetManager.Instance.GetSpriteFromSheet("Texture/Character/Bat/Bat2", 1));
                Assert.Null(AssetManager.Instance.GetSpriteFromSheet("Texture/Character/Bat/Bat9"));
                Assert.Null(AssetManager.Instance.GetInstance<AudioClip>("Audio/nothing"));
            }
            finally
            {
                Console.SetError(console);
            }
            // Each of the three lookups above that return null writes one line with the prefix.
            Assert.Equal(3, log.ToString().Split('\n').Count(line => line.StartsWith("ALTAVEX : ")));
            Assert.Contains("Audio/nothing", log.ToString());

            // The instance is placed at the position that is passed in.
            GameObject placed = AssetManager.Instance.GetInstance<RectTransform>("Panel/UIOptions", new Vector3(3, 4, 0), new Quaternion()).gameObject;
            Assert.Equal((3f, 4f), (placed.transform.position.x, placed.transform.position.y));
            Assert.Equal("UIOptions(Clone)", placed.name);
        }

        [Fact]
        public void UiHelpersConvertPointsPercentagesAndQualities()
        {
            Game.Launch();
            RectTransform parent = GameObject.Find("RootCanvas").GetComponent<RectTransform>();
            parent.position = new Vector3(100, 50, 0);

            // A world point at (300, 200) under a parent at (100, 50) gives (200, 150), the offset
            // from the parent.
            Assert.Equal(new Vector2(200, 150), UIUtils.WorldPositionToUIPosition(parent, new Vector3(300, 200, 0), UIManager.Instance.Camera));
            // The percentage is rounded down to two decimals: 0.12345 gives 12.34, and -0.12345
            // gives -12.35.
            Assert.Equal(12.34f, UIUtils.NumberToPercent(0.12345f));
            Assert.Equal(-12.35f, UIUtils.NumberToPercent(-0.12345f));
            Assert.Equal(new Color(1f, 0.5f, 0f), UIConst.GetQualityColor(5));
            // Qualities go up to 5, and 6 falls outside the color table.
            Assert.Throws<IndexOutOfRangeException>(() => UIConst.GetQualityColor(6));
        }

        [Fact]
        public void AutoDestroyRemovesItsObjectOnceItsLifeTimeIsOver()
        {
            Game.Launch();
            GameObject shortLived = new GameObject("Effect");
            shortLived.AddComponent<AutoDestroy>().lifeTime = 1;

            // With a life time of 1 second the object is still there after 0.6 seconds and is gone
            // after 1.2.
            ScenePlayer.Step(0.6f);
            Assert.True(shortLived);
            ScenePlayer.Step(0.6f);
            Assert.False(shortLived);
        }

        [Fact]
        public void BattleStandalonesLiveAsLongAsTheirLevel()
        {
            Game.StartRound(9, "A", "B");
            RandomManager random = RandomManager.Instance;
            // Within one round every read of Instance returns the same object.
            Assert.Same(random, RandomManager.Instance);

            Game.StartRound(9, "A", "B");
            Assert.NotSame(random, RandomManager.Instance);
            // Converting a null BattleStandalone to bool gives false.
            Assert.False((BattleStandalone)null);
        }

        [Fact]
        public void ConfigsReadEveryFieldOfTheTable()
        {
            Game.Launch();
            // Last() depends on the table's row order.
            CharacterConfig bat = DataSheetManager.Instance.CharacterConfig.Last();

            Assert.True(bat);
            Assert.False((CharacterConfig)null);
            Assert.Equal((5, 3, "蝙蝠", "倒挂着睡觉", 5), (bat.ID, bat.type, bat.name, bat.desc, bat.quality));
            Assert.Equal(("Bat", 3, 3, "bgm_bat"), (bat.IconSheetPath, bat.IconIndex, bat.TotalFrameCount, bat.audioPath));
            // A card with no pixel sheet reads an empty path and zero for both pixel numbers.
            Assert.Equal(("", 0, 0), (bat.PixelIconSheetPath, bat.PixelIconIndex, bat.PixelTotalFrameCount));
        }
    }
}
