using UnityEngine;

/// <summary>
/// A firework prefab and its count or weight, depending on the launcher.
/// </summary>
[System.Serializable]
public class EmissionData
{
	public FireworkController firework;
	public int emitNum;
}
