/*
 * Count report serialized as "used", "total" and "available". Nothing here derives one from
 * another, and unset counts serialize as 0.
 */
using System.Runtime.Serialization;

namespace ParkingLotControl.Shared.Models
{
    [DataContract]
    public class ParkingLotCountReport
    {
        [DataMember(Name="used")]
        public int Used { get; set; }

        [DataMember(Name="total")]
        public int Total { get; set; }

        [DataMember(Name="available")]
        public int Available { get; set; }
    }
}
