/*
 * Person request carrying only a name under "name".
 */
using System;
using System.Runtime.Serialization;

namespace ParkingLotControl.Shared.Models
{
    [DataContract]
    public class PersonVO
    {
        [DataMember(Name="name")]
        public String Name { get; set; }
    }
}
