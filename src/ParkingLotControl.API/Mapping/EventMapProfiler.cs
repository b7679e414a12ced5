/*
 * Registers a two-way AutoMapper map between EventBO and EventApiVO that relies entirely on
 * matching members by name.
 */
using AutoMapper;
using ParkingLotControl.Shared.Models;
using ParkingLotControl.Shared.Models.Api.Event;

namespace ParkingLotControl.Mapping;

public class EventMapProfiler : Profile
{
    public EventMapProfiler()
    {
        CreateMap<EventBO, EventApiVO>().ReverseMap();
    }
}
