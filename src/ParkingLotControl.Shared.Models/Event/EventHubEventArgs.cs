/*
 * Event arguments carrying a list of EventBO. The list is kept by reference and exposed as
 * IReadOnlyList, so the caller's list stays live.
 */
using System;
using System.Collections.Generic;

namespace ParkingLotControl.Shared.Models
{
    public class EventHubEventArgs : EventArgs
    {
        readonly List<EventBO> events;

        public EventHubEventArgs(List<EventBO>  events)
        {
            this.events = events;
        }

        public IReadOnlyList<EventBO>  Events => events;

    }
}
