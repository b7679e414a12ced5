/*
 * Keeps vehicle records per account. It adds them with a fresh Guid, deletes and reads them by
 * that Guid, lists an account's vehicles and checks for a recorded plate through custom SQL, and
 * changes a plate. AutoMapper converts between VehicleDataVO and VehicleDto on every path in and
 * out.
 */
using AutoMapper;
using ParkingLotControl.Infrastructure.Postgres;
using System.Data.Common;
using ParkingLotControl.Shared.Models;
using Microsoft.EntityFrameworkCore;
using ParkingLotControl.Shared.Interface;

namespace ParkingLotControl.Repository.Services;

public class VehicleRepositoryService : GenericRepositoryService<VehicleDto>, IVehicleRepository
{
    public VehicleRepositoryService(DataBaseService baseService, IMapper mapper)
    : base(baseService, mapper)
    {
    }

    public Task<(int Id, Guid VehicleIdentifier)> AddAsync(VehicleDataVO vehicle)
    {
        // The Guid is assigned on the caller's object before mapping, so the DTO carries it and
        // the caller can read it back; any identifier supplied is overwritten.
        vehicle.IdentifierId = Guid.NewGuid();
        VehicleDto newEntity = mapper.Map<VehicleDto>(vehicle);
        return base.AddAsync(newEntity);
    }

    public Task DeleteAsync(Guid identifierId)
    {
        return base.DeleteByIdentifier(identifierId);
    }

    public async Task<List<VehicleDataVO>> GetAllAsync(Guid accountIdentifier)
    {
        List<VehicleDto> all = await base.GetListCustomSql<VehicleDto>(PgSql.GetAllVehicle, new KeyValuePair<string, object>[] { new(":accountGuid", accountIdentifier) });
        return mapper.Map<List<VehicleDataVO>>(all);
    }

    public async Task<VehicleDataVO> GetByVehicleIdentifierIdAsync(Guid identifierId)
    {
        VehicleDto dto = await base.GetByIdentifierAsNoTracking(identifierId);
        return mapper.Map<VehicleDataVO>(dto);
    }

    public async Task<bool> PlateRecordedAync(Guid accountIdenitifer, string plate)
    {
        var item = await GetOneCustomSql<int>(PgSql.ExistPlate, new KeyValuePair<string, object>[] { new(":accountGuid", accountIdenitifer), new(":vehiclePlate", plate) });
        // The single integer from the plate query is compared with 0, so 0 means no match and any
        // other value means the plate is already recorded for that account.
        return item != default;
    }

    public async Task<(int Id, Guid VehicleIdentifier)> UpdateAsync(VehicleDataVO vehicle)
    {
        VehicleDto newEntity = mapper.Map<VehicleDto>(vehicle);
        VehicleDto oldEntity = await base.GetByIdentifierAsNoTracking(newEntity.IdentifierId);
        oldEntity.Plate = newEntity.Plate;
        return await base.UpdateAsync(oldEntity);
    }
}
