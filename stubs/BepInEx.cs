// Stand-in for the BepInEx mod loader: the plug-in attribute, the plug-in base class and its config file.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace BepInEx
{
	/// <summary>
	/// Unlike BepInEx, this Bind never saves the default to the file.
	/// </summary>
	public class BepInPlugin : Attribute
	{
		public string GUID;
		public BepInPlugin(string GUID, string Name, string Version) { this.GUID = GUID; }
	}
	public class BaseUnityPlugin : MonoBehaviour { public Configuration.ConfigFile Config; }
}

namespace BepInEx.Configuration
{
	public class ConfigEntry<T> { public T Value; }
	public class ConfigFile
	{
		string[] lines;
		public ConfigFile(string path) { lines = File.Exists(path) ? File.ReadAllLines(path) : new string[0]; }
		public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
		{
			string current = null;
			foreach (string[] pair in lines.Select(line => line.Trim().Split('=')))
				if (pair[0].StartsWith("["))
					current = pair[0];
				else if (current == "[" + section + "]" && pair[0].Trim() == key)
					return new ConfigEntry<T> { Value = (T)Convert.ChangeType(pair[1].Trim(), typeof(T)) };
			return new ConfigEntry<T> { Value = defaultValue };
		}
	}
}
