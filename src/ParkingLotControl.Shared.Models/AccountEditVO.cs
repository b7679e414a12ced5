/*
 * Request body that carries only the account's "active" flag.
 */
using System.Runtime.Serialization;

namespace ParkingLotControl.Shared.Models
{
    [DataContract]
    public class AccountEditVO
    {
        [DataMember(Name = "active")]
        public bool Active { get; set; }
    }
}
