/*
 * Vehicle view pairing the plate with its Guid, serialized as "plate" and "identifierId".
 */
using System;
using System.Runtime.Serialization;

namespace ParkingLotControl.Shared.Models
{
    [DataContract]
    public class VehicleDetailVO
    {
        [DataMember(Name="plate")]
        public string Plate { get; set; }
        
        [DataMember(Name="identifierId")]
        public Guid IdentifierId { get; set; }
    }
}
