/*
 * Loses health equal to each collision's relative speed and shows the loss on its health bar. At
 * zero health it tells the game scene, fails the level and destroys itself.
 */
using UnityEngine;

public class DamageableObject : BaseObject {

	public HealthBar healthBar;

	private float maxHealth;
	private float health;

	/// <summary>
	/// Sets both the maximum and the current health, so it must run before any collision.
	/// </summary>
	public void setMaxHealth (int maxHealth)
	{
		this.maxHealth = maxHealth;
		health = maxHealth;
	}

	void OnCollisionEnter2D (Collision2D collision)
	{
		if (health <= 0)
			return;

		float damage = collision.relativeVelocity.magnitude;
		health -= damage;
		// The bar takes the fraction of maximum, e.g. max 10 and a hit at speed 3 remove 0.3.
		healthBar.reduceHealthPercentage (damage / maxHealth);

		if (health <= 0)
			explode ();
	}

	private void explode ()
	{
		GameScene gameScene = GameReferencesManager.getInstance.getGameScene ();
		gameScene.checkVehiclesAfterExplosive (GetInstanceID ());
		gameScene.handleLevelFailed ();
		Destroy (gameObject);
	}
}
