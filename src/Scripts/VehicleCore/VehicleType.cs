/// <summary>
/// Vehicle kinds returned by getVehicleType; ROLLER is the only member.
/// </summary>
public enum VehicleType {
	ROLLER
}
