/*
 * Access kinds, with None as zero so an unset AccessType reads as None.
 */
namespace ParkingLotControl.Shared.Models
{
    public enum AccessType
    {
        None = 0,
        Entry = 1,
        Exit = 2,
        ManualEntry = 3,
        ManualExit = 4
    }
}
