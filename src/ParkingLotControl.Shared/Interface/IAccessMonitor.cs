/*
 * Contract with one awaitable call that takes a parking id and a limit in minutes.
 */
namespace ParkingLotControl.Shared.Interface;

public interface IAccessMonitor
{
    Task TriggerExpiratedDate(int parkingId, int limiTimeInMinutes);
}
