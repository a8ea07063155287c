// Stand-in for the PreviewLabs PlayerPrefs plug-in (a file-backed replacement for Unity's PlayerPrefs).
// Does: keeps int, float and bool values in memory, read on first use from "playerprefs.txt" in
// Application.persistentDataPath (one "key<TAB>type<TAB>value" line each, invariant culture); Flush
// writes them all back. Values set but not flushed are lost after a restart. When persistentDataPath
// changes, the cache is dropped and the new folder's file is read.
// Doesn't: store strings, delete keys, or encrypt anything.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		private const string FileName = "playerprefs.txt";
		private static Dictionary<string, object> values;
		private static string loadedFrom;

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return Load().TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			object v;
			return Load().TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static bool GetBool(string key, bool defaultValue = false)
		{
			object v;
			return Load().TryGetValue(key, out v) && v is bool ? (bool)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Load()[key] = value; }
		public static void SetFloat(string key, float value) { Load()[key] = value; }
		public static void SetBool(string key, bool value) { Load()[key] = value; }

		public static void Flush()
		{
			Dictionary<string, object> data = Load();
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in data)
			{
				string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "bool";
				text.Append(kv.Key).Append('\t').Append(type).Append('\t')
					.Append(Convert.ToString(kv.Value, CultureInfo.InvariantCulture)).Append('\n');
			}
			if (loadedFrom.Length > 0)
				Directory.CreateDirectory(loadedFrom);
			string path = Path.Combine(loadedFrom, FileName);
			File.WriteAllText(path + ".tmp", text.ToString());
			File.Move(path + ".tmp", path, true);
		}

		private static Dictionary<string, object> Load()
		{
			string dir = UnityEngine.Application.persistentDataPath ?? "";
			if (values != null && dir == loadedFrom)
				return values;
			values = new Dictionary<string, object>();
			loadedFrom = dir;
			string path = Path.Combine(dir, FileName);
			if (!File.Exists(path))
				return values;
			foreach (string line in File.ReadAllLines(path))
			{
				// Split from the right, so a key holding a tab still reads back.
				int b = line.LastIndexOf('\t');
				int a = b > 0 ? line.LastIndexOf('\t', b - 1) : -1;
				if (a < 0)
					continue;
				string type = line.Substring(a + 1, b - a - 1), text = line.Substring(b + 1);
				CultureInfo inv = CultureInfo.InvariantCulture;
				int i; float f; bool v;
				if (type == "int" && int.TryParse(text, NumberStyles.Integer, inv, out i))
					values[line.Substring(0, a)] = i;
				else if (type == "float" && float.TryParse(text, NumberStyles.Float, inv, out f))
					values[line.Substring(0, a)] = f;
				else if (type == "bool" && bool.TryParse(text, out v))
					values[line.Substring(0, a)] = v;
			}
			return values;
		}
	}
}
