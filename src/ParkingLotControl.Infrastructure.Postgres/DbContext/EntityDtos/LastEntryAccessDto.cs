/*
 * EF entity for a driver's last entry. Unique indexes allow one row per driver and one per access.
 * Every foreign key cascades, so deleting the access, account, driver or lot removes it.
 */
namespace ParkingLotControl.Infrastructure.Postgres;

public class LastEntryAccessDto : BaseDto
{
    public DateTime LastAccess { get; set; }
    public int AccountId { get; set; }
    public int DriverId { get; set; }
    public int AccessId { get; set; }
    public int ParkingLotId { get; set; }
    public int LimitTime { get; set; }

    public DriverDto? Driver { get; set; }
    public AccessDto? Access { get; set; }
    public ParkingLotDto? ParkingLot { get; set; }
    public AccountDto? Account { get; set; }
}
