/*
 * Contract for saving access data; the save returns a Guid.
 */
using ParkingLotControl.Shared.Models;

namespace ParkingLotControl.Shared.Interface;

public interface IAccessService
{
    Task<Guid> SaveAccess(AccessDataVO accessData);
}
