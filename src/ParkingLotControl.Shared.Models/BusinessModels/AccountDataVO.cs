/*
 * Sealed account model that adds only an active flag to the base ids.
 */
namespace ParkingLotControl.Shared.Models
{
    public sealed class AccountDataVO:BaseDataVO
    {
        public bool Active { get; set; }
        
    }
}
