/*
 * Watches the button's slider translation. It calls the feature's activation once when the
 * translation drops to 0.16 or below, and deactivation once when it rises above that.
 */
using UnityEngine;

public class StepButton : MonoBehaviour {

	public SliderJoint2D sliderJoint;
	public BaseActivatedFeature feature;

	private float topAngle;
	private bool pressed = false;

	void Update ()
	{
		if (sliderJoint.jointTranslation <= 0.16f)
		{
			// pressed makes each call fire only on a change, not every frame.
			if (!pressed)
			{
				feature.onButtonActivated ();
				pressed = true;
			}
		}
		else
		{
			if (pressed)
			{
				feature.onButtonDeactivated ();
				pressed = false;
			}
		}
	}

	public void addControlledFeature (BaseActivatedFeature feature)
	{
		this.feature = feature;
	}
}
