using System.Collections.Generic;
using UnityEngine;

// A behaviour animated by modifiers: each advances with the frame's time until it is done.
public class CustomMonoBehaviour : MonoBehaviour {

	private List<BaseModifier> modifiers = new List<BaseModifier> ();

	public void registerModifier (BaseModifier modifier)
	{
		modifiers.Add (modifier);
	}

	public void clearModifiers ()
	{
		modifiers.Clear ();
	}

	public void updateModifiers ()
	{
		modifiers.RemoveAll (modifier => modifier.update (Time.deltaTime));
	}
}
