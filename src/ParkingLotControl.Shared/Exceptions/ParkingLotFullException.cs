/*
 * Exception signalling that the parking lot is full; it carries no custom message.
 */
namespace ParkingLotControl.Shared.Exceptions;
public class ParkingLotFullException : Exception
{
    public ParkingLotFullException(){}
}
