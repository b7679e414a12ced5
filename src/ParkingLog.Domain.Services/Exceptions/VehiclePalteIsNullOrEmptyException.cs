/*
 * Exception with a fixed Portuguese message for a vehicle whose plate is blank.
 */
namespace ParkingLog.Domain.Services.Exceptions;

public sealed class VehiclePalteIsNullOrEmptyException : NullReferenceException
{
    private const string MESSAGE = "O a palca do veículo está em branco";
    public VehiclePalteIsNullOrEmptyException() : base(MESSAGE)
    {}
}
