/*
 * EF entity for an account's parking lot of one type. A unique constraint on account and type
 * allows one lot per type per account. ParkingLotUsed defaults to 0 in the database.
 */
namespace ParkingLotControl.Infrastructure.Postgres;

public class ParkingLotDto : BaseDto
{
    public int AccountId { get; set; }
    public int TotalParkingLot { get; set; }
    public int ParkingLotUsed { get; set; }
    public ParkingLotDtoType ParkingLotType { get; set; }
    public int LimitTime { get; set; }

    public AccountDto? Account { get; set; }
    public ICollection<LastEntryAccessDto> LastEntryAccesses { get; set; } = new List<LastEntryAccessDto>();
    public ICollection<ParkingLotSchedulingDto> ParkingLotSchedulings { get; set; } = new List<ParkingLotSchedulingDto>();
}
