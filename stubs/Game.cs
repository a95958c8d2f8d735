// Stand-in for the game: the types and members that the plug-in uses, doing plainly what the game does.
// Harmony binds the patches to these parameter and field names.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class SharedData { public string m_name; }
public class ItemData { public SharedData m_shared = new SharedData(); }
public class PlayerController : MonoBehaviour { }
public class GameCamera : MonoBehaviour { public static GameCamera instance; }
public class TerrainModifier : MonoBehaviour { public float m_levelOffset = -0.5f, m_levelRadius = 2; }

public class Player : MonoBehaviour
{
	public static Player m_localPlayer;
	public ItemData m_rightItem;
	internal float m_waterLevel;
	public ItemData GetRightItem() { return m_rightItem; }
}

public class Heightmap
{
	public int m_width;
	public List<float> m_heights;
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetHeight(int x, int y, float h) { m_heights[y * (m_width + 1) + x] = h; }
}

public class ZoneSystem
{
	public static ZoneSystem instance;
	public Heightmap m_heightmap;
	public float GetGroundHeight(Vector3 p) { return m_heightmap.m_heights[(int)p.z * (m_heightmap.m_width + 1) + (int)p.x]; }
}

public class Attack
{
	// Levels every sample within the modifier's radius of the hit point to the hit point's height plus its offset.
	public void SpawnOnHitTerrain(Vector3 hitPoint, GameObject prefab)
	{
		TerrainModifier modifier = prefab.GetComponentInChildren<TerrainModifier>();
		Heightmap heightmap = ZoneSystem.instance.m_heightmap;
		for (int y = 0; y <= heightmap.m_width; y++)
			for (int x = 0; x <= heightmap.m_width; x++)
				if ((x - hitPoint.x) * (x - hitPoint.x) + (y - hitPoint.z) * (y - hitPoint.z) <= modifier.m_levelRadius * modifier.m_levelRadius)
					heightmap.SetHeight(x, y, hitPoint.y + modifier.m_levelOffset);
	}
}
