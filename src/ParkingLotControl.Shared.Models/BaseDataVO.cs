/*
 * Base for business models: an int Id plus a Guid IdentifierId.
 */
using System;

namespace ParkingLotControl.Shared.Models
{
    public class BaseDataVO
    {
        public int Id { get; set; } 
        public Guid IdentifierId { get; set; }
        
    }
}
