/*
 * Transaction control contract with begin, commit and rollback, each asynchronous.
 */
namespace ParkingLotControl.Shared.Interface.Repository;

public interface ITransacitonRepository
{
    Task BeginTransaction();
    Task CommitTransaction();
    Task RollbackTransaction();
}
