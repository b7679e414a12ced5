/*
 * Storage contract for webhooks, addressed by Guid. GetAllAsync takes no account, so it lists them
 * without any filter.
 */
using ParkingLotControl.Shared.Models;

namespace ParkingLotControl.Shared.Interface;

public interface IWebhookRepository
{
    Task<(int Id, Guid IdentifierId)> AddAsync(WebhookDataBO webhook);
    Task DeleteByAsync(Guid id);
    Task<List<WebhookDataBO>> GetAllAsync();
    Task<WebhookDataBO> GetByAsync(Guid id);
    Task<(int Id, Guid Identifier)> UpdateAsync(Guid id, WebhookDataBO webhook);
}
