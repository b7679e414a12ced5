/*
 * Account storage contract. Add and update return both the integer Id and the Guid IdentifierId
 * that every BaseDto row carries. Lookups go by either key, and IsActive takes the Guid.
 */
using ParkingLotControl.Shared.Models;

namespace ParkingLotControl.Shared.Interface;

public interface IAccountRepository
{
    Task<(int Id, Guid IdentifierId)> AddAsync(AccountDataVO accountDataVO);
    Task<List<AccountDataVO>> GetAllAsync();
    Task<AccountDataVO> GetByIdAsync(int id);
    Task<AccountDataVO> GetByIdentifierIdAsync(Guid guid);
    Task<bool> IsActive(Guid guid);
    Task<(int Id, Guid IdentifierId)> UpdateAsync(AccountDataVO accountDataVO);
}
