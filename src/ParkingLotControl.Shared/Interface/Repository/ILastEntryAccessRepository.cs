/*
 * Contract for last-entry records of accesses. A record is added by driver or by vehicle and
 * person, its int? id is looked up the same two ways, it is deleted by id, and a parking lot's
 * events can be listed.
 */
using ParkingLotControl.Shared.Models;

namespace ParkingLotControl.Shared.Interface.Repository;

public interface ILastEntryAccessRepository
{
    Task AddByDriverAsync(int accessId, AccessDataVO accessData);
    Task AddByVehicleAndPersonAsync(int accessId, AccessDataVO accessData);
    Task DeleteByAsync(int id);
    Task<int?> GetByDriverAsync(Guid driver);
    Task<int?> GetByVehicleAndPersonAsync(Guid vehicle, Guid person);
    Task<List<EventBO>> GetByParkingLot(int parkingId);
}
