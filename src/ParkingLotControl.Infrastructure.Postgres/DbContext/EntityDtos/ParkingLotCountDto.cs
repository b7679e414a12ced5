/*
 * Holds only the two parking lot counts, with no Id or IdentifierId, so it does not derive from
 * BaseDto.
 */
namespace ParkingLotControl.Infrastructure.Postgres;

public class ParkingLotCountDto
{
    public int TotalParkingLot { get; set; }
    public int ParkingLotUsed { get; set; }
}
