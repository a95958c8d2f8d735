/*
 * Adds an in-game window for tuning how a pickaxe digs terrain, and patches the game so digging
 * uses those settings. Right-clicking while holding an item whose shared name contains "pickaxe"
 * toggles the window, which frees the cursor and disables the camera and player controller. The
 * sliders and buttons write static fields that two Harmony patches read. One patch rewrites the
 * dig prefab's terrain modifier before it spawns; the other overwrites heightmap entries after
 * SetHeight while a frame countdown runs. Patches are applied only when the config entry enables
 * the mod.
 */
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using System;
using System.Security.Policy;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;
using UnityEngine;
using System.Reflection;
using System.Runtime.Remoting.Messaging;




namespace AdvancedPickaxe
{
	[BepInPlugin("Advanced_Pickaxe", "APickaxe", "1.0.0")]
	public class AdvancedPickaxe : BaseUnityPlugin
	{
		private static bool MENUON = false;
		private static Rect WindowRect = new Rect(100, 300, 665, 350);


		/// <summary>
		/// The window's sliders keep PickaxeAOE in 1–30 and PickaxeDepth in 1–10.
		/// </summary>
		static float PickaxeAOE = 1;
		static float PickaxeDepth = 1;
		static bool IsPickaxeLimits = false;
		/// <summary>
		/// Frame countdown: set to 30 on each dig while IsPickaxeLimits is on and decremented once
		/// per Update, so the SetHeight postfix acts for roughly 30 frames after a hit.
		/// </summary>
		static int PickaxeLimitsInt = 0;
		static bool ReversePickaxe = false;


		private static ConfigEntry<bool> Mod_Enabled;

		void Awake()
		{

			Mod_Enabled = Config.Bind("General", "Mod_Enable", true, "Enable/Disable mod");
			// Returning before PatchAll leaves both patches inactive, but Update and OnGUI still
			// run, so the window can still open.
			if (Mod_Enabled.Value == false) return;
			new Harmony("Advanced_Pickaxe").PatchAll(Assembly.GetExecutingAssembly());
		}

