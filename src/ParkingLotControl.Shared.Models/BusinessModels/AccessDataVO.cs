/*
 * Business form of an access record, inheriting Id and IdentifierId. Its fields mirror AccessVO,
 * but LimitTime is a plain int.
 */
using System;

namespace ParkingLotControl.Shared.Models
{
    public class AccessDataVO: BaseDataVO
    {
        public Guid AccountIdentifierId { get; set; }

        public Guid DriverId { get; set; }
        public Guid PersonIdentifierId { get; set; }
        public Guid VehicleIdentifierId { get; set; }

        public DateTime Date { get; set; }

        public Guid ParkingLotId { get; set; }

        public AccessType AccessType { get; set; }
        public int LimitTime { get; set; }
    }
}
