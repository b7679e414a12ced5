/*
 * Wraps one value of type T and serializes it under "id".
 */
using System.Runtime.Serialization;

namespace ParkingLotControl.Shared.Models
{
    [DataContract]
    public class EntityVO<T>
    {
        [DataMember(Name = "id")]
        public T Entity { get; set; }
    }
}
