/*
 * Business-side event holding a kind, person, vehicle and account ids, a limit time and an entry
 * date.
 */
using System;

namespace ParkingLotControl.Shared.Models
{
    public class EventBO
    {
        public EventType EventType { get; set; }
        public Guid PersonId { get; set; }
        public Guid VehicleId { get; set; }
        public Guid AccountId { get; set; }
        public int LimitTime { get; set; }

        public DateTime DateEntry { get; set; }
    }
}
