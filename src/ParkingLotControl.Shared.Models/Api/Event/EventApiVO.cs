/*
 * API form of an event, serialized under camelCase names. It carries the event kind, a text
 * description, and the person, vehicle and account ids, and unset ids are written as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace ParkingLotControl.Shared.Models.Api.Event
{
    [DataContract]
    public class EventApiVO
    {
        [DataMember(Name="eventType")]
        public EventApiType EventType { get; set; }
        
        [DataMember(Name="description")]
        public string Description { get; set; }
        
        [DataMember(Name="personId", EmitDefaultValue = true)]
        public Guid PersonId { get; set; }
       
        [DataMember(Name="vehicleId", EmitDefaultValue = true)]
        public Guid VehicleId { get; set; }
       
        [DataMember(Name="accountId", EmitDefaultValue = true)]
        public Guid AccountId { get; set; }
    }
}
