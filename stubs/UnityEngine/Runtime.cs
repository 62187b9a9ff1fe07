// Plain stand-in for Unity's Time, Application, Random, Debug, PlayerPrefs and Input, as the game's scripts call them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		// The int form leaves max out, the float form keeps it in.
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		/// <summary>
		/// Unity logs to its console, while this stub prints the message to standard output.
		/// </summary>
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Kept in a file, so that a setting lasts to the next run.
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "brawler-playerprefs.txt");

		static Dictionary<string, string> Read()
		{
			if (!File.Exists(path)) return new Dictionary<string, string>();
			return File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
		}

		public static bool HasKey(string key) { return Read().ContainsKey(key); }
		public static float GetFloat(string key, float defaultValue)
		{
			string v;
			return Read().TryGetValue(key, out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}
		public static void SetFloat(string key, float value)
		{
			Dictionary<string, string> all = Read();
			all[key] = value.ToString(CultureInfo.InvariantCulture);
			File.WriteAllLines(path, all.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public enum KeyCode
	{
		Backspace, Escape, Space, Keypad1, Keypad2, Keypad3, UpArrow, DownArrow, RightArrow, LeftArrow, A, D, F, G, H, S, W
	}

	// The host presses and releases keys (KeyCode names, or Unity's names such as "a" and "left") and buttons, and sets
	// axes; a press or release shows as Down or Up in the next frame only.
	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>(), released = new HashSet<string>();
		static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		static string Key(string name)
		{
			KeyCode k;
			if (Enum.TryParse(name, true, out k) && !char.IsDigit(name[0])) return k.ToString();
			if (Enum.TryParse(name + "Arrow", true, out k)) return k.ToString();
			return name;
		}

		public static void Press(string name) { pressed.Add(Key(name)); }
		public static void Release(string name) { released.Add(Key(name)); }
		public static void SetAxis(string name, float value) { axes[name] = value; }

		internal static void NextFrame()
		{
			up = new HashSet<string>(released.Where(held.Contains));
			held.ExceptWith(released);
			down = new HashSet<string>(pressed.Where(k => !held.Contains(k)));
			held.UnionWith(pressed);
			pressed.Clear();
			released.Clear();
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
		/// <summary>
		/// An unknown key name is passed through and reads false here, while Unity throws an
		/// ArgumentException.
		/// </summary>
		public static bool GetKey(string name) { return held.Contains(Key(name)); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
		public static bool GetKeyDown(string name) { return down.Contains(Key(name)); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key.ToString()); }
		public static bool GetKeyUp(string name) { return up.Contains(Key(name)); }
		/// <summary>
		/// A button name is looked up as given, and an unknown one reads false, while Unity maps
		/// buttons through its input settings and throws for one not set up.
		/// </summary>
		public static bool GetButtonDown(string name) { return down.Contains(name); }
		public static bool GetButtonUp(string name) { return up.Contains(name); }
		public static float GetAxis(string name)
		{
			float v;
			// An axis never set reads 0 here, while Unity throws for an axis that is not set up.
			return axes.TryGetValue(name, out v) ? v : 0;
		}
	}
}
