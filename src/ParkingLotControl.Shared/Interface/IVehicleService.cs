/*
 * Service contract for vehicles inside an account. Every call takes the account Guid, writes
 * return the vehicle's Guid, and a single-vehicle lookup may yield null.
 */
using ParkingLotControl.Shared.Models;

namespace ParkingLotControl.Shared.Interface;

public interface IVehicleService
{
    Task<Guid> AddAsync(Guid accountIdentifier, VehicleDataVO vehicle);
    Task DeleteAsync(Guid accountIdentifier, Guid identifierId);
    Task<List<VehicleDataVO>> GetAllAsync(Guid accountIdentifier);
    Task<VehicleDataVO?> GetByVehicleIdentifierIdAsync(Guid accountIdentifier, Guid identifierId);
    Task<Guid> UpdateAsync(Guid accountIdentifier, VehicleDataVO vehicle);
}
