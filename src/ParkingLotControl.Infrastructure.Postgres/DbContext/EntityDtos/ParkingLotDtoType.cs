/*
 * Stores lot types as short values starting at 1, so the default zero matches no member.
 */
namespace ParkingLotControl.Infrastructure.Postgres;

public enum ParkingLotDtoType : short
{
    Resident = 1,
    Visitant = 2,
    Rotary = 3,
}
