/*
 * Registers an AutoMapper map from DriverDataVO to DriverDto that names each of the four ID
 * members explicitly, so AutoMapper can build the conversion when this profile is loaded.
 */
using AutoMapper;
using ParkingLotControl.Infrastructure.Postgres;
using ParkingLotControl.Shared.Models.RulesBusiness;

namespace ParkingLotControl.Mapping;

public class DriverMapProfile : Profile
{
    public DriverMapProfile()
    {
        // ReverseMap also registers the opposite direction, from DriverDto back to DriverDataVO.
        CreateMap<DriverDataVO, DriverDto>()
            .ForMember(d => d.IdentifierId, map => map.MapFrom(src => src.IdentifierId))
            .ForMember(d => d.Id, map => map.MapFrom(src => src.Id))
            .ForMember(d => d.VehicleId, map => map.MapFrom(src => src.VehicleId))
            .ForMember(d => d.PersonId, map => map.MapFrom(src => src.PersonId))
            .ReverseMap();
    }
}