		[HarmonyPatch(typeof(Attack), "SpawnOnHitTerrain")]
		public static class SpawnOnHitTerrainPatch
		{
			static void Prefix(Attack __instance, GameObject prefab)
			{
				// The modifier belongs to the prefab itself, so these values stay on it for every
				// later spawn.
				if (prefab.name.Contains("digg"))
				{
					TerrainModifier original = prefab.GetComponentInChildren<TerrainModifier>();

					if (ReversePickaxe)
					{
						// Depth 1 gives an offset of 0.5; reverse raises the ground, and the else
						// branch lowers it, e.g. depth 3 gives -2.5.
						original.m_levelOffset = PickaxeDepth - 0.5f;
					}
					else
					{
						original.m_levelOffset = -(PickaxeDepth - 0.5f);
					}
					// AOE 1 gives a radius of 1.5.
					original.m_levelRadius = PickaxeAOE +0.5f;
					if (IsPickaxeLimits == true)
                    {
						PickaxeLimitsInt = 30;
					}
     

				}
			}
		}
		void Update()
		{

			if (PickaxeLimitsInt > 0) PickaxeLimitsInt--;
			Player instance = Player.m_localPlayer;
			if (instance)
			{
				// This check comes first, so a right-click with a pickaxe always toggles; the
				// else-if below handles Escape and right-clicks with no pickaxe held.
				if (Input.GetKeyDown(KeyCode.Mouse1) && instance.GetRightItem() != null && instance.GetRightItem().m_shared.m_name.Contains("pickaxe"))
				{
					MENUON = !MENUON;
					if (MENUON == true)
					{
						Cursor.lockState = CursorLockMode.None;
						Cursor.visible = true;
						GameCamera.instance.enabled = false;
						PlayerController playerController = Player.m_localPlayer.GetComponent<PlayerController>();
						playerController.enabled = false;
					}
					else
					{
						Cursor.lockState = CursorLockMode.Locked;
						Cursor.visible = false;

						GameCamera.instance.enabled = true;
						PlayerController playerController = Player.m_localPlayer.GetComponent<PlayerController>();
						playerController.enabled = true;
					}



				}
				else if ((Input.GetKeyDown(KeyCode.Escape) && MENUON == true) || (Input.GetKeyDown(KeyCode.Mouse1) && MENUON == true))
				{
					MENUON = false;
					Cursor.lockState = CursorLockMode.Locked;
					Cursor.visible = false;

					GameCamera.instance.enabled = true;
					PlayerController playerController = Player.m_localPlayer.GetComponent<PlayerController>();
					playerController.enabled = true;
				}
			}

		}
		void OnGUI()
		{

			if (MENUON == true)
			{
				GUI.backgroundColor = Color.white;
				// GUI.Window returns the dragged rectangle, and storing it keeps the window's
				// position across frames.
				WindowRect = GUI.Window(2377245, WindowRect, GUIBUILDER, "Pickaxe");
			}
		}
		void GUIBUILDER(int windowId)
		{
			GUIStyle buttonStyle = new GUIStyle(GUI.skin.button);
			GUIStyle close = new GUIStyle(GUI.skin.button);
			GUIStyle labelStyle = new GUIStyle(GUI.skin.label);

			close.fontSize = 15;
			close.fontStyle = FontStyle.Bold;
			close.alignment = TextAnchor.MiddleCenter;
			close.normal.textColor = Color.red;
			close.hover.textColor = Color.red;

			buttonStyle.fontSize = 20;
			buttonStyle.fontStyle = FontStyle.Bold;
			buttonStyle.normal.textColor = Color.green;
			buttonStyle.alignment = TextAnchor.MiddleCenter;

			labelStyle.fontStyle = FontStyle.Bold;
			labelStyle.alignment = TextAnchor.MiddleCenter;
			labelStyle.normal.textColor = Color.cyan;
			labelStyle.fontSize = 30;
			GUI.DragWindow(new Rect(0, 0, 665, 25));




			if (GUI.Button(new Rect(633, 17, 30, 30), "X", close))
			{
				MENUON = false;
				Cursor.lockState = CursorLockMode.Locked;
				Cursor.visible = false;

				GameCamera.instance.enabled = true;
				PlayerController playerController = Player.m_localPlayer.GetComponent<PlayerController>();
				playerController.enabled = true;
			}
			GUILayout.BeginArea(new Rect(10f, 25, 645f, 310f));


			GUILayout.Label("Pickaxe Tweaker\n", labelStyle);


			GUILayout.Label("Pickaxe AOE: " + Convert.ToString(PickaxeAOE), labelStyle);
			// The stored value is rounded to one decimal before it is passed to the slider.
			PickaxeAOE = GUILayout.HorizontalSlider((float)Math.Round(PickaxeAOE, 1), 1, 30);

            GUILayout.Label("Pickaxe Depth: " + Convert.ToString(PickaxeDepth), labelStyle);
            PickaxeDepth = GUILayout.HorizontalSlider((float)Math.Round(PickaxeDepth, 1), 1, 10);

			buttonStyle.normal.textColor = IsPickaxeLimits == true ? Color.green : Color.red;
			buttonStyle.hover.textColor = IsPickaxeLimits == true ? Color.green : Color.red;
			if (GUI.Button(new Rect(0, 200, 322, 100), "Ignore World Limit\n(test)", buttonStyle))
			{
				IsPickaxeLimits = !IsPickaxeLimits;
			}
			buttonStyle.normal.textColor = ReversePickaxe == true ? Color.green : Color.red;
			buttonStyle.hover.textColor = ReversePickaxe == true ? Color.green : Color.red;
			if (GUI.Button(new Rect(322, 200, 322, 100), "Reverse Pickaxe", buttonStyle))
			{
				ReversePickaxe = !ReversePickaxe;
			}


			GUILayout.EndArea();
		}
		[HarmonyPatch(typeof(Heightmap), "SetHeight")]

		public static class SetHeightPatch
		{
			static void Postfix(Heightmap __instance ,int x, int y, float h, ref List<float> ___m_heights)
			{
				Player instance = Player.m_localPlayer;
				if (instance)
                {
					// Reads the player's m_waterLevel field through reflection.
					float waterLevel = Traverse.Create(instance).Field("m_waterLevel").GetValue<float>();

					// Rows hold width + 1 samples, so with width 64 the point (2,1) is at index
					// 1*65+2 = 67.
					int num = __instance.m_width + 1;
					// When the ground under the player is at most 15 above water level, the new
					// height is set 20 below h.
					if (PickaxeLimitsInt > 0 && ZoneSystem.instance.GetGroundHeight(instance.transform.position) - waterLevel <= 15)
					{
						___m_heights[y * num + x] = h- 20;
					}
					// This runs after the previous check, so when reverse is on it overwrites that
					// result with h + 10.
					if (PickaxeLimitsInt > 0 && ReversePickaxe==true)
					{
						___m_heights[y * num + x] = h + 10;
					}
				}

			}
        }
    }
}
