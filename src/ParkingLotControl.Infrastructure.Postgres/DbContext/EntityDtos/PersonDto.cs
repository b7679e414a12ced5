/*
 * EF entity for a person of an account. Name is required and limited to 400 characters.
 */
namespace ParkingLotControl.Infrastructure.Postgres;

public class PersonDto : BaseDto
{
    public int AccountId { get; set; }
    public string Name { get; set; } = string.Empty;

    public AccountDto? Account { get; set; }
    public ICollection<AccessDto> Access { get; set; } = new List<AccessDto>();
}
