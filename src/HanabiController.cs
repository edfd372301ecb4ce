using UnityEngine;

/// <summary>
/// The firework that the prefabs carry, beside a Rigidbody. Shot with auto-explode, it bursts when
/// it stops rising. A burst stops it, and it is removed once burstDuration has passed.
/// </summary>
public class HanabiController : FireworkController
{
	public float burstDuration = 1.5f;

	private bool isShot;
	private bool isAutoExplode;
	private bool isNoChain;
	private float burstTime;

	public override void Shoot( bool isAutoExplode = false, bool isNoChain = false )
	{
		isShot = true;
		this.isAutoExplode = isAutoExplode;
		this.isNoChain = isNoChain;
	}

	/// <summary>
	/// A counted burst is added to the game's count and, unless shot with isNoChain, registered
	/// there so that it bursts the rockets near it in turn.
	/// </summary>
	public override void Explode( bool shouldCount = false )
	{
		isInExplosion = true;
		rigidbody.velocity = Vector3.zero;
		rigidbody.useGravity = false;
		if ( shouldCount && controller != null )
		{
			controller.CountExplosion();
			if ( !isNoChain )
			{
				controller.RegisterFirework( this );
			}
		}
	}

	void Update()
	{
		if ( isPaused )
			return;

		if ( isInExplosion )
		{
			burstTime += Time.deltaTime;
			if ( burstTime >= burstDuration )
			{
				Destroy( gameObject );
			}
		}
		else if ( isShot && isAutoExplode && rigidbody.velocity.y <= 0f )
		{
			Explode();
		}
	}
}
