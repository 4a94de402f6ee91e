/*
 * Base for drivable vehicles. Awake caches the Rigidbody2D and the SpriteRenderer, and the game
 * scene arrives through passGameScene. Subclasses supply the type and the activation response, and
 * override the empty virtual handlers for the controls they use. Driving only changes x velocity,
 * an inactive vehicle is drawn grey, and a counter tracks the objectives linked to the vehicle.
 */
using UnityEngine;

public abstract class BaseVehicle : MonoBehaviour {

	public float speed = 3;

	protected GameScene gameScene;
	protected Rigidbody2D body;
	protected int vehicleID;

	private SpriteRenderer spriteRenderer;
	private int activeObjectivesCount = 0;

	void Awake ()
	{
		body = GetComponent<Rigidbody2D> ();
		spriteRenderer = GetComponent<SpriteRenderer> ();
	}

	public abstract VehicleType getVehicleType ();

	public abstract void onVehicleActivated ();

	public void passGameScene (GameScene gameScene)
	{
		this.gameScene = gameScene;
	}

	public void setDirection (int direction)
	{
		// the prefab already faces its direction: GameScene picks "Roller" or "RollerRight"
	}

	public void setVehicleID (int vehicleID)
	{
		this.vehicleID = vehicleID;
	}

	public int getVehicleID ()
	{
		return vehicleID;
	}

	public Transform getChaseTarget ()
	{
		return transform;
	}

	public void setActive (bool active)
	{
		if (active)
			spriteRenderer.color = Color.white;
		else
			spriteRenderer.color = new Color (0.6f, 0.6f, 0.6f);
	}

	public void onDeactivateVehicle ()
	{
		stop ();
		stopLine ();
	}

	// as a wheel motor: a negative speed turns the wheels clockwise and drives right
	public void accelerate (float motorSpeed)
	{
		// For example, speed 3 and motorSpeed -1 give an x velocity of 3, so the vehicle moves
		// right. The current y velocity is kept.
		body.velocity = new Vector2 (-motorSpeed * speed, body.velocity.y);
	}

	public void stop ()
	{
		body.velocity = new Vector2 (0, body.velocity.y);
	}

	public virtual void stopLine ()
	{
	}

	public virtual void onDigitalControllerChanged (float x, float y)
	{
	}

	public virtual void onUpDownControllerChanged (float direction)
	{
	}

	public virtual void onCatchButtonPressed ()
	{
	}

	public virtual void onCatchButtonUp ()
	{
	}

	public void onObjectExlopded (int objectID)
	{
		// The catch is released only when the exploded object's ID was among the scene's hooked
		// objects and could be removed.
		if (gameScene.hookedObjects.Remove (objectID))
			onCatchButtonUp ();
	}

	public void addObjective ()
	{
		activeObjectivesCount++;
	}

	public void removeObjective ()
	{
		activeObjectivesCount--;
	}

	public int getActiveObjectivesCount ()
	{
		return activeObjectivesCount;
	}

	public void deleteSelf ()
	{
		// Destroys the parent object and everything under it, not just this component's object.
		Destroy (transform.parent.gameObject);
	}
}
