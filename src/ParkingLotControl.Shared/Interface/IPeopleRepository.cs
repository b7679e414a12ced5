/*
 * Storage contract for people. Add and update return both the int id and the Guid identifier,
 * while reads and deletes go by Guid.
 */
using ParkingLotControl.Shared.Models;

namespace ParkingLotControl.Shared.Interface;

public interface IPeopleRepository
{
    Task<(int Id, Guid PersonIdentifier)> AddAsync(PersonDataVO person);
    Task DeleteAsync(Guid personIdentifier);
    Task<List<PersonDataVO>> GetAllAsync(Guid accountIdentifier);
    Task<(int Id, Guid PersonIdentifier)> UpdateAsync(PersonDataVO person);
    Task<PersonDataVO> GetPersonByIdentifier(Guid personIdentifier);
}
