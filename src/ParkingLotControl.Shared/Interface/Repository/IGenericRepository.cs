/*
 * Generic repository contract over TEntity that declares no members.
 */
namespace ParkingLotControl.Shared.Interface.Repository;

public interface IGenericRepository<TEntity>
{
}
