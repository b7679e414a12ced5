/*
 * Parking lot creation request, serialized as "type", "limitTime" and "total". If "type" is
 * absent, it reads as None, the zero value.
 */
using System.Runtime.Serialization;

namespace ParkingLotControl.Shared.Models
{
    [DataContract]
    public class ParkingLotCreateVO
    {
        [DataMember(Name = "type")]
        public ParkingLotType ParkingLotType{ get; set; }

        [DataMember(Name = "limitTime")]
        public int LimitTime { get; set; }
        
        [DataMember(Name = "total")]
        public int TotalParkingLot { get; set; }
    }
}
