/*
 * Exception raised when a vehicle is already in a spot, with or without the vehicle's id.
 */
namespace ParkingLotControl.Shared.Exceptions;
public class VehicleHasInLotExpection : Exception
{
    public VehicleHasInLotExpection(Guid vehicleId) : base(GetMessage(vehicleId)) {}
    public VehicleHasInLotExpection() : base("O veículo já está em uma vaga") {}
    /// <summary>
    /// The Guid is interpolated in its default hyphenated form.
    /// </summary>
    private static string GetMessage(Guid vehicleId) => $"O veículo {vehicleId} já está em uma vaga";
}
