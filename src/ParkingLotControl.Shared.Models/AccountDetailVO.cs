/*
 * Account view for serialization. The member named "id" carries the Guid IdentifierId, not the
 * integer key.
 */
using System;
using System.Runtime.Serialization;

namespace ParkingLotControl.Shared.Models
{
    [DataContract]
    public class AccountDetailVO
    {
        [DataMember(Name="id")]
        public Guid IdentifierId { get; set; }

        [DataMember(Name="active")]
        public bool Active { get; set; }
    }
}
