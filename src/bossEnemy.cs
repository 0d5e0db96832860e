using UnityEngine;

/// <summary>
/// groundController sets these when the boss's groundCheckboss lands.
/// </summary>
public class bossEnemy : MonoBehaviour {

	public bool onHardSurface;
	public bool doubleJump;
}
