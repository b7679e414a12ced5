/*
 * Parking lot counts (total, used, available) plus the base ids.
 */
namespace ParkingLotControl.Shared.Models
{
    public class ParkingLotCountDataVO: BaseDataVO
    {
        
        public int Total { get; set; }
        public int Used { get; set; }
        public int Available { get; set; }
    }
}
