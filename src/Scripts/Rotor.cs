/*
 * Reverses the hinge motor on every button press and every release. The motor is read into a field
 * in Awake, changed, then assigned back, because JointMotor2D is a value type and the copy has no
 * effect until it is assigned.
 */
using UnityEngine;

public class Rotor : BaseActivatedFeature {

	public HingeJoint2D rotorJoint;

	private JointMotor2D rotorMotor;

	void Awake ()
	{
		rotorMotor = rotorJoint.motor;
	}

	public override void onButtonActivated ()
	{
		alterRotationDirection ();
	}

	public override void onButtonDeactivated ()
	{
		alterRotationDirection ();
	}

	private void alterRotationDirection ()
	{
		rotorMotor.motorSpeed *= -1;
		rotorJoint.motor = rotorMotor;
	}

	public void setRotorSpeed (float speed)
	{
		rotorMotor.motorSpeed = speed;
		rotorJoint.motor = rotorMotor;
	}
}
