/*
 * Modifier that animates a UI Image's fillAmount.
 */
using UnityEngine.UI;

public class ImageFillModifier : BaseModifier {

	private Image image;

	public ImageFillModifier (Image image, float duration, float from, float to) : base (duration, from, to)
	{
		this.image = image;
	}

	protected override void apply (float value)
	{
		image.fillAmount = value;
	}
}
