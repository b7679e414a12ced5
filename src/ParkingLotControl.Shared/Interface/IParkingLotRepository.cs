/*
 * Storage contract for parking lots, addressed by an int id or a Guid identifier. Add and update
 * return both keys, ExistTypeAsync asks whether an account already has a lot of a type, and the
 * used count is raised or lowered by separate calls that take no amount.
 */
using ParkingLotControl.Shared.Models;

namespace ParkingLotControl.Shared.Interface;

public interface IParkingLotRepository
{
    Task<(int Id, Guid IdentifierId)> AddAsync(ParkingLotDataVO parkingLotData);
    Task DecreaseParkingLotUsed(Guid guid);
    Task DeleteByIdentifierIdAsync(Guid guid);
    Task<bool> ExistTypeAsync(Guid accountIdentifier, ParkingLotType type);
    Task<List<ParkingLotDataVO>> GetAllByAcountIdAsync(Guid accountIdentifier);
    Task<ParkingLotDataVO> GetByIdAsync(int id);
    Task<ParkingLotDataVO> GetByIdentifierIdAsync(Guid guid);
    Task<ParkingLotCountDataVO> GetCountParkingLotIdAsync(Guid guid);
    Task IncreaseParkingLotUsed(Guid guid);
    Task<(int Id, Guid IdentifierId)> UpdateAsync(ParkingLotDataVO parkingLotData);
}
