/*
 * Exception with a fixed Portuguese message for a person entity whose name is blank.
 */
namespace ParkingLog.Domain.Services.Exceptions;

public sealed class PersonNameIsNullOrEmptyException : NullReferenceException
{
    private const string MESSAGE = "O nome da entidade pessoa está em branco";
    public PersonNameIsNullOrEmptyException() : base(MESSAGE)
    {

    }
}
