/*
 * Business event kinds, using the same values (1, 2) as EventApiType.
 */
namespace ParkingLotControl.Shared.Models
{
    public enum EventType
    {
        Expired = 1,
        
        FullParking = 2 
    }
}
