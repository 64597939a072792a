/*
 * Plays whole rounds through the Game helpers, which dispose the singletons left by the previous
 * test and rebuild the scene before each round, then checks the open views, the texts, the grid
 * and the level's state. Launch deletes PlayerPrefs unless told to keep them, so the home menu
 * shows its defaults unless a test relaunches on purpose. Poison takes one tile index per player
 * in turn order, and ClickTile steps the scene once so each click's results are in place for the
 * asserts that follow it.
 */
using System.Linq;
using ALTAVEX;
using ALTAVEX.Config;
using ALTAVEX.Level;
using ALTAVEX.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A round as players play it: the home menu, the poison phase, the picks, the popups and the end.
    /// </summary>
    public class RoundTests
    {
        [Fact]
        public void LaunchLoadsTheConfigTableAndShowsTheHomeMenuWithDefaultSettings()
        {
            Game.Launch();

            // First() and the expected tuple depend on the table's row order; comparing five
            // fields as one tuple reports them all in a single failure.
            CharacterConfig slime = DataSheetManager.Instance.CharacterConfig.First();
            Assert.Equal(5, DataSheetManager.Instance.CharacterConfig.Count());
            Assert.Equal((1, "史莱姆", "SlimePixel", 2, 3), (slime.ID, slime.name, slime.PixelIconSheetPath, slime.PixelIconIndex, slime.PixelTotalFrameCount));
            Assert.True(UIManager.Instance.IsViewOpened(ViewID.UIHomeMenu));
            // These inputs hold their defaults only because Launch cleared the saved settings
            // first.
            Assert.Equal("2", Game.Input("InputField_PlayerCount"));
            Assert.Equal("9", Game.Input("InputField_OptionCount"));
            Assert.Equal("", Game.Input("InputField_Name1"));
        }

        [Fact]
        public void HomeMenuSavesTheSettingsForTheNextLaunchAndStartsARoundWithThatManyCards()
        {
            // The second name is a single space; the assert below expects the level to give that
            // player its default name at index 1.
            Game.StartRound(12, "A", " ", "C");

            Assert.False(UIManager.Instance.IsViewOpened(ViewID.UIHomeMenu));
            Assert.True(UIManager.Instance.IsViewOpened(ViewID.UIOptions));
            Assert.Equal(12, GameObject.Find("Grid").transform.childCount);
            Assert.Equal(360, GameObject.Find("Grid").GetComponent<GridLayoutGroup>().cellSize.x);
            // Blank names are replaced in the level, while the other players keep the names typed
            // for them.
            Assert.Equal(new[] { "A", LevelManager.Instance.DefaultNames[1], "C" }, Game.Level.AlivePlayerInfos.Select(player => player.name));
            Assert.Equal("轮到A下毒", Game.Text("Text_PhaseInfo"));

            // Relaunching with the settings kept makes the home menu reload what Button_Start
            // saved: three players, twelve cards, the blank name saved as empty, and the unused
            // fourth slot empty.
            Game.Launch(true);
            Assert.Equal("3", Game.Input("InputField_PlayerCount"));
            Assert.Equal("12", Game.Input("InputField_OptionCount"));
            Assert.Equal(new[] { "A", "", "C", "" }, Enumerable.Range(1, 4).Select(i => Game.Input("InputField_Name" + i)));
        }

        /// <summary>
        /// Each row gives the menu a start it must refuse: one player, ten players, a player count
        /// that is not a number, or eight cards with three players.
        /// </summary>
        [Theory]
        [InlineData("1", "9")]
        [InlineData("10", "9")]
        [InlineData("two", "9")]
        [InlineData("3", "8")]
        public void HomeMenuRefusesCountsOutOfRangeAndSaysSo(string playerCount, string cardCount)
        {
            Game.Launch();
            Game.Type("InputField_PlayerCount", playerCount);
            Game.Type("InputField_OptionCount", cardCount);
            Game.Click("Button_Start");

            Assert.NotEqual("", Game.Text("Text_Error"));
            Assert.False(UIManager.Instance.IsViewOpened(ViewID.UIOptions));
            // The level still reports its default of two players, so a refused start stores none
            // of the typed counts.
            Assert.Equal(2, LevelManager.Instance.GetUserPlayerCount());
        }

        [Fact]
        public void EachTileShowsTheIconOfItsSheetAndAVariationThePixelIcon()
        {
            // Variations are drawn at random, so rounds are dealt until one shows a pixel icon
            // whose index differs from the normal icon's.
            for (int seed = 0; seed < 200; seed++)
            {
                // Seeding Unity's random state makes each attempt repeatable when the test is run
                // again.
                Random.InitState(seed);
                Game.StartRound(9, "A", "B");
                int[] tiles = Enumerable.Range(0, 9).ToArray();
                foreach (int tile in tiles)
                {
                    CharacterConfig config = Game.Level.GetOptionItemByIndex(tile).characterConfig;
                    int iconIndex = Game.Level.GetOptionItemByIndex(tile).isVariation ? config.PixelIconIndex : config.IconIndex;
                    // A tile's sprite is named after its sheet plus the frame index, with the
                    // suffix of a copy; for example a normal bat card, on sheet Bat with icon
                    // index 3, must show Bat3(Clone).
                    Assert.Equal(Game.Sheet(tile) + iconIndex + "(Clone)", Game.Tile(tile).GetComponentInChildren<Image>().sprite.name);
                }
                // A variation whose pixel index equals its normal index would pass the check above
                // even with the wrong index, so only a differing one proves the pixel index is
                // used.
                if (tiles.Any(tile => Game.Level.GetOptionItemByIndex(tile).isVariation && Game.Level.GetOptionItemByIndex(tile).characterConfig.PixelIconIndex != Game.Level.GetOptionItemByIndex(tile).characterConfig.IconIndex))
                {
                    return;
                }
            }
            Assert.Fail("No round dealt such a variation.");
        }

        [Fact]
        public void PoisonPhaseTakesEachPlayerInTurnThenStartsThePicks()
        {
            Game.StartRound(9, "A", "B");

            // A's poison is stored on A's player info, and a laugh effect whose number varies is
            // the latest effect played.
            Game.ClickTile(4);
            Assert.Equal(4, Game.Level.AlivePlayerInfos[0].poisonItemIndex);
            Assert.Matches("^laugh[123]\\(Clone\\)$", Game.Effects().Last());
            Assert.Equal("轮到B下毒", Game.Text("Text_PhaseInfo"));
            Assert.Equal(ELevelPhase.POISON_SELECT, Game.Level.CurPhase);

            // B may poison the same tile as A; after the last poisoner the phase changes to picks,
            // and they begin again with A.
            Game.ClickTile(4);
            Assert.Equal(ELevelPhase.OPTION_SELECT, Game.Level.CurPhase);
            Assert.Equal("轮到A选择", Game.Text("Text_PhaseInfo"));
            // The tile's root is still active because poisoning does not hide a tile.
            Assert.True(Game.Tile(4).GetChild(0).gameObject.activeSelf);
        }

        [Fact]
        public void SafePickHidesTheTileAndShowsTheCharacterWithItsMusic()
        {
            Game.StartRound(9, "A", "B");
            // A poisons tile 0 and B tile 1, so tile 2 is safe for A's pick.
            Game.Poison(0, 1);
            Game.ClickTile(2);

            CharacterConfig config = Game.Level.GetOptionItemByIndex(2).characterConfig;
            Assert.False(Game.Tile(2).GetChild(0).gameObject.activeSelf);
            Assert.True(UIManager.Instance.IsViewOpened(ViewID.UISelectResult));
            Assert.NotNull(GameObject.Find("Root_Succeed"));
            Assert.Null(GameObject.Find("Root_Failed"));
            // The music is the picked character's own track, set to loop.
            Assert.Equal(config.audioPath + "(Clone)", Game.Music);
            Assert.True(Camera.main.GetComponent<AudioSource>().loop);
            Assert.Equal("轮到B选择", Game.Text("Text_PhaseInfo"));

            Image image = GameObject.Find("Image_Main").GetComponent<Image>();
            Assert.Equal(Game.Sheet(2) + "1(Clone)", image.sprite.name);
            // Stepping 0.15 seconds moves the result image from frame 1 to frame 2 of the card's
            // sheet.
            ScenePlayer.Step(0.15f);
            Assert.Equal(Game.Sheet(2) + "2(Clone)", image.sprite.name);
        }

        [Fact]
        public void PoisonedPickNamesTheVictimAndThePoisonersAndPutsTheVictimOut()
        {
            Game.StartRound(9, "A", "B", "C");
            // A and C poison tile 0 and B poisons tile 1; A picks tile 5 safely and closes its
            // popup, then B picks tile 0.
            Game.Poison(0, 1, 0);
            Game.ClickTile(5);
            Game.Click("Image_Bg");
            Game.ClickTile(0);

            Assert.NotNull(GameObject.Find("Root_Failed"));
            Assert.Null(GameObject.Find("Root_Succeed"));
            // The poisoners are listed in turn order, joined by a comma.
            Assert.Equal("B中毒了\n是A,C下的毒\n请个假回家修养吧\n祝早日康复!", Game.Text("Text_DeadDesc"));
            Assert.Contains("bomb(Clone)", Game.Effects());
            // B is out, the turn passes to C, and with two players alive the round goes on.
            Assert.Equal(new[] { "A", "C" }, Game.Level.AlivePlayerInfos.Select(player => player.name));
            Assert.Equal("轮到C选择", Game.Text("Text_PhaseInfo"));
            Assert.False(Game.Level.IsStopped);
        }

        [Fact]
        public void DeathTextTellsOfSelfPoisoningAndOfSevenOrMorePoisoners()
        {
            Game.StartRound(9, "A", "B", "C");
            // A and B both poison tile 0, and A picks it: the text speaks only of A poisoning
            // itself and does not name B.
            Game.Poison(0, 0, 1);
            Game.ClickTile(0);
            Assert.Equal("A中毒了\n是ta自己下的毒\n为啥吃自己下的毒，是有心事吗？\n赶紧去医院吧！\n祝早日康复!", Game.Text("Text_DeadDesc"));

            // Seven players, B to H, poison tile 0 and A picks it, which gives a different text
            // that still lists all seven.
            Game.StartRound(9, "A", "B", "C", "D", "E", "F", "G", "H");
            Game.Poison(1, 0, 0, 0, 0, 0, 0, 0);
            Game.ClickTile(0);
            Assert.Equal("A中毒了\n是B,C,D,E,F,G,H一堆人下的混合毒\n太狠了，快送去大医院！\n祝早日康复!", Game.Text("Text_DeadDesc"));
        }

        [Fact]
        public void ClosingThePopupStopsItsMusicForTheFightOrTheWin()
        {
            Game.StartRound(9, "A", "B");
            Game.Poison(0, 1);
            // A picks tile 2 safely, and closing the popup with Image_Bg2 starts the fighting
            // track.
            Game.ClickTile(2);
            Game.Click("Image_Bg2");

            Assert.False(UIManager.Instance.IsViewOpened(ViewID.UISelectResult));
            Assert.Equal("bgm_phase_fighting(Clone)", Game.Music);

            // B picks tile 0, which A poisoned; once its popup is closed A is the only one alive,
            // the round stops and the win track plays.
            Game.ClickTile(0);
            Game.Click("Image_Bg");
            Assert.True(Game.Level.IsStopped);
            Assert.Equal("bgm_level_win_maou_game_town05(Clone)", Game.Music);
        }

        [Fact]
        public void RoundEndListsTheSurvivorsHidesTheBoardAndGoesBackHome()
        {
            Game.StartRound(9, "A", "B", "C");
            // All three poison tile 0, and A picks it; the round stops at once with B and C alive,
            // and the grid is gone.
            Game.Poison(0, 0, 0);
            Game.ClickTile(0);

            Assert.True(Game.Level.IsStopped);
            Assert.Equal("游戏结束，没有吃到毒的是 : B,C 鼓掌撒花!", Game.Text("Text_PhaseInfo"));
            Assert.Null(GameObject.Find("Grid"));

            // The player count still reads 3 on the way home because the settings were saved at
            // the start.
            Game.Click("Image_Bg");
            Game.Click("Button_Back");
            Assert.True(UIManager.Instance.IsViewOpened(ViewID.UIHomeMenu));
            Assert.False(UIManager.Instance.IsViewOpened(ViewID.UIOptions));
            Assert.Equal("3", Game.Input("InputField_PlayerCount"));
        }
    }
}
