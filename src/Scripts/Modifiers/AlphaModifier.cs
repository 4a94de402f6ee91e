/*
 * Modifier that animates a sprite's alpha. Color is a struct, so apply edits a copy and writes the
 * whole colour back.
 */
using UnityEngine;

public class AlphaModifier : BaseModifier {

	private SpriteRenderer spriteRenderer;

	public AlphaModifier (SpriteRenderer spriteRenderer, float duration, float from, float to) : base (duration, from, to)
	{
		this.spriteRenderer = spriteRenderer;
	}

	protected override void apply (float value)
	{
		Color color = spriteRenderer.color;
		color.a = value;
		spriteRenderer.color = color;
	}
}
