/*
 * Component base that keeps a list of modifiers. updateModifiers advances each one by
 * Time.deltaTime and drops those that finish.
 */
using System.Collections.Generic;
using UnityEngine;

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
		// Walking the list backwards lets RemoveAt run without skipping the next modifier.
		for (int i = modifiers.Count - 1; i >= 0; i--)
		{
			if (modifiers [i].update (Time.deltaTime))
				modifiers.RemoveAt (i);
		}
	}
}
