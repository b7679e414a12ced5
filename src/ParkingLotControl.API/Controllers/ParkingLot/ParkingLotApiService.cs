/*
 * Serves the parking lot endpoints of one account: create, update, list, fetch, delete and a usage
 * count report. Every method takes the account id. Except for create and list, each method first
 * confines the target lot to that account by searching the lots that ListAllAsync returns. Data
 * passes through AutoMapper between the request, service and response view objects. Any exception
 * is logged and returned as a failed result with the exception's short type name and message
 * instead of being thrown.
 */
using AutoMapper;
using Microsoft.Extensions.Logging;
using ParkingLotControl.InternalModels;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Models;

namespace ParkingLotControl.Controllers.ParkingLot;

public class ParkingLotApiService
{
    private readonly IParkingLotService _parkingLotService;
    private readonly IMapper _mapper;
    private readonly ILogger<ParkingLotApiService> _logger;

    public ParkingLotApiService(IParkingLotService parkingLotService, IMapper mapper, ILogger<ParkingLotApiService> logger)
    {
        _parkingLotService = parkingLotService;
        _mapper = mapper;
        _logger = logger;
    }

    public async Task<ResultDataVO<EntityVO<Guid>>> CreateAsync(Guid account, ParkingLotCreateVO parking)
    {
        try
        {
            // The account passed in is set after mapping, so it overrides whatever the mapper put
            // in AccountIdentifier; the same account also goes to CreateParkingLotAsync as its own
            // argument.
            var parkingVO = _mapper.Map<ParkingLotDataVO>(parking);
            parkingVO.AccountIdentifier = account;
            
            return new ResultDataVO<EntityVO<Guid>>
            {
                Data = new EntityVO<Guid>{ Entity = await _parkingLotService.CreateParkingLotAsync(account, parkingVO)},
                Sucessfull = true
            };
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Não foi possivel criar estacionamento conta {AccountGuid}", account);
            
            return new ResultDataVO<EntityVO<Guid>>
            {
                ErrorType = e.GetType().Name,
                MessageError = e.Message,
                Sucessfull = false,
            };
        }
    }
    
    /// <summary>
    /// Replaces the lot's data with the mapped request and returns, as Entity, the Guid that
    /// EditParkingLotByIdentifierAsync gives back.
    /// </summary>
    public async Task<ResultDataVO<EntityVO<Guid>>> UpdateAsync(Guid account, Guid parkingLotId, ParkingLotCreateVO parking)
    {
        try
        {
            // Ownership check: Find returns null when the account has no lot with this id, and
            // ThrowIfNull turns that into an ArgumentNullException, which the catch reports as a
            // failure with ErrorType "ArgumentNullException" before any edit is made.
            ArgumentNullException.ThrowIfNull((await _parkingLotService.ListAllAsync(account)).Find(p => p.IdentifierId == parkingLotId));
            var parkingVO = _mapper.Map<ParkingLotDataVO>(parking);
            parkingVO.AccountIdentifier = account;
            
            return new ResultDataVO<EntityVO<Guid>>
            {
                Data = new EntityVO<Guid>{ Entity = await _parkingLotService.EditParkingLotByIdentifierAsync(parkingLotId, parkingVO)},
                Sucessfull = true
            };
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Não foi possivel atualizar os dados do estacionamento {ParkingLotId} na conta {Account}", parkingLotId, account);
            
            return new ResultDataVO<EntityVO<Guid>>
            {
                ErrorType = e.GetType().Name,
                MessageError = e.Message,
                Sucessfull = false,
            };
        }
    }


    /// <summary>
    /// Returns every lot of the account, mapped to ParkingLotDetailsVO inside a WrapperList.
    /// </summary>
    public async Task<ResultDataVO<WrapperList<ParkingLotDetailsVO>>> GetAllFromAccount(Guid accountId)
    {
        try
        {
            var list = await _parkingLotService.ListAllAsync(accountId);
            
            return new ResultDataVO<WrapperList<ParkingLotDetailsVO>>
            {
                Data = new WrapperList<ParkingLotDetailsVO> {List = _mapper.Map<List<ParkingLotDetailsVO>>(list)},
                Sucessfull = true
            };
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Não foi possível buscar os dados dos estacionamentos da conta {AccountId}", accountId);
            
            return new ResultDataVO<WrapperList<ParkingLotDetailsVO>>
            {
                ErrorType = e.GetType().Name,
                MessageError = e.Message,
                Sucessfull = false,
            };
        }
    }
    
    public async Task<ResultDataVO<ParkingLotDetailsVO>> GetBy(Guid accountId, Guid parkingLotId)
    {
        try
        {
            // Only the account's own lots are searched, so the id of another account's lot is not
            // found; no null check follows here, and success is set whatever the mapping of the
            // Find result returns.
            var parkingLot = (await _parkingLotService.ListAllAsync(accountId)).Find(p => p.IdentifierId == parkingLotId);
            
            return new ResultDataVO<ParkingLotDetailsVO>
            {
                Data = _mapper.Map<ParkingLotDetailsVO>(parkingLot),
                Sucessfull = true
            };
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Não foi possível buscar os dados do estacionamento {ParkingLotId} da conta {AccountId} ",  parkingLotId, accountId);
            
            return new ResultDataVO<ParkingLotDetailsVO>
            {
                ErrorType = e.GetType().Name,
                MessageError = e.Message,
                Sucessfull = false,
            };
        }
    }
    
    public async Task<ResultVO> DeleteAsync(Guid accountId, Guid parkingLotId)
    {
        try
        {
            // Deletion runs only when the lot belongs to the account; a missing or foreign id
            // skips the delete and still returns success, so repeating a delete gives the same
            // answer.
            if ((await _parkingLotService.ListAllAsync(accountId)).Exists(p => p.IdentifierId == parkingLotId))
                await _parkingLotService.DeleteByIdentifierAsync(parkingLotId);
            
            return new ResultVO
            {
                Sucessfull = true
            };
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Não foi possível o estacionamento {ParkingLotId} da conta {AccountId} ", parkingLotId, accountId);
            
            return new ResultVO
            {
                ErrorType = e.GetType().Name,
                MessageError = e.Message,
                Sucessfull = false,
            };
        }
    }

    public async Task<ResultDataVO<ParkingLotCountReport>> GetCounterReport(Guid accountId, Guid parkingLotId)
    {
        try
        {
            // Same ownership check as UpdateAsync, done before the log information is read; both
            // the account id and the lot id are then passed to GetParkingLogInformation.
            ArgumentNullException.ThrowIfNull((await _parkingLotService.ListAllAsync(accountId)).Find(p => p.IdentifierId == parkingLotId));
            var data = await _parkingLotService.GetParkingLogInformation(accountId, parkingLotId);

            // The raw log information is mapped to ParkingLotCountReport for the response.
            return new ResultDataVO<ParkingLotCountReport>
            {
                Data = _mapper.Map<ParkingLotCountReport>(data),
                Sucessfull = true
            };
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Não foi possível buscar informações do uso das vagas do estacionamento {ParkingLotId} da conta {AccountId} ",  parkingLotId, accountId);
            
            return new ResultDataVO<ParkingLotCountReport>
            {
                ErrorType = e.GetType().Name,
                MessageError = e.Message,
                Sucessfull = false,
            };
        } 
    }
}
