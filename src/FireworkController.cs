using UnityEngine;

/// <summary>
/// Emitted prefabs must carry a subclass; Emit sets controller, then calls Shoot.
/// </summary>
public abstract class FireworkController : InGameBehaviour 
{
	public GameSceneController controller;
	public bool isInExplosion;

	public abstract void Shoot( bool isAutoExplode=false, bool isNoChain = false );
	public abstract void Explode( bool shouldCount = false );
	
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
