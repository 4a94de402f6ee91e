/*
 * A lazily created singleton, guarded by a lock, that holds the current Roller and GameScene for
 * other code to reach. Each getter returns null until its matching setter has been called.
 */
using UnityEngine;

public sealed class GameReferencesManager {

	public static GameReferencesManager getInstance
	{
		get
		{
			lock (padlock)
			{
				if (instance == null)
				{
					instance = new GameReferencesManager ();
				}
				return instance;
			}
		}
	}

	private static GameReferencesManager instance = null;
	private static readonly object padlock = new object ();

	private Roller roller;
	private GameScene gameScene;

	public void setRoller (Roller roller)
	{
		this.roller = roller;
	}

	public void setGameScene (GameScene gameScene)
	{
		this.gameScene = gameScene;
	}

	public Roller getRoller ()
	{
		return roller;
	}

	public GameScene getGameScene ()
	{
		return gameScene;
	}
}
