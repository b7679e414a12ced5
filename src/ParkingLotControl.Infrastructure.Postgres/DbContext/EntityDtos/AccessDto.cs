/*
 * EF entity for one row of the access table. The foreign key ids are always set; the navigation
 * properties stay null unless loaded.
 */
namespace ParkingLotControl.Infrastructure.Postgres;

public class AccessDto : BaseDto
{
    public int VehicleId { get; set; }
    public int PersonId { get; set; }
    public int AccountId { get; set; }
    public DateTime AccessDate { get; set; }
    public AccessTypeDto AccessType { get; set; }

    public PersonDto? Person { get; set; }
    public AccountDto? Account { get; set; }
    public VehicleDto? Vehicle { get; set; }
    /// <summary>
    /// The unique index on last_entry_access.access_id allows at most one last entry per access.
    /// </summary>
    public LastEntryAccessDto? LastEntryAccess { get; set; }
}
