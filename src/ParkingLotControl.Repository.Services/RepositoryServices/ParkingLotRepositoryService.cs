/*
 * Manages parking lot records for an account. It uses the generic repository base for add, read,
 * update and delete, and custom SQL for listing per account, checking whether a type already
 * exists, reading counts and raising or lowering the used-space figure. Values cross between
 * ParkingLotDataVO and ParkingLotDto through AutoMapper. Unlike the person and vehicle add
 * methods, no Guid is generated here, so the identifier comes from the mapped input.
 */
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using ParkingLotControl.Infrastructure.Postgres;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Models;

namespace ParkingLotControl.Repository.Services.RepositoryServices;

public class ParkingLotRepositoryService : GenericRepositoryService<ParkingLotDto>, IParkingLotRepository
{
    public ParkingLotRepositoryService(DataBaseService baseService, IMapper mapper)
    : base(baseService, mapper)
    {
    }

    public Task<(int Id, Guid IdentifierId)> AddAsync(ParkingLotDataVO parkingLotData)
    {
        ParkingLotDto dto = mapper.Map<ParkingLotDto>(parkingLotData);
        return base.AddAsync(dto);
    }

    public Task DecreaseParkingLotUsed(Guid guid)
    {
        // Runs a custom statement with the lot's Guid bound to :identifierId; the Task carries no
        // result, so the new used value is not read back.
        return CustomExecuteAsync(PgSql.DecreaseParkingLotUsed, new KeyValuePair<string, object>[] { new(":identifierId", guid) });
    }

    public Task DeleteByIdAsync(int id)
    {
        return DeleteAsync(id);
    }

    public Task DeleteByIdentifierIdAsync(Guid guid)
    {
        return DeleteByIdentifier(guid);
    }

    public async Task<bool> ExistTypeAsync(Guid accountIdentifier, ParkingLotType type)
    {
        int item = await GetOneCustomSql<int>(PgSql.ExistParkingLotTypeInAccount, new KeyValuePair<string, object>[] { new(":accountIdentifierId", accountIdentifier), new(":parkingLotType", type) });
        // The query's single integer is compared with 0, the default for int: a result of 0 gives
        // false and any other value, such as 2, gives true.
        return item != default;
    }

    public async Task<List<ParkingLotDataVO>> GetAllByAcountIdAsync(Guid accountIdentifier)
    {
        List<ParkingLotDto> all = await GetListCustomSql<ParkingLotDto>(PgSql.GetAllParkingLot, new KeyValuePair<string, object>[] { new(":accountIdentifierId", accountIdentifier) });
        return mapper.Map<List<ParkingLotDataVO>>(all);
    }

    public async Task<ParkingLotDataVO> GetByIdAsync(int id)
    {
        ParkingLotDto dto = await base.GetByIdAsNoTracking(id);
        return mapper.Map<ParkingLotDataVO>(dto);
    }

    public async Task<ParkingLotDataVO> GetByIdentifierIdAsync(Guid guid)
    {
        ParkingLotDto dto = await base.GetByIdentifierAsNoTracking(guid);
        return mapper.Map<ParkingLotDataVO>(dto);
    }

    public async Task<ParkingLotCountDataVO> GetCountParkingLotIdAsync(Guid guid)
    {
        ParkingLotCountDto dto = await GetOneCustomSql<ParkingLotCountDto>(PgSql.GetParkingLotCount, new KeyValuePair<string, object>[] { new(":parkingLot", guid) });
        return mapper.Map<ParkingLotCountDataVO>(dto);
    }

    public Task IncreaseParkingLotUsed(Guid guid)
    {
        return CustomExecuteAsync(PgSql.IncreaseParkingLotUsed, new KeyValuePair<string, object>[] { new(":identifierId", guid) });
    }

    public async Task<(int Id, Guid IdentifierId)> UpdateAsync(ParkingLotDataVO parkingLotData)
    {
        ParkingLotDto newEntity = mapper.Map<ParkingLotDto>(parkingLotData);
        // The stored record is loaded by its integer Id rather than the Guid, and only the four
        // fields below are copied from the input before saving.
        ParkingLotDto oldEntity = await base.GetById(newEntity.Id);
        oldEntity.TotalParkingLot = newEntity.TotalParkingLot;
        oldEntity.ParkingLotUsed = newEntity.ParkingLotUsed;
        oldEntity.ParkingLotType = newEntity.ParkingLotType;
        oldEntity.LimitTime = newEntity.LimitTime;
        return await base.UpdateAsync(oldEntity);
    }
}
