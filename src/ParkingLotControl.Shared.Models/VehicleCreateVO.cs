/*
 * Vehicle creation request carrying only the plate under "plate".
 */
using System.Runtime.Serialization;

namespace ParkingLotControl.Shared.Models
{
    [DataContract]
    public class VehicleCreateVO
    {
        [DataMember(Name="plate")]
        public string Plate { get; set; }
    }
}
