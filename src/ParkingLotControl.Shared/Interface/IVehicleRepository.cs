/*
 * Storage contract for vehicles. Add and update return the int id with the Guid identifier, reads
 * go by account or vehicle Guid, and PlateRecordedAync answers whether a plate is recorded for an
 * account.
 */
using ParkingLotControl.Shared.Models;

namespace ParkingLotControl.Shared.Interface;

public interface IVehicleRepository
{
    Task<(int Id, Guid VehicleIdentifier)> AddAsync(VehicleDataVO vehicle);
    Task DeleteAsync(Guid identifierId);
    Task<List<VehicleDataVO>> GetAllAsync(Guid accountIdentifier);
    Task<VehicleDataVO> GetByVehicleIdentifierIdAsync(Guid identifierId);
    Task<bool> PlateRecordedAync(Guid accountIdenitifer, string plate);
    Task<(int Id, Guid VehicleIdentifier)> UpdateAsync(VehicleDataVO vehicle);
}
