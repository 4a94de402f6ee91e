public class Bin : BaseObject {

	private bool emptied = false;

	// emptied once turned upside down
	void Update ()
	{
		float angle = transform.eulerAngles.z;
		if (angle > 135 && angle < 225)
			emptied = true;
	}

	public bool isEmptied ()
	{
		return emptied;
	}
}
