/*
 * Sits between the webhook endpoints and IWebhookService, mapping WebhookVO to WebhookDataBO on
 * the way in and business results back to API models on the way out. Results are wrapped in
 * ResultDataVO or ResultVO. No method lets an exception escape: each one catches any Exception,
 * logs it along with the webhook id when there is one, and returns an envelope with Sucessfull
 * false, the message and the exception type name.
 */
using AutoMapper;
using Microsoft.Extensions.Logging;
using ParkingLotControl.InternalModels;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Models;

namespace ParkingLotControl.Controllers.Webhook;

public class WebhookApiService(IWebhookService webhookService, IMapper mapper, ILogger<WebhookApiService> logger)
{
    public async Task<ResultDataVO<EntityVO<Guid>>> AddAsync(WebhookVO webhook)
    {
        try
        {
            // The service call is awaited inside the object initializer, so if it throws, no
            // success envelope is built and control goes straight to the catch.
            return new ResultDataVO<EntityVO<Guid>>
            {
                Data = new()
                {
                    Entity = await webhookService.AddAsync(mapper.Map<WebhookDataBO>(webhook))
                },
                Sucessfull = true
            };
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Falha ao criar webhook.");
            return new()
            {
                Data = null,
                MessageError = ex.Message,
                ErrorType = ex.GetType().Name,
                Sucessfull = false
            };
        }
    }

    public async Task<ResultDataVO<EntityVO<Guid>>> UpdateAsync(Guid id, WebhookVO webhook)
    {
        try
        {
            return new ResultDataVO<EntityVO<Guid>>
            {
                Data = new()
                {
                    Entity = await webhookService.UpdateAsync(id, mapper.Map<WebhookDataBO>(webhook))
                },
                Sucessfull = true
            };
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Falha ao atualizar webhook {Id}.", id);
            return new()
            {
                Data = null,
                MessageError = ex.Message,
                ErrorType = ex.GetType().Name,
                Sucessfull = false
            };
        }
    }

    public async Task<ResultDataVO<WebhookVO>> GetByAsync(Guid id)
    {
        try
        {
            return new ResultDataVO<WebhookVO>
            {
                Data = mapper.Map<WebhookVO>(await webhookService.GetByAsync(id)),
                Sucessfull = true
            };
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Falha ao buscar webhook {Id}.", id);
            return new()
            {
                Data = null,
                MessageError = ex.Message,
                ErrorType = ex.GetType().Name,
                Sucessfull = false
            };
        }
    }

    public async Task<ResultDataVO<WrapperList<WebhookWithIdentifier>>> GetAllAsync()
    {
        try
        {
            return new ResultDataVO<WrapperList<WebhookWithIdentifier>>
            {
                Data = new()
                {
                    List = mapper.Map<List<WebhookWithIdentifier>>(await webhookService.GetAllAsync())
                },
                Sucessfull = true
            };
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Falha ao buscar webhooks.");
            return new()
            {
                Data = null,
                MessageError = ex.Message,
                ErrorType = ex.GetType().Name,
                Sucessfull = false
            };
        }
    }

    /// <summary>
    /// Returns the plain ResultVO, since a delete has no data to send back.
    /// </summary>
    public async Task<ResultVO> DeleteAsync(Guid id)
    {
        try
        {
            await webhookService.DeleteByAsync(id);
            return new()
            {
                Sucessfull = true
            };
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Falha ao remover webhook {Id}.", id);
            return new()
            {
                MessageError = ex.Message,
                ErrorType = ex.GetType().Name,
                Sucessfull = false
            };
        }
    }
}
