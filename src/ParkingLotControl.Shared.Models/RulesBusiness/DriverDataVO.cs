/*
 * Driver model linking a person and a vehicle by both Guid and int ids, on top of the base ids.
 */
using System;

namespace ParkingLotControl.Shared.Models.RulesBusiness
{
    public class DriverDataVO:BaseDataVO
    {
        public Guid PersonIdentifierId { get; set; }
        public Guid VehicleIdentifierId { get; set; }
        public int PersonId { get; set; }
        public int VehicleId { get; set; }
    }
}
