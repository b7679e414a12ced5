/*
 * Parking lot details extending the create request with the used count and the Guid, serialized as
 * "used" and "id".
 */
using System;
using System.Runtime.Serialization;

namespace ParkingLotControl.Shared.Models
{
    [DataContract]
    public class ParkingLotDetailsVO:ParkingLotCreateVO
    {
        [DataMember(Name = "used")]
        public int ParkingLotUsed { get; set; }
        
        [DataMember(Name="id")]
        public Guid IdentifierId { get; set; }
    }
}
