/*
 * Manages accounts through the repository and keeps AccountAccessLock in step with each account's
 * active state. Creating an account registers a semaphore for its Guid, and an edit that flips
 * Active adds or removes that semaphore. Edits change only the Active flag of the stored record.
 */
using Microsoft.Extensions.Logging;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Interface.RulesBusiness;
using ParkingLotControl.Shared.Models;

namespace ParkingLog.Domain.Services;

//comunicação com o banco de dados para a tabela Account
public sealed class AccountService : IAccountService
{
    private readonly IAccountRepository accountRepository;
    private readonly ILogger<AccountService> logger;
    private readonly AccountAccessLock accessLock;

    public AccountService(
        IAccountRepository accountRepository,
        ILogger<AccountService> logger,
        AccountAccessLock accessLock)
    {
        this.accountRepository = accountRepository;
        this.logger = logger;
        this.accessLock = accessLock;
    }
    public async Task<Guid> CreateAccountAsync(AccountDataVO account)
    {
        ArgumentNullException.ThrowIfNull(account);

        var newAccount = await accountRepository.AddAsync(account);
        // A lock is registered for every new account, whatever its Active value, using the Guid in
        // Item2 of the repository result.
        accessLock.Add(newAccount.Item2);
        return newAccount.Item2;
    }

    public async Task<Guid> EditAccountByIdAsync(int id, AccountDataVO account)
    {
        ArgumentNullException.ThrowIfNull(account);

        var oldAccount = await accountRepository.GetByIdAsync(id);

        return await EditAsync(oldAccount, account);
    }

    public async Task<Guid> EditAccountByIdentifierAsync(Guid guid, AccountDataVO account)
    {
        ArgumentNullException.ThrowIfNull(account);

        var oldAccount = await accountRepository.GetByIdentifierIdAsync(guid);

        return await EditAsync(oldAccount, account);
    }

    /// <summary>
    /// Everything in newAccount except Active is ignored. The stored record is updated and its own
    /// IdentifierId is returned.
    /// </summary>
    private async Task<Guid> EditAsync(AccountDataVO oldAccount, AccountDataVO newAccount)
    {
        if (oldAccount is null)
        {
            var messageError = $"Não foi encontrado uma conta com identificador {newAccount.IdentifierId}";
            logger.LogError(messageError);
            throw new InvalidOperationException(messageError);
        }

        bool oldActive = oldAccount.Active;

        oldAccount.Active = newAccount.Active;

        await accountRepository.UpdateAsync(oldAccount);
        // The lock changes only after UpdateAsync completes, so an update that throws leaves the
        // lock as it was.
        AddOrRemoveLocker(oldAccount.IdentifierId, oldActive, newAccount.Active);

        return oldAccount.IdentifierId;
    }

    private void AddOrRemoveLocker(Guid account, bool oldActive, bool newActive)
    {
        // Inactive to active adds a semaphore, active to inactive removes it, and an unchanged
        // flag leaves the lock alone.
        if (!oldActive & newActive)
        {
            accessLock.Add(account);
            return;
        }

        if (oldActive && !newActive)
        {
            accessLock.Remove(account);
        }
    }

    public Task<List<AccountDataVO>> ListAllAsync()
    {
        return accountRepository.GetAllAsync();
    }

    public Task<AccountDataVO> GetByIdentifierAsync(Guid guid)
    {
        return accountRepository.GetByIdentifierIdAsync(guid);
    }

    public Task<bool> IsActive(Guid guid)
    {
        return accountRepository.IsActive(guid);
    }
}
