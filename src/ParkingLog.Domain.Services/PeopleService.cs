using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ParkingLog.Domain.Services.Exceptions;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Models;

namespace ParkingLog.Domain.Services;

public class PeopleService : IPeopleService
{
    private readonly IAccountRepository accountRepository;
    private readonly IPeopleRepository peopleService;

    public PeopleService(IPeopleRepository peopleRepository, IAccountRepository accountRepository)
    {
        this.accountRepository = accountRepository;
        this.peopleService = peopleRepository;
    }

    public Task<Guid> AddAsync(Guid accountIdentifier, PersonDataVO person)
    {
        return AddOrUpdateAsync(accountIdentifier, person, false);
    }

    public async Task DeleteAsync(Guid accountIdentifier, Guid personIdentifier)
    {
        ArgumentNullException.ThrowIfNull(await accountRepository.GetByIdentifierIdAsync(accountIdentifier));

        if ((await peopleService.GetAllAsync(accountIdentifier)).Exists(p => p.IdentifierId == personIdentifier))
            await peopleService.DeleteAsync(personIdentifier);
    }

    public async Task<List<PersonDataVO>> GetAllAsync(Guid accountIdentifier)
    {
        ArgumentNullException.ThrowIfNull(await accountRepository.GetByIdentifierIdAsync(accountIdentifier));

        return await peopleService.GetAllAsync(accountIdentifier);
    }

    public async Task<PersonDataVO> GetByIdentifier(Guid accountIdentifier, Guid personIdentifier)
    {
        ArgumentNullException.ThrowIfNull(await accountRepository.GetByIdentifierIdAsync(accountIdentifier));

        return (await peopleService.GetAllAsync(accountIdentifier)).Find(p => p.IdentifierId == personIdentifier)!;
    }

    public Task<Guid> UpdateAsync(Guid accountIdentifier, PersonDataVO person)
    {
        return AddOrUpdateAsync(accountIdentifier, person, true);
    }

    private async Task<Guid> AddOrUpdateAsync(Guid accountIdentifier, PersonDataVO person, bool isUpdate)
    {
        var account = await accountRepository.GetByIdentifierIdAsync(accountIdentifier);
        ArgumentNullException.ThrowIfNull(account);

        if (string.IsNullOrWhiteSpace(person.Name))
            throw new PersonNameIsNullOrEmptyException();

        person.AccountId = account.Id;
        if (isUpdate)
            ArgumentNullException.ThrowIfNull((await peopleService.GetAllAsync(accountIdentifier)).Find(p => p.IdentifierId == person.IdentifierId));

        var result = isUpdate ? await peopleService.UpdateAsync(person) : await peopleService.AddAsync(person);
        return result.Item2;

    }
}
