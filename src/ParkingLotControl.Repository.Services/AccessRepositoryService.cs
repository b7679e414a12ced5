/*
 * Saves parking access records. Before a save, each record gets a new Guid, a date labelled as UTC
 * and the account's integer id, and the linked person and vehicle are looked up; the entity then
 * goes to the base AddAsync. A transaction field lets callers group several saves, and
 * BeginTransaction must run before CommitTransaction or RollbackTransaction.
 */
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using ParkingLotControl.Infrastructure.Postgres;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Interface.Repository;
using ParkingLotControl.Shared.Models;


namespace ParkingLotControl.Repository.Services;

public class AccessRepositoryService : GenericRepositoryService<AccessDto>, IAccessRepository, ITransacitonRepository
{
    /// <summary>
    /// Set only by BeginTransaction; commit and rollback dispose it but leave the reference in
    /// place.
    /// </summary>
    private IDbContextTransaction? dbTransaction;

    public AccessRepositoryService(DataBaseService baseService, IMapper mapper) : base(baseService, mapper)
    {
    }

    public async Task BeginTransaction()
    {
        dbTransaction = await database.Database.BeginTransactionAsync();
    }


    public async Task CommitTransaction()
    {
        // The null-forgiving operator assumes BeginTransaction ran first; otherwise this throws
        // NullReferenceException.
        await dbTransaction!.CommitAsync();
        await dbTransaction!.DisposeAsync();
    }

    public async Task RollbackTransaction()
    {
        await dbTransaction!.RollbackAsync();
        await dbTransaction!.DisposeAsync();
    }

    public async Task<(int Id, Guid IdentifierId)> SaveAsync(AccessDataVO access)
    {
        var entity = await CreateBaseDatas(access);
        // If no person matches, the access is saved without one; the vehicle lookup below behaves
        // the same way.
        entity.Person = await database.People.FirstOrDefaultAsync(x => x.IdentifierId == access.PersonIdentifierId);
        entity.Vehicle = await database.Vehicles.FirstOrDefaultAsync(x => x.IdentifierId == access.VehicleIdentifierId);

        return await AddAsync(entity);
    }

    public async Task<(int Id, Guid IdentifierId)> SaveByDriverAsync(AccessDataVO access)
    {
        // This lookup is untracked because only PersonId and VehicleId are read. If the driver is
        // missing, the next line throws ArgumentNullException before anything is saved.
        var drivers = await database.Drivers.AsNoTracking().FirstOrDefaultAsync(x => x.IdentifierId == access.DriverId);
        ArgumentNullException.ThrowIfNull(drivers);
        var entity = await CreateBaseDatas(access);
        entity.Person = await database.People.FirstOrDefaultAsync(x => x.Id == drivers.PersonId);
        entity.Vehicle = await database.Vehicles.FirstOrDefaultAsync(x => x.Id == drivers.VehicleId);

        return await AddAsync(entity);
    }

    private async Task<AccessDto> CreateBaseDatas(AccessDataVO access)
    {
        var entity = mapper.Map<AccessDto>(access);
        entity.IdentifierId = Guid.NewGuid();
        // SpecifyKind relabels the value without converting it, so 14:30 Unspecified stays 14:30,
        // now marked UTC.
        entity.AccessDate = DateTime.SpecifyKind(entity.AccessDate, DateTimeKind.Utc);
        entity.AccountId = await GetaccountId(access.AccountIdentifierId);
        return entity;
    }

    private Task<int> GetaccountId(Guid identifierId)
    {
        return GetOneCustomSql<int>(PgSql.GetAccountId,
            [new KeyValuePair<string, object>(":accountId", identifierId)]);
    }
}
