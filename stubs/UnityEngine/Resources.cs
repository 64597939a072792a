// Stands in for the Unity engine: assets read from the Resources folder beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>
    /// Only the name of the picture is kept; nothing is drawn.
    /// </summary>
    public class Sprite : Object
    {
    }

    /// <summary>
    /// Only the name of the sound is kept; nothing is heard.
    /// </summary>
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// path is the file's path under Resources without its extension. A prefab is read from text:
    /// one line an object, two spaces of indent a level, its name, an optional #Tag, then the short
    /// names of its components; every object gets a RectTransform; a line starting with # is a
    /// comment.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string directory = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (Directory.Exists(directory))
            {
                foreach (string file in Directory.GetFiles(directory, Path.GetFileName(path) + ".*"))
                {
                    Object asset = Read(file);
                    if (asset is GameObject prefab && typeof(Component).IsAssignableFrom(typeof(T)))
                    {
                        asset = prefab.GetComponent<T>();
                    }
                    if (asset is T found)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Each file holds one asset, so this gives the asset at path, or nothing.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            T asset = Load<T>(path);
            return asset == null ? new T[0] : new T[] { asset };
        }

        private static Object Read(string file)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file))
            {
                case ".json":
                case ".txt":
                    return new TextAsset { name = name, text = File.ReadAllText(file) };
                case ".png":
                    return new Sprite { name = name };
                case ".wav":
                    return new AudioClip { name = name };
                case ".prefab":
                    return ReadPrefab(File.ReadAllLines(file));
                default:
                    return null;
            }
        }

        private static GameObject ReadPrefab(string[] lines)
        {
            List<GameObject> levels = new List<GameObject>();
            foreach (string line in lines)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#"))
                {
                    continue;
                }
                int depth = (line.Length - line.TrimStart(' ').Length) / 2;
                GameObject node = new GameObject(words[0], false);
                node.AddComponent<RectTransform>();
                foreach (string word in words.Skip(1))
                {
                    if (word.StartsWith("#"))
                    {
                        node.tag = word.Substring(1);
                    }
                    else
                    {
                        node.AddComponent(FindComponentType(word));
                    }
                }
                if (depth > 0)
                {
                    node.transform.SetParent(levels[depth - 1].transform);
                }
                levels.RemoveRange(depth, levels.Count - depth);
                levels.Add(node);
            }
            return levels[0];
        }

        private static Type FindComponentType(string name)
        {
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly == typeof(Object).Assembly || assembly.GetReferencedAssemblies().Any(reference => reference.Name == "UnityEngine"))
                {
                    Type type = assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
                    if (type != null)
                    {
                        return type;
                    }
                }
            }
            throw new ArgumentException("No component type named " + name);
        }
    }
}
