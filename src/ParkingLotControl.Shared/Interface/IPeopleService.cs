/*
 * Service contract for people inside an account. Every call takes the account Guid, and writes
 * return the person's Guid rather than the int id.
 */
using ParkingLotControl.Shared.Models;

namespace ParkingLotControl.Shared.Interface;

public interface IPeopleService
{
    Task<Guid> AddAsync(Guid accountIdentifier, PersonDataVO person);
    Task DeleteAsync(Guid accountIdentifier, Guid personIdentifier);
    Task<List<PersonDataVO>> GetAllAsync(Guid accountIdentifier);
    Task<PersonDataVO> GetByIdentifier(Guid accountIdentifier, Guid personIdentifier);
    Task<Guid> UpdateAsync(Guid accountIdentifier, PersonDataVO person);
}
