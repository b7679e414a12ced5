/*
 * Wraps IAccountService calls in ResultDataVO envelopes for the account controller, using
 * AutoMapper to map between API models and AccountDataVO. Each method runs its whole body, mapping
 * included, inside a try block. Any exception is logged and turned into a failed result with null
 * Data, the exception message and its type name, instead of propagating. The controller then sends
 * that result as a 400.
 */
using AutoMapper;
using Microsoft.Extensions.Logging;
using ParkingLotControl.InternalModels;
using ParkingLotControl.Shared.Interface.RulesBusiness;
using ParkingLotControl.Shared.Models;

namespace ParkingLotControl.Controllers;

public class AccountApiService(IAccountService accountService, ILogger<AccountApiService> logger, IMapper mapper)
{
    public async Task<ResultDataVO<EntityVO<Guid>>> CreateAsync()
    {
        try
        {
            // New accounts carry no caller data: only Active = true is set before the business
            // service returns the new account's id.
            var id = await accountService.CreateAccountAsync(new AccountDataVO { Active = true });

            return new ResultDataVO<EntityVO<Guid>>
            {
                Data = new() { Entity = id },
                Sucessfull = true
            };
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Falha ao cadastrar conta");
            return new()
            {
                Data = null,
                Sucessfull = false,
                MessageError = ex.Message,
                ErrorType = ex.GetType().Name,
            };
        }
    }
    public async Task<ResultDataVO<EntityVO<Guid>>> UpdateAsync(Guid id, AccountEditVO editVO)
    {
        try
        {
            // editVO is mapped to the business model first, so a mapping failure also ends up in
            // the catch below.
            var account = mapper.Map<AccountDataVO>(editVO);

            var entityId = await accountService.EditAccountByIdentifierAsync(id, account);

            return new ResultDataVO<EntityVO<Guid>>
            {
                Data = new() { Entity = entityId },
                Sucessfull = true
            };
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Falha ao cadastrar conta");
            return new()
            {
                Data = null,
                Sucessfull = false,
                MessageError = ex.Message,
                ErrorType = ex.GetType().Name,
            };
        }
    }

    public async Task<ResultDataVO<WrapperList<AccountDetailVO>>> GetAllAsync()
    {
        try
        {
            var listAccounts = await accountService.ListAllAsync();
            // An empty list from the service maps to an empty list, which gives a successful
            // result whose List is empty rather than a failure.
            var listDetails = mapper.Map<List<AccountDetailVO>>(listAccounts);

            return new ResultDataVO<WrapperList<AccountDetailVO>>
            {
                Data = new WrapperList<AccountDetailVO>() { List = listDetails },
                Sucessfull = true
            };
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Falha ao listar as contas");
            return new()
            {
                Data = null,
                Sucessfull = false,
                MessageError = ex.Message,
                ErrorType = ex.GetType().Name,
            };
        }

    }
}
