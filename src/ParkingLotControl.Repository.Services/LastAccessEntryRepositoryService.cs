/*
 * Creates and reads last-entry records that link an account, a parking lot, an access and a
 * driver. To create one, the caller's Guids are first turned into integer Ids through the context,
 * CreateBaseData builds the record, and the base AddAsync saves it. Reads and updates mostly run
 * named SQL from PgSql through Dapper. The driver is found either from its own Guid or from a
 * vehicle and person pair, and the same pair lookup serves both insert and read.
 */
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using ParkingLotControl.Infrastructure.Postgres;
using ParkingLotControl.Shared.Interface.Repository;
using ParkingLotControl.Shared.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ParkingLotControl.Repository.Services
{
    public class LastAccessEntryRepositoryService : GenericRepositoryService<LastEntryAccessDto>, ILastEntryAccessRepository
    {
        public LastAccessEntryRepositoryService(DataBaseService baseService, IMapper mapper) : base(baseService, mapper)
        {
        }

        public async Task AddByDriverAsync(int accessId, AccessDataVO accessData)
        {
            var entity = await CreateBaseData(accessId, accessData);

            // Because the query projects to Id, FirstOrDefaultAsync returns 0 when no driver has
            // that Guid, and the record is then saved with DriverId 0.
            entity.DriverId = await database.Drivers
                .Where(x => x.IdentifierId == accessData.DriverId)
                .Select(x => x.Id)
                .FirstOrDefaultAsync();

            await AddAsync(entity);
        }

        public async Task AddByVehicleAndPersonAsync(int accessId, AccessDataVO accessData)
        {
            var entity = await CreateBaseData(accessId, accessData);

            entity.DriverId = await GetDriverByPersonAndVehicle(accessData.VehicleIdentifierId, accessData.PersonIdentifierId);

            await AddAsync(entity);
        }

        /// <summary>
        /// Account and parking lot Ids fall back to 0 when their Guid matches no row. A fresh
        /// IdentifierId is set here, so AddAsync keeps it rather than generating another.
        /// </summary>
        private async Task<LastEntryAccessDto> CreateBaseData(int accessId, AccessDataVO accessData)
        {
            var accountId = await database.Accounts
                .AsNoTracking()
                .Where(x => x.IdentifierId == accessData.AccountIdentifierId)
                .Select(x => x.Id)
                .FirstOrDefaultAsync();

            var parkingId = await database.ParkingLots
                .AsNoTracking()
                .Where(x => x.IdentifierId == accessData.ParkingLotId)
                .Select(x => x.Id)
                .FirstOrDefaultAsync();

            // SpecifyKind only relabels Date as UTC without shifting its value, so a 14:00 Local
            // date is stored as 14:00 UTC.
            return new LastEntryAccessDto()
            {
                IdentifierId = System.Guid.NewGuid(),
                AccountId = accountId,
                AccessId = accessId,
                ParkingLotId = parkingId,
                LastAccess = System.DateTime.SpecifyKind(accessData.Date, System.DateTimeKind.Utc),
                LimitTime = accessData.LimitTime
            };
        }

        public Task DeleteByAsync(int id)
        {
            return DeleteAsync(id);
        }

        /// <summary>
        /// Returns null when the query yields no row.
        /// </summary>
        public Task<int?> GetByDriverAsync(System.Guid driver)
        {
            return GetOneCustomSql<int?>(PgSql.GetLastEntryByIdentifierDriver, [new KeyValuePair<string, object>(":driverId", driver)]);
        }

        /// <summary>
        /// If no driver matches the pair, driverId is 0 and the search runs for DriverId 0. The
        /// method returns the Id of the first matching record, or null when none matches.
        /// </summary>
        public async Task<int?> GetByVehicleAndPersonAsync(System.Guid vehicle, System.Guid person)
        {
            var driverId = await GetDriverByPersonAndVehicle(vehicle, person);

            return (await database.LastEntryAccessDto.AsNoTracking().FirstOrDefaultAsync(x => x.DriverId == driverId))?.Id;
        }

        /// <summary>
        /// Unlike CreateBaseData, dateTime is passed on with whatever Kind the caller gave it.
        /// </summary>
        public Task UpdateDataAsync(int id, int accessId, System.DateTime dateTime)
        {
            return CustomExecuteAsync(PgSql.UpdateLastEntry, [
                new KeyValuePair<string, object>(":lastEntryId", id),
                new KeyValuePair<string, object>(":access", accessId),
                new KeyValuePair<string, object>(":lastAccess", dateTime)
                ]);
        }

        /// <summary>
        /// Returns 0, the default for int, when the vehicle and person map to no driver.
        /// </summary>
        private Task<int> GetDriverByPersonAndVehicle(System.Guid vehicle, System.Guid person)
        {
            return GetOneCustomSql<int>(PgSql.GetDriverByVehicleAndPerson, [
                new KeyValuePair<string, object>(":person", person),
                new KeyValuePair<string, object>(":vehicle", vehicle),
                ]);
        }

        /// <summary>
        /// parkingId here is the integer Id, not the Guid that AccessDataVO carries for the lot.
        /// </summary>
        public Task<List<EventBO>> GetExpiratedRelations(int parkingId, System.DateTime dateTime)
        {
            return GetListCustomSql<EventBO>(PgSql.GetDataByDateLimit, [
                new KeyValuePair<string, object>(":parkingId", parkingId), 
                new KeyValuePair<string, object>(":dateLimit", dateTime)
                ]);
        }

        public Task<List<EventBO>> GetByParkingLot(int parkingId)
        {
            return GetListCustomSql<EventBO>(PgSql.GetLastEntryDatasByParking, [
                new KeyValuePair<string, object>(":parkingId", parkingId), 
                ]);
        }
    }
}
