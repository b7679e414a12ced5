/*
 * WebhookVO contract extended with its Guid, serialized under "id".
 */
using System;
using System.Runtime.Serialization;

namespace ParkingLotControl.Shared.Models
{
    [DataContract]
    public class WebhookWithIdentifier:WebhookVO
    {
        [DataMember(Name="id")]
        public Guid IdentifierId { get; set; }
    }
}
