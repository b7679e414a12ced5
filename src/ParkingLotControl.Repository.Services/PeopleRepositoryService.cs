/*
 * Stores, reads, renames and deletes people through the generic repository base, converting
 * between PersonDataVO and PersonDto with AutoMapper. Writes assign or look up the Guid
 * identifier, and account-wide listing runs a custom SQL query keyed by the account identifier.
 */
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using ParkingLotControl.Infrastructure.Postgres;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Models;

namespace ParkingLotControl.Repository.Services;

public class PeopleRepositoryService : GenericRepositoryService<PersonDto>, IPeopleRepository
{
    public PeopleRepositoryService(DataBaseService baseService, IMapper mapper)
    : base(baseService, mapper)
    {
    }

    public Task<(int Id, Guid PersonIdentifier)> AddAsync(PersonDataVO person)
    {
        // The Guid is set on the caller's object before mapping, so the DTO carries it and the
        // caller also sees the new identifier; any identifier passed in is replaced.
        person.IdentifierId = Guid.NewGuid();
        PersonDto dto = mapper.Map<PersonDto>(person);
        return base.AddAsync(dto);
    }

    public Task DeleteAsync(Guid personIdentifier)
    {
        return base.DeleteByIdentifier(personIdentifier);
    }

    public async Task<List<PersonDataVO>> GetAllAsync(Guid accountIdentifier)
    {
        var listPEeople = await base.GetListCustomSql<PersonDto>(PgSql.GetAllPersonData, new KeyValuePair<string, object>[] { new(":accountIdentifier", accountIdentifier) });
        return mapper.Map<List<PersonDataVO>>(listPEeople);
    }

    public async Task<(int Id, Guid PersonIdentifier)> UpdateAsync(PersonDataVO person)
    {
        PersonDto newEntity = mapper.Map<PersonDto>(person);
        PersonDto oldEntity = await base.GetByIdentifierAsNoTracking(newEntity.IdentifierId);
        // Only Name is copied onto the stored record, so every other field in the incoming person
        // is ignored.
        oldEntity.Name = newEntity.Name;
        return await base.UpdateAsync(oldEntity);
    }

    public async Task<PersonDataVO> GetPersonByIdentifier(Guid personIdentifier)
    {
        PersonDto dto = await base.GetByIdentifierAsNoTracking(personIdentifier);
        return mapper.Map<PersonDataVO>(dto);
    }
}
