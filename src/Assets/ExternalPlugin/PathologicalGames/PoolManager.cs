using UnityEngine;
using PathologicalGames;

namespace PathologicalGames
{
public static class PoolManager
{
	/**
	 * A dictionary of all the SpawnPools objects, indexed by their names.
	 */
	public readonly static SpawnPoolsDict Pools = new SpawnPoolsDict();

}

public static class PoolManagerUtils
{
	/// <summary>
	/// Thin wrappers over GameObject activation, so pool code makes these calls through one place.
	/// </summary>
	internal static void SetActive( GameObject obj, bool state )
	{
		obj.SetActive( state );
	}
	
	internal static bool activeInHierarchy( GameObject obj )
	{
		return obj.activeInHierarchy;
	}
}
}
