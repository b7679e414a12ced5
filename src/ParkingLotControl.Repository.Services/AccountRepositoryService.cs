/*
 * Maps account value objects to and from AccountDto and leaves storage to the generic repository
 * base. New accounts get a Guid before mapping. Reads use no-tracking lookups or a custom SQL
 * listing, and updates copy only the Active flag onto the tracked entity.
 */
using AutoMapper;
using ParkingLotControl.Infrastructure.Postgres;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Models;

namespace ParkingLotControl.Repository.Services;

public class AccountRepositoryService : GenericRepositoryService<AccountDto>, IAccountRepository
{
    public AccountRepositoryService(DataBaseService baseService, IMapper mapper) : base(baseService, mapper)
    {
    }

    public Task<(int Id, Guid IdentifierId)> AddAsync(AccountDataVO accountDataVO)
    {
        // This overwrites any identifier the caller already set on the passed object, and the
        // caller's object keeps the change.
        accountDataVO.IdentifierId = Guid.NewGuid();
        var entity = mapper.Map<AccountDto>(accountDataVO);
        return AddAsync(entity);
    }

    public async Task<List<AccountDataVO>> GetAllAsync()
    {
        var dtos = await GetListCustomSql<AccountDto>(PgSql.GetAllAccount);

        return mapper.Map<List<AccountDataVO>>(dtos);
    }

    public async Task<AccountDataVO> GetByIdAsync(int id)
    {
        var dto = await GetByIdAsNoTracking(id);
        return mapper.Map<AccountDataVO>(dto);
    }

    public async Task<AccountDataVO> GetByIdentifierIdAsync(Guid guid)
    {
        var dto = await GetByIdentifierAsNoTracking(guid);
        return mapper.Map<AccountDataVO>(dto);
    }

    public async Task<bool> IsActive(Guid guid)
    {
        var account = await GetByIdentifierAsNoTracking(guid);

        // An unknown identifier gives a null account, which reads as inactive.
        return account?.Active ?? false;
    }

    public async Task<(int Id, Guid IdentifierId)> UpdateAsync(AccountDataVO accountDataVO)
    {
        var newEntity = mapper.Map<AccountDto>(accountDataVO);
        // Only Active is copied from the incoming data onto the loaded entity; all other stored
        // fields keep their values.
        var entity = await GetById(newEntity.Id);
        entity.Active = newEntity.Active;

        return await UpdateAsync(entity);
    }
}
