/*
 * Publishes webhook add, update and delete notifications, each kind on its own weak event source,
 * so handlers hear only the kind they subscribed to. Add and update events carry the webhook id
 * with its data; delete events carry only the id.
 */
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Models;
using WeakEvent;

namespace ParkingLotControl.Shared.Utils;

public class WebhookEventHub : IWebHookEventHub
{
    #region Private fields

    /// <summary>
    /// Add and update use the same argument type but stay separate sources, so an add subscriber
    /// never receives updates.
    /// </summary>
    private readonly WeakEventSource<WebhookEventArgs> add = new();
    private readonly WeakEventSource<WebhookEventArgs> update = new();
    private readonly WeakEventSource<WebhookDeleteEventArgs> delete = new();

    #endregion

    #region IWebhookEventHub implementations

    public void AddRaise(object obj, Guid id, WebhookDataBO webhookDataBO)
    {
        add.Raise(obj, new WebhookEventArgs(id, webhookDataBO));
    }

    public void AddSubscribe(EventHandler<WebhookEventArgs> eventHandler)
    {
        add.Subscribe(eventHandler);
    }

    public void AddUnsubscribe(EventHandler<WebhookEventArgs> eventHandler)
    {
        add.Unsubscribe(eventHandler);
    }

    public void DeleteRaise(object obj, Guid id)
    {
        delete.Raise(obj, new WebhookDeleteEventArgs(id));
    }

    public void DeleteSubscribe(EventHandler<WebhookDeleteEventArgs> eventHandler)
    {
        delete.Subscribe(eventHandler);
    }

    public void DeleteUnsubscribe(EventHandler<WebhookDeleteEventArgs> eventHandler)
    {
        delete.Unsubscribe(eventHandler);
    }

    /// <summary>
    /// Each call wraps the id and data in new event args; with no subscribers the raise does
    /// nothing.
    /// </summary>
    public void UpdateRaise(object obj, Guid id, WebhookDataBO webhookDataBO)
    {
        update.Raise(obj, new WebhookEventArgs(id, webhookDataBO));
    }

    public void UpdateSubscribe(EventHandler<WebhookEventArgs> eventHandler)
    {
        update.Subscribe(eventHandler);
    }

    public void UpdateUnsubscribe(EventHandler<WebhookEventArgs> eventHandler)
    {
        update.Unsubscribe(eventHandler);
    }

    #endregion
}
