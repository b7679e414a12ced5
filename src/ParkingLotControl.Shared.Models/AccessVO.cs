/*
 * Wire contract for a parking lot access, serialized under names such as "accountId" and
 * "accessDate". The driver, person and vehicle ids may be missing on input and then stay
 * Guid.Empty. They are written even when empty.
 */
using System;
using System.Runtime.Serialization;

namespace ParkingLotControl.Shared.Models
{
    [DataContract]
    public class AccessVO
    {
        [DataMember(Name = "accountId")]
        public Guid AccountIdentifierId { get; set; }

        [DataMember(Name = "driverId", EmitDefaultValue = true, IsRequired = false)]
        public Guid DriverId { get; set; }

        [DataMember(Name = "personId", EmitDefaultValue = true, IsRequired = false)]
        public Guid PersonIdentifierId { get; set; }

        [DataMember(Name = "vehicleId", EmitDefaultValue = true, IsRequired = false)]
        public Guid VehicleIdentifierId { get; set; }

        [DataMember(Name = "accessDate")]
        public DateTime Date { get; set; }

        [DataMember(Name = "parkingLotId")]
        public Guid ParkingLotId { get; set; }

        [DataMember(Name = "accessType")]
        public AccessType AccessType { get; set; }

        /// <summary>
        /// Nullable, so a missing customLimitTime stays null and is not confused with zero.
        /// </summary>
        [DataMember(Name = "customLimitTime", EmitDefaultValue = true)]
        public int? LimitTime { get; set; }
    }
}
