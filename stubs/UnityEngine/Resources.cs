// Stand-in for Unity's Resources and PlayerPrefs, written from the game's calls; not Unity's code.
// Assets are files under "Resources" beside the build output: .prefab (plain text, one object a line,
// two spaces of indent a level: the name, then each component's type name followed by its
// field=value settings), .wav (AudioClip), .png (Texture2D) and .txt (TextAsset).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Resources
	{
		public static string root = Path.Combine (AppContext.BaseDirectory, "Resources");
		private static Dictionary<string, Object> _loaded = new Dictionary<string, Object> ();
		private static readonly string[] _extensions = { ".prefab", ".wav", ".png", ".txt" };

		public static Object Load (string path)
		{
			return Load (path, typeof (Object));
		}

		// Null when nothing of that type is at the path, which has no extension.
		public static Object Load (string path, Type type)
		{
			foreach (string ext in _extensions) {
				Object o = loadFile (Path.Combine (root, path + ext));
				if (o != null && type.IsInstanceOfType (o)) {
					return o;
				}
			}
			return null;
		}

		// Every asset of the type in the folder and the folders below it.
		public static Object[] LoadAll (string path, Type type)
		{
			List<Object> found = new List<Object> ();
			string dir = Path.Combine (root, path);
			if (Directory.Exists (dir)) {
				foreach (string file in Directory.GetFiles (dir, "*", SearchOption.AllDirectories)) {
					Object o = loadFile (file);
					if (o != null && type.IsInstanceOfType (o)) {
						found.Add (o);
					}
				}
			}
			Object[] result = (Object[])Array.CreateInstance (type, found.Count);
			Array.Copy (found.ToArray (), result, found.Count);
			return result;
		}

		public static void UnloadAsset (Object asset)
		{
			// Only drops the cache entry, so the next load of that file builds a new object.
			foreach (KeyValuePair<string, Object> pair in new List<KeyValuePair<string, Object>> (_loaded)) {
				if (ReferenceEquals (pair.Value, asset)) {
					_loaded.Remove (pair.Key);
				}
			}
		}

		public static void UnloadUnusedAssets ()
		{
			// Returns nothing and only empties the cache; Unity's returns an AsyncOperation and
			// frees assets nothing refers to.
			_loaded.Clear ();
		}

		private static Object loadFile (string file)
		{
			Object o;
			if (_loaded.TryGetValue (file, out o) && o) {
				return o;
			}
			if (!File.Exists (file)) {
				return null;
			}
			switch (Path.GetExtension (file)) {
			case ".prefab":
				o = readPrefab (file);
				break;
			case ".wav":
				o = new AudioClip ();
				break;
			case ".png":
				o = new Texture2D ();
				break;
			case ".txt":
				o = new TextAsset (File.ReadAllText (file));
				break;
			default:
				return null;
			}
			o.name = Path.GetFileNameWithoutExtension (file);
			_loaded [file] = o;
			return o;
		}

		private static GameObject readPrefab (string file)
		{
			List<Transform> levels = new List<Transform> ();
			foreach (string line in File.ReadAllLines (file)) {
				string[] words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0) {
					continue;
				}
				int depth = (line.Length - line.TrimStart ().Length) / 2;
				GameObject go = new GameObject (words [0], true);
				Component target = go.transform;
				for (int i = 1; i < words.Length; i++) {
					int eq = words [i].IndexOf ('=');
					if (eq < 0) {
						target = (Component)Activator.CreateInstance (findType (words [i]));
						go.addComponent (target);
					} else {
						setField (target, words [i].Substring (0, eq), words [i].Substring (eq + 1));
					}
				}
				if (depth > 0) {
					go.transform.setParent (levels [depth - 1], false);
				}
				levels.RemoveRange (depth, levels.Count - depth);
				levels.Add (go.transform);
			}
			return levels [0].gameObject;
		}

		private static Type findType (string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies ()) {
				Type t = a.GetType (name) ?? a.GetType ("UnityEngine." + name);
				if (t != null) {
					return t;
				}
			}
			throw new TypeLoadException ("no component type " + name);
		}

		private static void setField (Component target, string field, string text)
		{
			FieldInfo f = target.GetType ().GetField (field);
			string[] parts = text.Split (',');
			object value = text;
			if (f.FieldType == typeof (float)) {
				value = float.Parse (text, CultureInfo.InvariantCulture);
			} else if (f.FieldType == typeof (Vector3)) {
				float[] v = Array.ConvertAll (parts, p => float.Parse (p, CultureInfo.InvariantCulture));
				value = new Vector3 (v [0], v [1], v [2]);
			} else if (f.FieldType == typeof (string[])) {
				value = parts;
			}
			f.SetValue (target, value);
		}
	}

	// Kept as "key=value" lines in a file, so that values survive a restart.
	public static class PlayerPrefs
	{
		public static string path = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");

		public static int GetInt (string key)
		{
			int value;
			read ().TryGetValue (key, out value);
			return value;
		}

		public static void SetInt (string key, int value)
		{
			Dictionary<string, int> values = read ();
			values [key] = value;
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, int> pair in values) {
				lines.Add (pair.Key + "=" + pair.Value);
			}
			// The file is rewritten on every set; Unity keeps values in memory until
			// PlayerPrefs.Save or quit.
			File.WriteAllLines (path, lines);
		}

		private static Dictionary<string, int> read ()
		{
			Dictionary<string, int> values = new Dictionary<string, int> ();
			if (File.Exists (path)) {
				foreach (string line in File.ReadAllLines (path)) {
					int eq = line.LastIndexOf ('=');
					values [line.Substring (0, eq)] = int.Parse (line.Substring (eq + 1));
				}
			}
			return values;
		}
	}
}
