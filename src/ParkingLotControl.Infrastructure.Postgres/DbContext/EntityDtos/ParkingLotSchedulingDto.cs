/*
 * EF entity for a scheduling that references a driver, a parking lot and a vehicle. It is deleted
 * with any of them through cascading foreign keys.
 */
namespace ParkingLotControl.Infrastructure.Postgres;

public class ParkingLotSchedulingDto : BaseDto
{
    public DateTime BeginDate { get; set; }
    public DateTime EndDate { get; set; }
    public int DriverId { get; set; }
    public int ParkingLotId { get; set; }
    public int VehicleId { get; set; }

    public DriverDto? Driver { get; set; }
    public ParkingLotDto? ParkingLot { get; set; }
    public VehicleDto? Vehicle { get; set; }
}
