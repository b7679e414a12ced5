/*
 * Account service contract: create and edit return the account Guid, listing returns every
 * account, and IsActive checks one account by Guid.
 */
using ParkingLotControl.Shared.Models;

namespace ParkingLotControl.Shared.Interface.RulesBusiness;

public interface IAccountService
{
    Task<Guid> CreateAccountAsync(AccountDataVO account);
    Task<Guid> EditAccountByIdentifierAsync(Guid guid, AccountDataVO account);
    Task<List<AccountDataVO>> ListAllAsync();
    Task<bool> IsActive(Guid guid);
}
