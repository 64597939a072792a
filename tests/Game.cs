using System.Collections.Generic;
using ALTAVEX.Event;
using ALTAVEX.Level;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game is built on static singletons, so its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Launches the game on the example's scene and plays it through the stand-in's pointer and
    /// keyboard, as a player does.
    /// </summary>
    internal static class Game
    {
        public static void Launch(bool keepSettings = false)
        {
            ScenePlayer.Clear();
            UIManager.Dispose();
            Controller_Base<Controller_Sound>.Dispose();
            UIEventSystem.Dispose();
            if (!keepSettings)
            {
                PlayerPrefs.DeleteAll();
            }
            GameScene.Build();
            ScenePlayer.Step(0);
        }

        public static void Click(string name)
        {
            Assert.True(ScenePlayer.Click(GameObject.Find(name)), name);
            ScenePlayer.Step(0);
        }

        public static void Type(string name, string text)
        {
            Assert.True(ScenePlayer.Type(GameObject.Find(name).GetComponent<InputField>(), text), name);
        }

        public static string Text(string name)
        {
            return GameObject.Find(name).GetComponent<Text>().text;
        }

        public static string Input(string name)
        {
            return GameObject.Find(name).GetComponent<InputField>().text;
        }

        /// <summary>
        /// Launches, types the settings into the home menu and starts the round.
        /// </summary>
        public static void StartRound(int cardCount, params string[] names)
        {
            Launch();
            Type("InputField_PlayerCount", names.Length.ToString());
            Type("InputField_OptionCount", cardCount.ToString());
            for (int i = 0; i < names.Length; i++)
            {
                Type("InputField_Name" + (i + 1), names[i]);
            }
            Click("Button_Start");
        }

        /// <summary>
        /// The copy of ItemTemplate for the card at index.
        /// </summary>
        public static Transform Tile(int index)
        {
            return GameObject.Find("Grid").transform.GetChild(index);
        }

        public static void ClickTile(int index)
        {
            Assert.True(ScenePlayer.Click(Tile(index).GetChild(0).GetChild(0).gameObject), "tile " + index);
            ScenePlayer.Step(0);
        }

        /// <summary>
        /// Each player in turn poisons the card at the next index given.
        /// </summary>
        public static void Poison(params int[] tiles)
        {
            foreach (int tile in tiles)
            {
                ClickTile(tile);
            }
        }

        public static LevelFunction Level
        {
            get
            {
                return LevelManager.Instance.CurLevelFunc;
            }
        }

        /// <summary>
        /// The clip of the music playing on the main camera, or null.
        /// </summary>
        public static string Music
        {
            get
            {
                AudioSource music = Camera.main.GetComponent<AudioSource>();
                return music.isPlaying ? music.clip.name : null;
            }
        }

        /// <summary>
        /// The clips of the sound effects playing under the main camera.
        /// </summary>
        public static List<string> Effects()
        {
            List<string> clips = new List<string>();
            Transform camera = Camera.main.transform;
            for (int i = 0; i < camera.childCount; i++)
            {
                AudioSource effect = camera.GetChild(i).GetComponent<AudioSource>();
                if (effect.isPlaying)
                {
                    clips.Add(effect.clip.name);
                }
            }
            return clips;
        }

        /// <summary>
        /// The sheet that the card at index shows: its pixel sheet when it is a variation.
        /// </summary>
        public static string Sheet(int index)
        {
            OptionItem item = Level.GetOptionItemByIndex(index);
            return item.isVariation ? item.characterConfig.PixelIconSheetPath : item.characterConfig.IconSheetPath;
        }
    }
}
