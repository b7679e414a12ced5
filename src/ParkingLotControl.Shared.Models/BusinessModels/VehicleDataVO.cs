/*
 * Vehicle model holding a plate and the owning account's int id.
 */
namespace ParkingLotControl.Shared.Models
{
    public class VehicleDataVO:BaseDataVO
    {
        public int AccountId { get; set; }
        public string Plate { get; set; }
    }
}
