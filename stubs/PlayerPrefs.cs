// Stand-in for Unity's PlayerPrefs: int values kept in a plain file in the working directory, read
// at first use and written by Save, so they last from one launch to the next.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(file, Values.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, int>();
        }
    }
}
