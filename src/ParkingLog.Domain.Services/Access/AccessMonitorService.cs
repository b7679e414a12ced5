/*
 * Finds vehicles in one parking lot whose stay has passed its time limit and reports them. It
 * loads the lot's last entry events and keeps each one whose deadline falls before the current
 * local time. It then raises a single event-hub event carrying all of them, or raises nothing if
 * none expired.
 */
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Interface.Repository;
using ParkingLotControl.Shared.Models;

namespace ParkingLog.Domain.Services.Access;

public class AccessMonitorService : IAccessMonitor
{
    private readonly ILastEntryAccessRepository lastEntryAccessRepository;
    private readonly IEventDataEventHub eventDataEventHub;

    public AccessMonitorService(ILastEntryAccessRepository lastEntryAccessRepository, IEventDataEventHub eventDataEventHub)
    {
        this.lastEntryAccessRepository = lastEntryAccessRepository;
        this.eventDataEventHub = eventDataEventHub;
    }

    public async Task TriggerExpiratedDate(int parkingId, int limiTimeInMinutes)
    {
        DateTime now = DateTime.Now;
        List<EventBO> entries = await lastEntryAccessRepository.GetByParkingLot(parkingId);
        List<EventBO> entriesExpirated = new(entries.Count);

        foreach (EventBO entry in entries)
        {
            // A nonzero LimitTime on the entry overrides the lot default. For example, an entry at
            // 10:00 with LimitTime 0 and a default of 30 minutes expires after 10:30.
            DateTime limitTime = entry.LimitTime!=0? entry.DateEntry.AddMinutes(entry.LimitTime) : entry.DateEntry.AddMinutes(limiTimeInMinutes);
            if (now > limitTime)
            {
                entriesExpirated.Add(entry);
            }
        }

        if (entriesExpirated.Count > 0)
        {
            eventDataEventHub.RaiseEvent(this, new EventHubEventArgs(entriesExpirated));
        }
    }
}
