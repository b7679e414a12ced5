/*
 * Exception for an operation attempted on an inactive account; its Portuguese message includes the
 * account Guid.
 */
namespace ParkingLog.Domain.Services.Exceptions;

public class AccountInactiveException : InvalidOperationException
{
    public AccountInactiveException(Guid account) : base(GetMessage(account))
    {
    }

    private static string GetMessage(Guid account) => $"A conta {account} está inativa.";

}
