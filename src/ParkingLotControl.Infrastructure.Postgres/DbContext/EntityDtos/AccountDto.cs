/*
 * EF entity for an account. Cascading foreign keys make people, vehicles, parking lots, accesses
 * and last entry rows depend on it. The collections start as empty lists, so they are never null.
 */
namespace ParkingLotControl.Infrastructure.Postgres;

public class AccountDto : BaseDto
{
    public bool Active { get; set; }

    public ICollection<AccessDto> Access { get; set; } = new List<AccessDto>();
    public ICollection<LastEntryAccessDto> LastEntryAccess { get; set; } = new List<LastEntryAccessDto>();
    public ICollection<ParkingLotDto> ParkingLot { get; set; } = new List<ParkingLotDto>();
    public ICollection<PersonDto> People { get; set; } = new List<PersonDto>();
    public ICollection<VehicleDto> Vehicles { get; set; } = new List<VehicleDto>();
}
