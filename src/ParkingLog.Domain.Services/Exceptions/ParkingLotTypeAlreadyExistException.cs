/*
 * Exception for a parking lot type that is already registered for an account. One constructor
 * builds a Portuguese message from the account Guid and the type, and the other takes a message
 * from the caller.
 */
using ParkingLotControl.Shared.Models;

namespace ParkingLog.Domain.Services.Exceptions;

public sealed class ParkingLotTypeAlreadyExistException : InvalidOperationException
{
    public ParkingLotTypeAlreadyExistException(Guid accountIdentifier, ParkingLotType parkingLotType) : base(GetMessage(accountIdentifier, parkingLotType))
    { }

    public ParkingLotTypeAlreadyExistException(string message) : base(message)
    { }

    private static string GetMessage(Guid accountIdentifier, ParkingLotType parkingLotType) => $"O tipo {parkingLotType} de vaga já existe para a conta {accountIdentifier}";
}
