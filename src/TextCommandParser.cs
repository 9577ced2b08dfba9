/*
 * Turns a block of text into key/value pairs, one "key=value" per line, and answers typed lookups
 * that return a caller-supplied default whenever a key is missing or its text does not convert.
 */
using System;

namespace TorreMex
{
    public class TextCommandParser
    {
        private System.Collections.Generic.Dictionary<string, string> dict = new System.Collections.Generic.Dictionary<string, string>();

        public TextCommandParser(string str)
        {
            string[] lines = str.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);

            dict = new System.Collections.Generic.Dictionary<string, string>(lines.Length);

            foreach (string s in lines)
            {
                // Lines with no '=' or with more than one are skipped. Keys and values are not
                // trimmed, and keys match case-sensitively.
                string[] kv = s.Split(new char[] { '=' });
                if (kv.Length == 2)
                {
                    // For a repeated key the first line wins and later duplicates are ignored.
                    if (!dict.ContainsKey(kv[0]))
                        dict.Add(kv[0], kv[1]);
                }
            }
        }

        public string GetStringValue(string key, string defaultValue)
        {
            string result;
            if (!dict.TryGetValue(key, out result)) return defaultValue;

            return result;
        }

        public int GetIntValue(string key, int defaultValue)
        {
            // A missing key yields an empty string, which fails to parse and so returns
            // defaultValue.
            string val = GetStringValue(key, string.Empty);
            int result;
            if (!int.TryParse(val, out result)) return defaultValue;

            return result;
        }

        public double GetDoubleValue(string key, double defaultValue)
        {
            string val = GetStringValue(key, string.Empty);
            double result;
            if (!double.TryParse(val, out result)) return defaultValue;

            return result;
        }

        public bool GetBoolValue(string key, bool defaultValue)
        {
            // Matching ignores case, so "YES", "True" and "1" all give true. Any other text,
            // including a missing key, gives defaultValue.
            string val = GetStringValue(key, string.Empty).ToLower();
            if (val == "yes" || val == "true" || val == "1") return true;
            if (val == "no" || val == "false" || val == "0") return false;

            return defaultValue;
        }
    }
}
