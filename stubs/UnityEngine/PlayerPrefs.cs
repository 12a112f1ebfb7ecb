// Stand-in for Unity's PlayerPrefs (engine not available here): kept in persistentDataPath/playerprefs.txt, one "type<TAB>key<TAB>value" a line.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        /// Loaded lazily from the file on first use.
        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8).Where(l => l.Length > 0))
                        {
                            string[] p = line.Split('\t');
                            string value = Unescape(p[2]);
                            prefs[Unescape(p[1])] = p[0] == "i" ? int.Parse(value, CultureInfo.InvariantCulture) : (object)value;
                        }
                    }
                }
                return prefs;
            }
        }

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static void SetString(string key, string value) => Prefs[key] = value ?? "";
        public static void DeleteAll() => Prefs.Clear();

        /// Writes every key to the file.
        public static void Save()
        {
            File.WriteAllLines(FilePath, Prefs.Select(p => (p.Value is int ? "i" : "s") + "\t" + Escape(p.Key) + "\t" + Escape(System.Convert.ToString(p.Value, CultureInfo.InvariantCulture))),
                Encoding.UTF8);
        }

        internal static void Drop() => prefs = null;

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }
    }
}
