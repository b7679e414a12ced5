/*
 * Person model holding a name and the owning account's int id.
 */
namespace ParkingLotControl.Shared.Models
{
    public class PersonDataVO:BaseDataVO
    {
        public string Name { get; set; }

        public int AccountId { get; set; }
    }
}
