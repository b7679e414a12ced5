/*
 * Links a person to a vehicle as a driver and forwards driver lookups and deletions to the driver
 * repository. AddAsync resolves the vehicle Guid and the person Guid to their numeric ids before
 * saving. The remaining methods pass their Guids straight through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Models;
using ParkingLotControl.Shared.Models.RulesBusiness;

namespace ParkingLog.Domain.Services;

public class DriverServices : IDriverService
{
    private readonly IDriverRepository driverRepository;
    private readonly IVehicleRepository vehicleRepository;
    private readonly IPeopleRepository peopleRepository;

    public DriverServices(IDriverRepository driverRepository, 
        IVehicleRepository vehicleRepository, 
        IPeopleRepository peopleRepository)
    {
        this.driverRepository = driverRepository;
        this.vehicleRepository = vehicleRepository;
        this.peopleRepository = peopleRepository;
    }

    public async Task<Guid> AddAsync(DriverDataVO driver)
    {
        // A null result from either lookup throws ArgumentNullException, so a driver is never
        // saved with an unknown vehicle or person.
        var vehicle = await vehicleRepository.GetByVehicleIdentifierIdAsync(driver.VehicleIdentifierId);
        ArgumentNullException.ThrowIfNull(vehicle);

        var person = await peopleRepository.GetPersonByIdentifier(driver.PersonIdentifierId);
        ArgumentNullException.ThrowIfNull(person);
 
        // The numeric ids from the lookups are set on the driver before saving, and the Guid in
        // Item2 of the repository result is returned.
        driver.VehicleId = vehicle.Id;
        driver.PersonId = person.Id;

        var result = await driverRepository.AddAsync(driver);

        return result.Item2;
    }

    public Task DeleteAllDriversFromVehicle(Guid vehicle)
    {
        return driverRepository.DeleteAllDriversFromVehicle(vehicle);
    }

    public Task DeleteAllVehiclesFromDriver(Guid person)
    {
        return driverRepository.DeleteAllVehiclesFromDriver(person);
    }

    public Task DeleteBy(Guid driverId)
    {
        return driverRepository.DeleteBy(driverId);
    }

    public Task DeleteWith(Guid person, Guid vehicle)
    {
        return  driverRepository.DeleteWithAsync(person, vehicle);
    }

    public Task<List<PersonDataVO>> GetAllDriversFromVehicle(Guid vehicle)
    {
        return driverRepository.GetAllDriversFromVehicle(vehicle);
    }

    public Task<List<VehicleDataVO>> GetAllVehiclesFromDriver(Guid person)
    {
        return driverRepository.GetAllVehiclesFromDriver(person);
    }
}
