/// <summary>
/// Reports type ROLLER; activation calls displayController with only the third flag true.
/// </summary>
public class Roller : BaseVehicle {

	public override VehicleType getVehicleType ()
	{
		return VehicleType.ROLLER;
	}

	public override void onVehicleActivated ()
	{
		gameScene.displayController (false, false, true, false);
	}
}
