/*
 * Passes EventHubEventArgs from any raiser to every subscribed handler through one weak event
 * source, so a subscription alone does not keep the handler's owner alive.
 */
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Models;
using WeakEvent;

namespace ParkingLotControl.Shared.Utils;

public class EventDataEventHub : IEventDataEventHub
{
    #region Private fields

    private readonly WeakEventSource<EventHubEventArgs> source = new();

    #endregion

    #region IEventDataEventHub implementations

    public void RaiseEvent(object obj, EventHubEventArgs eventHubEvent)
    {
        // obj reaches each handler as its sender argument.
        source.Raise(obj, eventHubEvent);
    }

    public void SubscribeEvent(EventHandler<EventHubEventArgs> handler)
    {
        source.Subscribe(handler);
    }

    public void UnsubscribeEvent(EventHandler<EventHubEventArgs> handler)
    {
        source.Unsubscribe(handler);
    }

    #endregion
}
