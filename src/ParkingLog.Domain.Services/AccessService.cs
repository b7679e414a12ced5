/*
 * Records vehicle entries and exits for an account. SaveAccess checks that the account is active,
 * takes that account's semaphore from AccountAccessLock, then runs UpdateDatas inside a repository
 * transaction: it adjusts the lot's used count, saves the access row, and keeps one last-entry
 * record per driver or per vehicle-and-person pair. Exit and ManualExit decrement the count and
 * drop the last-entry record, while every other access type increments the count and adds a
 * record. An entry is refused while a last-entry record exists. Because each account has a
 * single-slot semaphore, accesses of one account run one at a time and other accounts are not
 * blocked.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using ParkingLog.Domain.Services.Exceptions;
using ParkingLotControl.Shared.Exceptions;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Interface.Repository;
using ParkingLotControl.Shared.Interface.RulesBusiness;
using ParkingLotControl.Shared.Models;
using Microsoft.Extensions.Logging;

namespace ParkingLog.Domain.Services;

/// <summary>
/// Serviço de autenticidade do tráfego de veiculos
/// Responsável pelo controle de acesso, quem e quando pode
/// entrar ou sair.
/// </summary>
public class AccessService : IAccessService
{
    private readonly IAccessRepository accessRepository;
    private readonly IAccountService accountService;
    private readonly IParkingLotService parkingLotService;
    private readonly ILastEntryAccessRepository lastEntryAccessRepository;
    private readonly AccountAccessLock accessLock;
    private readonly ILogger logger;

    private readonly IEventDataEventHub eventHub;

    public AccessService(IAccessRepository accessRepository,
        IAccountService accountService,
        IParkingLotService parkingLotService,
        ILastEntryAccessRepository lastEntryAccessRepository,
        ILogger<AccessService> logger,
        IEventDataEventHub eventHub,
        AccountAccessLock accessLock
    )
    {
        this.accessRepository = accessRepository;
        this.accountService = accountService;
        this.parkingLotService = parkingLotService;
        this.lastEntryAccessRepository = lastEntryAccessRepository;
        this.accessLock = accessLock;
        this.logger = logger;
        this.eventHub = eventHub;
    }

    public async Task<Guid> SaveAccess(AccessDataVO accessData)
    {
        var access = false;
        try
        {
            if(!(await accountService.IsActive(accessData.AccountIdentifierId)))
            {
                 throw new AccountInactiveException(accessData.AccountIdentifierId);
            }

            // WaitByAsync returns false when the account has no semaphore registered or when the
            // slot stays busy past the default 30000 ms. Both cases surface here as a
            // TimeoutException.
            access = await accessLock.WaitByAsync(accessData.AccountIdentifierId);

            if(!access)
                throw new TimeoutException();

            return await UpdateDatas(accessData);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Falha na transação de acesso na {0}", accessData.AccountIdentifierId);
            throw;
        }
        finally
        {
            // access becomes true only after a successful wait. An inactive account or a timed-out
            // wait therefore never releases a slot it does not hold.
            if(access && accessData.AccountIdentifierId != Guid.Empty)
                accessLock.Release(accessData.AccountIdentifierId);
        }
    }

    /// <summary>
    /// The previous-entry lookup and the duplicate-entry check run before the transaction opens.
    /// Inside the transaction the lot count changes first, then the access row is saved. The
    /// last-entry record comes after the save because it needs the new numeric access id in
    /// result.Item1. Item2, the access Guid, is what SaveAccess returns.
    /// </summary>
    private async Task<Guid> UpdateDatas(AccessDataVO accessData)
    {
        try
        {
            var lastAccessId = await GetLastAccessId(accessData);

            ThrowIfVehicleExistInParkingLot(lastAccessId, accessData);

            await accessRepository.BeginTransaction();
            await UpdatePorkingLotUsed(accessData);

            var result = await TransactionDataAsync(accessData);

            await LastAccessManager(lastAccessId, result.Item1, accessData);

            await accessRepository.CommitTransaction();

            return result.Item2;
        }
        catch(ParkingLotFullException)
        {
            // A full lot, thrown by IncreaseParkingLotUsed, is announced as a FullParking event
            // for the account before the rollback and rethrow.
            eventHub.RaiseEvent(this,
                new EventHubEventArgs([new EventBO()
                {
                    AccountId = accessData.AccountIdentifierId,
                    EventType = EventType.FullParking
                }]));

            await accessRepository.RollbackTransaction();
            throw;
        }
        catch (Exception)
        {
            await accessRepository.RollbackTransaction();
            throw;
        }

    }

    /// <summary>
    /// Responsável por gerenciar o registros do ultimo acesso de um cliente
    /// </summary>
    private async Task LastAccessManager(int? lastAccessId, int accessId, AccessDataVO accessDataVO)
    {
        /// se for uma saída
        if (accessDataVO.AccessType == AccessType.Exit || accessDataVO.AccessType == AccessType.ManualExit)
        {
            // An exit with no last-entry record deletes nothing, but the exit row is still saved
            // and the count is still decremented.
            if (lastAccessId != null)
            {
                //deleta o registro de acesso
                await lastEntryAccessRepository.DeleteByAsync(lastAccessId.Value);
            }

            return;
        }

        // Any type that is not an exit, ManualEntry included, adds a last-entry record keyed by
        // the new access id.
        await AddLastAccess(accessId, accessDataVO);
    }

    private static void ThrowIfVehicleExistInParkingLot(int? lastAccessId, AccessDataVO accessDataVO)
    {
        // se não tiver registro anterior, fluxo continua
        if (lastAccessId is null)
            return;

        //se tem e foi encontrado, e é uma entrada, então lança a expecção
        if (lastAccessId.HasValue)
        {
            // Only entry types are refused when a record exists. An exit with a record is the
            // normal path.
            if (accessDataVO.AccessType == AccessType.Entry || accessDataVO.AccessType == AccessType.ManualEntry)
                throw new VehicleHasInLotExpection(accessDataVO.VehicleIdentifierId);
        }
    }

    private Task AddLastAccess(int accessId, AccessDataVO accessDataVO)
    {
        // A DriverId of Guid.Empty selects the vehicle-and-person key. GetLastAccessId,
        // AddLastAccess and TransactionDataAsync all apply this same test, so a record is written
        // and read under the same key.
        if (accessDataVO.DriverId != Guid.Empty)
            return lastEntryAccessRepository.AddByDriverAsync(accessId, accessDataVO);

        return lastEntryAccessRepository.AddByVehicleAndPersonAsync(accessId, accessDataVO);
    }

    private Task<int?> GetLastAccessId(AccessDataVO accessDataVO)
    {
        if (accessDataVO.DriverId != Guid.Empty)
            return lastEntryAccessRepository.GetByDriverAsync(accessDataVO.DriverId);

        return lastEntryAccessRepository.GetByVehicleAndPersonAsync(accessDataVO.VehicleIdentifierId, accessDataVO.PersonIdentifierId);
    }

    private Task UpdatePorkingLotUsed(AccessDataVO accessData)
    {
        // Anything other than Exit or ManualExit counts as taking a space.
        if (accessData.AccessType != AccessType.Exit && accessData.AccessType != AccessType.ManualExit)
            return parkingLotService.IncreaseParkingLotUsed(accessData.AccountIdentifierId, accessData.ParkingLotId);

        return parkingLotService.DecreaseParkingLotUsed(accessData.AccountIdentifierId, accessData.ParkingLotId);

    }

    private async Task<(int, Guid)> TransactionDataAsync(AccessDataVO accessData)
    {
        if (accessData.DriverId == Guid.Empty)
            return await accessRepository.SaveAsync(accessData);
        else
            return await accessRepository.SaveByDriverAsync(accessData);
    }
}

/// <summary>
/// Classe para travar os acessos simultâneos dentro de uma conta específica
/// </summary>
public class AccountAccessLock
{
    /// <summary>
    /// Wait in milliseconds, 30 seconds, used when a caller passes no timeout.
    /// </summary>
    private const int DEFAULT_WAITING = 30000;
    /// <summary>
    /// One semaphore per account Guid, each with initial count 1, so an account has at most one
    /// holder at a time.
    /// </summary>
    readonly ConcurrentDictionary<Guid, SemaphoreSlim> lockers = new ();

    /// <summary>
    /// Adiciona uma nova Conta a lista de concorrentes
    /// </summary>
    /// <param name="account"></param>
    public void Add(Guid account)
    {
        // TryAdd keeps the existing semaphore when the account is already present, so a second Add
        // does not reset a held lock.
        lockers.TryAdd(account, new SemaphoreSlim(1));
    }

    public void Remove(Guid account)
    {
        // Removing discards the semaphore. Callers already waiting keep their reference, but a
        // later Release finds no entry and does nothing.
        lockers.TryRemove(account, out var _);
    }

    public async Task<bool> WaitByAsync(Guid account, int waiting = DEFAULT_WAITING)
    {
        // Returns true when the slot was obtained within the wait, and false on timeout.
        if (lockers.TryGetValue(account, out SemaphoreSlim? lockObject))
        {
            return await lockObject.WaitAsync(waiting);
        }

        return false;
    }

    public void Release(Guid account)
    {
        if (lockers.TryGetValue(account, out SemaphoreSlim? lockObject))
        {
            lockObject.Release();
        }
    }
}
