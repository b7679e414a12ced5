/*
 * Base for every table entity: Id is the serial integer key used by foreign keys, and IdentifierId
 * is the separate Guid.
 */
namespace ParkingLotControl.Infrastructure.Postgres;

public abstract class BaseDto
{
    public int Id { get; set; }
    public Guid IdentifierId { get; set; }
}
