/// <summary>
/// The animation state of the racing levels' vehicle.
/// </summary>
public enum VehicleStateType
{
    Idle,
    ComeIn
}
