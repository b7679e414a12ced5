/*
 * Serializable wrapper that puts a List<T> under "list". List stays null until it is assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ParkingLotControl.Shared.Models
{
    [DataContract]
    public sealed class WrapperList<T>
    {
        public WrapperList()
        {
        }

        [DataMember(Name = "list")]
        public List<T> List { get; set; }
    }
}
