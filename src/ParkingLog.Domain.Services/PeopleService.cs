/*
 * Manages the people of an account. Every public method first requires the account to exist and
 * throws ArgumentNullException otherwise. Lookups, deletes and the existence check before an
 * update search only that account's list, so a person Guid from another account is treated as
 * absent. Adds and updates share AddOrUpdateAsync, which also sets the account's numeric id.
 */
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
    private readonly IPeopleRepository peopleRepository;

    public PeopleService(IPeopleRepository peopleRepository, IAccountRepository accountRepository)
    {
        this.accountRepository = accountRepository;
        this.peopleRepository = peopleRepository;
    }

    public Task<Guid> AddAsync(Guid accountIdentifier, PersonDataVO person)
    {
        return AddOrUpdateAsync(accountIdentifier, person, false);
    }

    public async Task DeleteAsync(Guid accountIdentifier, Guid personIdentifier)
    {
        ArgumentNullException.ThrowIfNull(await accountRepository.GetByIdentifierIdAsync(accountIdentifier));

        // An unknown person is ignored rather than reported.
        if ((await peopleRepository.GetAllAsync(accountIdentifier)).Exists(p => p.IdentifierId == personIdentifier))
            await peopleRepository.DeleteAsync(personIdentifier);
    }

    public async Task<List<PersonDataVO>> GetAllAsync(Guid accountIdentifier)
    {
        ArgumentNullException.ThrowIfNull(await accountRepository.GetByIdentifierIdAsync(accountIdentifier));

        return await peopleRepository.GetAllAsync(accountIdentifier);
    }

    public async Task<PersonDataVO> GetByIdentifier(Guid accountIdentifier, Guid personIdentifier)
    {
        ArgumentNullException.ThrowIfNull(await accountRepository.GetByIdentifierIdAsync(accountIdentifier));

        // Find returns null when no person matches. The ! only silences the nullable warning and
        // does not prevent a null result.
        return (await peopleRepository.GetAllAsync(accountIdentifier)).Find(p => p.IdentifierId == personIdentifier)!;
    }

    public Task<Guid> UpdateAsync(Guid accountIdentifier, PersonDataVO person)
    {
        return AddOrUpdateAsync(accountIdentifier, person, true);
    }

    private async Task<Guid> AddOrUpdateAsync(Guid accountIdentifier, PersonDataVO person, bool isUpdate)
    {
        var account = await accountRepository.GetByIdentifierIdAsync(accountIdentifier);
        ArgumentNullException.ThrowIfNull(account);

        // The name must contain at least one non-blank character before anything is saved.
        if (string.IsNullOrWhiteSpace(person.Name))
            throw new PersonNameIsNullOrEmptyException();

        person.AccountId = account.Id;
        // An update first requires the person to be in this account's list and throws
        // ArgumentNullException otherwise. AccountId has already been overwritten with the
        // account's numeric id.
        if (isUpdate)
            ArgumentNullException.ThrowIfNull((await peopleRepository.GetAllAsync(accountIdentifier)).Find(p => p.IdentifierId == person.IdentifierId));

        var result = isUpdate ? await peopleRepository.UpdateAsync(person) : await peopleRepository.AddAsync(person);
        return result.Item2;

    }
}
