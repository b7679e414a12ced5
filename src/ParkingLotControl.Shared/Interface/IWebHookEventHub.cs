/*
 * Event hub contract for webhook changes, with one Raise, Subscribe and Unsubscribe trio per kind
 * of change. Add and update events carry the WebhookDataBO in WebhookEventArgs, while delete
 * events carry only the Guid, in WebhookDeleteEventArgs.
 */
using ParkingLotControl.Shared.Models;

namespace ParkingLotControl.Shared.Interface;

public interface IWebHookEventHub
{
    void AddRaise(object obj, Guid id, WebhookDataBO webhookDataBO);
    void AddSubscribe(EventHandler<WebhookEventArgs> eventHandler);
    void AddUnsubscribe(EventHandler<WebhookEventArgs> eventHandler);
    void DeleteRaise(object obj, Guid id);
    void DeleteSubscribe(EventHandler<WebhookDeleteEventArgs> eventHandler);
    void DeleteUnsubscribe(EventHandler<WebhookDeleteEventArgs> eventHandler);
    void UpdateRaise(object obj, Guid id, WebhookDataBO webhookDataBO);
    void UpdateSubscribe(EventHandler<WebhookEventArgs> eventHandler);
    void UpdateUnsubscribe(EventHandler<WebhookEventArgs> eventHandler);
}
