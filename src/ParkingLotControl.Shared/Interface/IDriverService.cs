/*
 * Service counterpart of IDriverRepository with the same operations. Its AddAsync returns only the
 * Guid, and the pair delete is named DeleteWith.
 */
using ParkingLotControl.Shared.Models;
using ParkingLotControl.Shared.Models.RulesBusiness;

namespace ParkingLotControl.Shared.Interface;

public interface IDriverService
{
    Task<Guid> AddAsync(DriverDataVO driver);
    Task DeleteAllDriversFromVehicle(Guid vehicle);
    Task DeleteAllVehiclesFromDriver(Guid person);
    Task DeleteBy(Guid driverId);
    Task DeleteWith(Guid person, Guid vehicle);
    Task<List<PersonDataVO>> GetAllDriversFromVehicle(Guid vehicle);
    Task<List<VehicleDataVO>> GetAllVehiclesFromDriver(Guid person);
}
