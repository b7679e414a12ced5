/*
 * Parking lot kinds stored as short, with None as the zero default.
 */
namespace ParkingLotControl.Shared.Models
{
    public enum ParkingLotType : short
    {
        None = 0,
        Resident = 1,
        Visitant = 2,
        Rotary = 3,
    }
}
