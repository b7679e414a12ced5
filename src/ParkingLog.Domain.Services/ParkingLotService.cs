/*
 * Manages an account's parking lots and their occupancy counts. Creating a lot or changing its
 * type enforces one lot per type per account. Edits copy only type, total and limit time, and
 * refuse a total below the spaces in use. IncreaseParkingLotUsed and DecreaseParkingLotUsed read
 * the current counts through GetParkingLogInformation and then ask the repository to change them.
 * Within SaveAccess that read and change run under the account's semaphore.
 */
using ParkingLog.Domain.Services.Exceptions;
using ParkingLotControl.Shared.Exceptions;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Models;

namespace ParkingLog.Domain.Services;

// comunicação com o banco de dados para a tabela ParkingLot
public class ParkingLotService : IParkingLotService
{
    private readonly IParkingLotRepository parkingLotRepository;
    private readonly IAccountRepository accountRepository;
    private readonly IEventDataEventHub eventDataEvent;

    public ParkingLotService(
        IParkingLotRepository parkingLotRepository,
        IAccountRepository accountRepository,
        IEventDataEventHub eventDataEvent
       )
    {
        this.parkingLotRepository = parkingLotRepository;
        this.accountRepository = accountRepository;
        this.eventDataEvent = eventDataEvent;
    }
    public async Task<Guid> CreateParkingLotAsync(Guid accountIdentifier, ParkingLotDataVO parkingLotVO)
    {
        ArgumentNullException.ThrowIfNull(parkingLotVO);

        var account = await accountRepository.GetByIdentifierIdAsync(accountIdentifier);
        // A missing account throws ArgumentNullException before the type check runs.
        ArgumentNullException.ThrowIfNull(account);

        await ValidIfTypeExistInAccount(accountIdentifier, parkingLotVO.ParkingLotType);

        // The account's numeric id from the lookup replaces any AccountId the caller set.
        parkingLotVO.AccountId = account.Id;
        var result = await parkingLotRepository.AddAsync(parkingLotVO);

        return result.Item2;
    }

    public Task DeleteByIdentifierAsync(Guid guid)
    {
        return parkingLotRepository.DeleteByIdentifierIdAsync(guid);
    }

    public async Task<Guid> EditParkingLotByIdAsync(int id, ParkingLotDataVO parkingLotVO)
    {
        var oldParkingLotVO = await parkingLotRepository.GetByIdAsync(id);

        return await EditParkingLot(oldParkingLotVO, parkingLotVO);
    }

    public async Task<Guid> EditParkingLotByIdentifierAsync(Guid guid, ParkingLotDataVO parkingLotVO)
    {
        var oldParkingLotVO = await parkingLotRepository.GetByIdentifierIdAsync(guid);

        return await EditParkingLot(oldParkingLotVO, parkingLotVO);
    }

    public Task<ParkingLotDataVO?> GetByIdentifierAsync(Guid guid)
    {
        return parkingLotRepository.GetByIdentifierIdAsync(guid);
    }

    public async Task<ParkingLotCountDataVO> GetParkingLogInformation(Guid accountIdentifier, Guid guid)
    {
        ArgumentNullException.ThrowIfNull(await accountRepository.GetByIdentifierIdAsync(accountIdentifier));
        var info = await parkingLotRepository.GetCountParkingLotIdAsync(guid);
        // Available is computed here rather than read: Total 50 and Used 48 give 2. The account
        // lookup only requires that the account exists.
        info.Available = info.Total - info.Used;

        return info;
    }

    public Task<List<ParkingLotDataVO>> ListAllAsync(Guid accountIdentifier)
    {
        return parkingLotRepository.GetAllByAcountIdAsync(accountIdentifier);
    }

    private async Task ValidIfTypeExistInAccount(Guid accountIdentifier, ParkingLotType parkingLotType)
    {
        var result = await parkingLotRepository.ExistTypeAsync(accountIdentifier, parkingLotType);

        if (result)
            throw new ParkingLotTypeAlreadyExistException(accountIdentifier, parkingLotType);
    }

    private async Task<Guid> EditParkingLot(ParkingLotDataVO? oldParkingLotVO, ParkingLotDataVO parkingLotVO)
    {
        await ValidConditionalsToEdit(oldParkingLotVO, parkingLotVO);

        // ValidConditionalsToEdit has already thrown if oldParkingLotVO was null, so the ! holds
        // here.
        oldParkingLotVO!.ParkingLotType = parkingLotVO.ParkingLotType;
        oldParkingLotVO.TotalParkingLot = parkingLotVO.TotalParkingLot;
        oldParkingLotVO.LimitTime = parkingLotVO.LimitTime;

        await parkingLotRepository.UpdateAsync(oldParkingLotVO);

        return oldParkingLotVO.IdentifierId;
    }

    private async Task ValidConditionalsToEdit(ParkingLotDataVO? oldParkingLotVO, ParkingLotDataVO parkingLotVO)
    {
        ArgumentNullException.ThrowIfNull(parkingLotVO);
        ArgumentNullException.ThrowIfNull(oldParkingLotVO);

        // Keeping the same type skips the uniqueness check. A changed type is checked against the
        // account Guid carried by the incoming parkingLotVO.
        if (oldParkingLotVO.ParkingLotType != parkingLotVO.ParkingLotType)
        {
            await ValidIfTypeExistInAccount(parkingLotVO.AccountIdentifier, parkingLotVO.ParkingLotType);
        }

        // A total equal to the spaces in use is allowed. With 12 spaces used, a new total of 10
        // throws.
        if (parkingLotVO.TotalParkingLot < oldParkingLotVO.ParkingLotUsed)
        {
            throw new ToTalParkingLotLessThanUsedException();
        }
    }

    /// <summary>
    /// Increamente o estacionamento
    /// </summary>
    public async Task IncreaseParkingLotUsed(Guid accountIdentifier, Guid guid)
    {
        var parkingAvailabily = await GetParkingLogInformation(accountIdentifier, guid);

        // With Total 10 and Used 10, Available is 0 and the entry is refused. AccessService turns
        // this into a FullParking event and a rollback.
        if(parkingAvailabily.Available == 0)
            throw new ParkingLotFullException();

        await parkingLotRepository.IncreaseParkingLotUsed(guid);
    }

    /// <summary>
    /// Decrementa o estacionamento
    /// </summary>
    public async Task DecreaseParkingLotUsed(Guid accountIdentifier, Guid guid)
    {
        var parkingAvailabily = await GetParkingLogInformation(accountIdentifier, guid);

        // At zero the call returns quietly, so an exit without a counted entry does not push Used
        // below zero.
        if(parkingAvailabily.Used == 0)
            return;

        await parkingLotRepository.DecreaseParkingLotUsed(guid);
    }
}
