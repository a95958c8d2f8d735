// Stand-in for the game executable and its mod loader: makes a small scene, loads each plug-in named on
// the command line, then runs one frame for each player action read from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BepInEx;
using BepInEx.Configuration;
using UnityEngine;

static class Start
{
	static void Main(string[] args)
	{
		Heightmap heightmap = new Heightmap { m_width = 16, m_heights = Enumerable.Repeat(30f, 17 * 17).ToList() };
		ZoneSystem.instance = new ZoneSystem { m_heightmap = heightmap };
		GameObject playerObject = new GameObject("Player");
		Player player = Player.m_localPlayer = (Player)playerObject.AddComponent(typeof(Player));
		player.transform.position = new Vector3(8, 30, 8);
		Behaviour controller = (Behaviour)playerObject.AddComponent(typeof(PlayerController));
		GameCamera.instance = new GameCamera();
		List<BaseUnityPlugin> plugins = new List<BaseUnityPlugin>();
		foreach (Type type in args.SelectMany(path => Assembly.LoadFrom(path).GetTypes()).Where(type => type.IsSubclassOf(typeof(BaseUnityPlugin))))
		{
			BepInPlugin info = (BepInPlugin)Attribute.GetCustomAttribute(type, typeof(BepInPlugin));
			if (info == null)
				continue;
			BaseUnityPlugin plugin = (BaseUnityPlugin)new GameObject(info.GUID).AddComponent(type);
			plugin.Config = new ConfigFile("BepInEx/config/" + info.GUID + ".cfg");
			plugins.Add(plugin);
			// Unity runs Awake within AddComponent; here it runs after Config is set.
			Call(plugin, "Awake");
		}
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ');
			string rest = string.Join(" ", words.Skip(1));
			if (words[0] == "equip")
				player.m_rightItem = rest == "" ? null : new ItemData { m_shared = { m_name = rest } };
			Input.keyDown = words[0] == "key" ? rest : null;
			GUI.click = words[0] == "click" ? rest : null;
			GUILayout.dragSlider = words[0] == "slider" ? int.Parse(words[1]) : -1;
			if (words[0] == "slider")
				GUILayout.dragValue = float.Parse(words[2]);
			if (words[0] == "water")
				player.m_waterLevel = float.Parse(rest);
			if (words[0] == "dig")
			{
				GameObject prefab = new GameObject(words[3]);
				TerrainModifier modifier = (TerrainModifier)prefab.AddComponent(typeof(TerrainModifier));
				int x = int.Parse(words[1]), z = int.Parse(words[2]);
				new Attack().SpawnOnHitTerrain(new Vector3(x, ZoneSystem.instance.GetGroundHeight(new Vector3(x, 0, z)), z), prefab);
				Console.WriteLine("dig radius " + modifier.m_levelRadius + " offset " + modifier.m_levelOffset + " row " + string.Join(" ", heightmap.m_heights.GetRange(z * 17, 17)));
			}
			foreach (BaseUnityPlugin plugin in plugins)
			{
				Call(plugin, "Update");
				// Unity may run OnGUI several times a frame, once per event; here it runs once.
				Call(plugin, "OnGUI");
			}
			Console.WriteLine("cursor " + Cursor.lockState + " " + Cursor.visible + " camera " + GameCamera.instance.enabled + " controller " + controller.enabled);
		}
	}

	static void Call(object plugin, string name) { plugin.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(plugin, null); }
}
