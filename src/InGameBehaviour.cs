using UnityEngine;

/// <summary>
/// Base of the launchers, the fireworks and the taps. Their Update does nothing while isPaused is
/// set.
/// </summary>
public class InGameBehaviour : MonoBehaviour
{
	public bool isPaused;
}
