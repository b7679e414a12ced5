/*
 * Business parking lot model. It links to its account by both int AccountId and Guid
 * AccountIdentifier, with capacity, type, used count and limit time.
 */
using System;

namespace ParkingLotControl.Shared.Models
{
    public class ParkingLotDataVO:BaseDataVO
    {
        
        public int AccountId { get; set; }
        public Guid AccountIdentifier { get; set; }
        public int TotalParkingLot { get; set; }
        public ParkingLotType ParkingLotType { get; set; }
        public int ParkingLotUsed { get; set; }
        public int LimitTime { get; set; }
    }
}
