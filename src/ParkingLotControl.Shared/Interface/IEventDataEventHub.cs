/*
 * Publish-subscribe hub for event batches. RaiseEvent hands EventHubEventArgs to handlers
 * registered with SubscribeEvent, which is how WebhookController receives events.
 */
using ParkingLotControl.Shared.Models;

namespace ParkingLotControl.Shared.Interface;

public interface IEventDataEventHub
{
    void RaiseEvent(object obj, EventHubEventArgs eventHubEvent);
    void SubscribeEvent(EventHandler<EventHubEventArgs> handler);
    void UnsubscribeEvent(EventHandler<EventHubEventArgs> handler);
}
