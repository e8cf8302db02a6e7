using UnityEngine;

[System.Serializable]
public class qb_PrefabObject
{
	public Object prefab;		// Prefab that is referenced
	public float weight = 0.1f;	// This will control the ratio of instantiated prefabs in a given area
	
	/// <summary>
	/// Keeps the default weight of 0.1 when only a prefab is given.
	/// </summary>
	public qb_PrefabObject(Object prefab)
	{
		this.prefab = prefab;
	}
	
	public qb_PrefabObject(Object prefab, float weight)
	{
		this.prefab = prefab;
		this.weight = weight;
	}
}
