/*
 * EF entity for a vehicle of an account. Plate is required, limited to 15 characters and unique
 * per account.
 */
namespace ParkingLotControl.Infrastructure.Postgres;

public class VehicleDto : BaseDto
{
    public int AccountId { get; set; }
    public string Plate { get; set; } = string.Empty;

    public AccountDto? Account { get; set; }
    public ICollection<AccessDto> Access { get; set; } = new List<AccessDto>();
    public ICollection<ParkingLotSchedulingDto> ParkingLotSchedulings { get; set; } = new List<ParkingLotSchedulingDto>();
}
