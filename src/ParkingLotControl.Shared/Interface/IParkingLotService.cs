/*
 * Service contract for an account's parking lots. Create, count, list, increase and decrease take
 * the account Guid beside any lot Guid, while delete, edit and lookup go by the lot Guid alone.
 * Create and edit hand back the lot's Guid, and lookup may yield null.
 */
using ParkingLotControl.Shared.Models;

namespace ParkingLotControl.Shared.Interface;

public interface IParkingLotService
{
    Task<Guid> CreateParkingLotAsync(Guid accountIdentifier, ParkingLotDataVO parkingLotVO);
    Task DeleteByIdentifierAsync(Guid guid);
    Task<Guid> EditParkingLotByIdentifierAsync(Guid guid, ParkingLotDataVO parkingLotVO);
    Task<ParkingLotDataVO?> GetByIdentifierAsync(Guid guid);
    Task<ParkingLotCountDataVO> GetParkingLogInformation(Guid accountIdentifier, Guid guid);
    Task<List<ParkingLotDataVO>> ListAllAsync(Guid accountIdentifier);
    Task IncreaseParkingLotUsed(Guid accountIdentifier, Guid guid);
    Task DecreaseParkingLotUsed(Guid accountIdentifier, Guid guid);
}
