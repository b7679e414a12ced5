/*
 * Exception for a plate that is already registered. The parameterless constructor uses a generic
 * fixed message, and the other names the plate and the account Guid in Portuguese.
 */
namespace ParkingLog.Domain.Services.Exceptions;

public sealed class VehiclePlateDuplicatedException : NullReferenceException
{
    private const string MESSAGE = "A placa está duplicada";

    public VehiclePlateDuplicatedException() : base(MESSAGE)
    { }

    public VehiclePlateDuplicatedException(string plate, Guid accountIdentifier) : base(GetMessage(plate, accountIdentifier))
    {

    }

    private static string GetMessage(string plate, Guid accountIdentifier) => $"Já existe a placa {plate} cadastra na conta {accountIdentifier}";

}
