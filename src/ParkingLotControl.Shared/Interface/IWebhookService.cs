/*
 * Service contract for webhooks that follows the repository, except that add and update return
 * only the Guid.
 */
using ParkingLotControl.Shared.Models;

namespace ParkingLotControl.Shared.Interface;

public interface IWebhookService
{
    Task<Guid> AddAsync(WebhookDataBO webhook);
    Task DeleteByAsync(Guid id);
    Task<List<WebhookDataBO>> GetAllAsync();
    Task<WebhookDataBO> GetByAsync(Guid id);
    Task<Guid> UpdateAsync(Guid id, WebhookDataBO webhook);
}
