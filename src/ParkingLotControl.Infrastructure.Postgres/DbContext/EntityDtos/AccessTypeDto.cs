/*
 * Enumerates stored access kinds; None is zero, the default value.
 */
namespace ParkingLotControl.Infrastructure.Postgres;

public enum AccessTypeDto
{
    None,
    Entry,
    Exit,
    ManualEntry,
    ManualExit
}
