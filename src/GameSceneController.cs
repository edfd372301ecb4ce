using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Game scene. Each frame, every flying firework within explosionRadius of a registered burst
/// bursts too, counted on numLabel.
/// </summary>
public class GameSceneController : SceneController
{
	public UILabel maxNumLabel;
	public UILabel numLabel;
	public UIButton screenshotButton;
	public float explosionRadius = 1.5f;

	private List<FireworkController> explodedFireworks = new List<FireworkController>();
	private int explodedNum;

	void Awake()
	{
		Init();
	}

	void Update()
	{
		// Removed fireworks compare equal to null.
		explodedFireworks.RemoveAll( firework => firework == null );
		FireworkController[] watched = explodedFireworks.ToArray();
		foreach ( FireworkController firework in FindObjectsOfType<FireworkController>() )
		{
			foreach ( FireworkController exploded in watched )
			{
				if ( !firework.isInExplosion && exploded.isInExplosion
				     && Vector3.Distance( firework.transform.position, exploded.transform.position ) <= explosionRadius )
				{
					firework.Explode( true );
				}
			}
		}
	}

	public void UpdateMaxNumLabel( int maxNum )
	{
		maxNumLabel.text = maxNum.ToString();
	}

	public void RegisterFirework( FireworkController firework )
	{
		explodedFireworks.Add( firework );
	}

	public void CountExplosion()
	{
		explodedNum ++;
		numLabel.text = explodedNum.ToString();
	}

	public void EnableScreenshotButton()
	{
		screenshotButton.isEnabled = true;
	}

	/// <summary>
	/// Returns the file's name with a leading "/", as ShareDialogController.Show expects.
	/// </summary>
	public string CaptureCurrentScreenshot()
	{
		Application.CaptureScreenshot( "screenshot.png" );
		return "/screenshot.png";
	}
}
