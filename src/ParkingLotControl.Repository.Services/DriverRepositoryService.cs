/*
 * Manages driver records that link a person to a vehicle. The generic base handles adding and
 * deleting by identifier, and custom SQL statements handle bulk deletes and listings. Public
 * methods take Guid identifiers. DeleteWithAsync first turns the person and vehicle Guids into
 * integer ids with two queries, then deletes the pairing by those ids. The listing methods return
 * linked people or vehicles as value objects.
 */
using AutoMapper;
using ParkingLotControl.Infrastructure.Postgres;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Models;
using ParkingLotControl.Shared.Models.RulesBusiness;

namespace ParkingLotControl.Repository.Services
{
    public class DriverRepositoryService : GenericRepositoryService<DriverDto>, IDriverRepository
    {
        public DriverRepositoryService(DataBaseService baseService, IMapper mapper) : base(baseService, mapper)
        {
        }

        public Task<(int Id, Guid IdentifierId)> AddAsync(DriverDataVO driver)
        {
            // Overwrites any identifier already on the passed object before mapping.
            driver.IdentifierId = Guid.NewGuid();
            var entity = mapper.Map<DriverDto>(driver);
            return AddAsync(entity);
        }

        public Task DeleteAllDriversFromVehicle(Guid vehicle)
        {
            // Deletes by the vehicle's Guid directly in SQL, with no lookup of its integer id
            // first.
            return CustomExecuteAsync(PgSql.DeleteDriverByVehicle,
                [new KeyValuePair<string, object>(":vehicleIdentifierId", vehicle)]);
        }

        public Task DeleteAllVehiclesFromDriver(Guid person)
        {
            return CustomExecuteAsync(PgSql.DeleteDriversDataByPerson,
                [new KeyValuePair<string, object>(":personIdentifierId", person)]);
        }

        public Task DeleteBy(Guid driverId)
        {
            return DeleteByIdentifier(driverId);
        }

        public async Task DeleteWithAsync(Guid person, Guid vehicle)
        {
            // The two lookups run one after another, and their integer results become the
            // parameters of the delete below.
            var personId = await GetOneCustomSql<int>(PgSql.GetPersonId,
                [new KeyValuePair<string, object>(":personId", person)]);
            var vehicleId = await GetOneCustomSql<int>(PgSql.GetVehicleId,
                [new KeyValuePair<string, object>(":vehicleId", vehicle)]);

            await CustomExecuteAsync(PgSql.DeleteDriverByPersonVehicleId,
                [
                    new KeyValuePair<string, object>(":personId", personId),
                    new KeyValuePair<string, object>(":vehicleId", vehicleId)
                ]);
        }

        public Task<List<PersonDataVO>> GetAllDriversFromVehicle(Guid vehicle)
        {
            return GetListCustomSql<PersonDataVO>(PgSql.GetAllDriversFromVehicle,
                [new KeyValuePair<string, object>(":vehicleIdentifierId", vehicle)]);
        }

        public Task<List<VehicleDataVO>> GetAllVehiclesFromDriver(Guid person)
        {
            return GetListCustomSql<VehicleDataVO>(PgSql.GetAllVehicleFromDriver,
                [new KeyValuePair<string, object>(":personIdentifierId", person)]);
        }
    }
}
