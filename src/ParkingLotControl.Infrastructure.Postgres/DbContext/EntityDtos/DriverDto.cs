/*
 * EF entity linking one person to one vehicle; deleting either cascades to it.
 */
namespace ParkingLotControl.Infrastructure.Postgres;

public class DriverDto : BaseDto
{
    public int VehicleId { get; set; }
    public int PersonId { get; set; }

    /// <summary>
    /// The unique index on last_entry_access.driver_id allows at most one row here.
    /// </summary>
    public LastEntryAccessDto? LastEntryAccess { get; set; }
    public ICollection<ParkingLotSchedulingDto> ParkingLotSchedulings { get; set; } = new List<ParkingLotSchedulingDto>();
}
