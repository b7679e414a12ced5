/*
 * Person view for serialization. The member named "id" carries the Guid Identifier.
 */
using System;
using System.Runtime.Serialization;

namespace ParkingLotControl.Shared.Models
{
    [DataContract]
    public class PersonDetailsVO
    {
        [DataMember(Name="name")]
        public string Name { get; set; }

        [DataMember(Name="id")]
        public Guid Identifier { get; set; }
    }
}
