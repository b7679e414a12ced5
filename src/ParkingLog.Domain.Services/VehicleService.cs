/*
 * Manages the vehicles of an account and keeps plates unique within it. Every public method checks
 * that the account exists first. Lookups and deletes search only that account's vehicles, so a
 * Guid from another account counts as absent. Add and update share AddOrUpdateAsync, which
 * requires a plate and checks for duplicates before setting the account's numeric id and saving.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ParkingLog.Domain.Services.Exceptions;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Models;

namespace ParkingLog.Domain.Services;

public class VehicleService : IVehicleService
{
    private readonly IVehicleRepository vehicleRepository;
    private readonly IAccountRepository accountRepository;

    public VehicleService(IVehicleRepository vehicleRepository,
        IAccountRepository accountRepository)
    {
        this.vehicleRepository = vehicleRepository;
        this.accountRepository = accountRepository;
    }

    public Task<Guid> AddAsync(Guid accountIdentifier, VehicleDataVO vehicle)
    {
        return AddOrUpdateAsync(accountIdentifier, vehicle, false);
    }

    public async Task DeleteAsync(Guid accountIdentifier, Guid identifierId)
    {
        ArgumentNullException.ThrowIfNull(await accountRepository.GetByIdentifierIdAsync(accountIdentifier));

        // A vehicle Guid that is not in this account is ignored, and nothing is deleted.
        if ((await vehicleRepository.GetAllAsync(accountIdentifier)).Exists(v => v.IdentifierId == identifierId))
            await vehicleRepository.DeleteAsync(identifierId);
    }

    public async Task<List<VehicleDataVO>> GetAllAsync(Guid accountIdentifier)
    {
        ArgumentNullException.ThrowIfNull(await accountRepository.GetByIdentifierIdAsync(accountIdentifier));
        return await vehicleRepository.GetAllAsync(accountIdentifier);
    }

    public async Task<VehicleDataVO?> GetByVehicleIdentifierIdAsync(Guid accountIdentifier, Guid identifierId)
    {
        ArgumentNullException.ThrowIfNull(await accountRepository.GetByIdentifierIdAsync(accountIdentifier));
        // Returns null when the vehicle is not in this account.
        return (await vehicleRepository.GetAllAsync(accountIdentifier)).Find(v => v.IdentifierId == identifierId);
    }

    public Task<Guid> UpdateAsync(Guid accountIdentifier, VehicleDataVO vehicle)
    {
        return AddOrUpdateAsync(accountIdentifier, vehicle, true);
    }
    
    private async Task<Guid> AddOrUpdateAsync(Guid accountIdentifier, VehicleDataVO vehicle, bool isUpdate)
    {
        // A null vehicle or a missing account throws ArgumentNullException before any plate rule
        // runs.
        ArgumentNullException.ThrowIfNull(vehicle);

        var account = await accountRepository.GetByIdentifierIdAsync(accountIdentifier);
        ArgumentNullException.ThrowIfNull(account);
        
        await ValidVehicleRules(accountIdentifier, vehicle, isUpdate);

        vehicle.AccountId = account.Id;

        var result = isUpdate ? await vehicleRepository.UpdateAsync(vehicle) : await vehicleRepository.AddAsync(vehicle);
        return result.Item2;
    }

    private async Task ValidVehicleRules(Guid accountIdentifier, VehicleDataVO vehicle, bool isUpdate)
    {
        if (string.IsNullOrWhiteSpace(vehicle.Plate))
            throw new VehiclePalteIsNullOrEmptyException();

        // A new vehicle always goes through the duplicate-plate check.
        if(!isUpdate)
        {
            await HasPlateAsync(accountIdentifier, vehicle);
            return;
        }
     
        // An update requires the vehicle to exist in this account and throws ArgumentNullException
        // otherwise.
        var rec = (await vehicleRepository.GetAllAsync(accountIdentifier)).Find(v => v.IdentifierId == vehicle.IdentifierId);
        ArgumentNullException.ThrowIfNull(rec);
        // Plates are compared ignoring case. A stored "abc1234" and a new "ABC1234" count as
        // equal, so the duplicate check is skipped. Only a changed plate is checked against the
        // account's recorded plates.
        var plateEquals = string.Equals(rec.Plate, vehicle.Plate, StringComparison.OrdinalIgnoreCase);

        if(plateEquals)
            return;

        await HasPlateAsync(accountIdentifier, vehicle);
    }

    private async Task HasPlateAsync(Guid accountIdentifier, VehicleDataVO vehicle)
    {
        // The plate is looked up together with the account Guid. A match throws
        // VehiclePlateDuplicatedException carrying both the plate and the account.
        var hasPlate = await vehicleRepository.PlateRecordedAync(accountIdentifier, vehicle.Plate);
        if(hasPlate)
            throw new VehiclePlateDuplicatedException(vehicle.Plate, accountIdentifier);
    }
}
