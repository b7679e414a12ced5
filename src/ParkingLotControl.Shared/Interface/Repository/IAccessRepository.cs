/*
 * Access storage contract that adds transaction control, and saves an access either generally or
 * by driver.
 */
using ParkingLotControl.Shared.Models;

namespace ParkingLotControl.Shared.Interface.Repository;

public interface IAccessRepository : ITransacitonRepository
{
    Task<(int Id, Guid IdentifierId)> SaveAsync(AccessDataVO access);
    Task<(int Id, Guid IdentifierId)> SaveByDriverAsync(AccessDataVO access);
}
