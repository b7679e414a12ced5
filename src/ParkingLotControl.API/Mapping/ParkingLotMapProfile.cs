/*
 * AutoMapper profile that converts the parking-lot data object to and from the Postgres-layer DTO,
 * and also maps the count, create, details and report models; ReverseMap makes each map work in
 * both directions.
 */
using AutoMapper;
using ParkingLotControl.Infrastructure.Postgres;
using ParkingLotControl.Shared.Models;
namespace ParkingLotControl.Mapping;

public class ParkingLotMapProfile : Profile
{
  public ParkingLotMapProfile()
  {
    CreateMap<ParkingLotDataVO, ParkingLotDto>()
     .ForMember(d => d.Id, map => map.MapFrom(src => src.Id))
     .ForMember(d => d.IdentifierId, map => map.MapFrom(src => src.IdentifierId))
     .ForMember(d => d.TotalParkingLot, map => map.MapFrom(src => src.TotalParkingLot))
     .ForMember(d => d.ParkingLotType, map => map.MapFrom(src => src.ParkingLotType))
     .ForMember(d => d.ParkingLotUsed, map => map.MapFrom(src => src.ParkingLotUsed))
     .ForMember(d => d.LimitTime, map => map.MapFrom(src => src.LimitTime))
     .ReverseMap();

    // The count fields differ in name, so they are mapped explicitly: Total = 50 and Used = 12
    // become TotalParkingLot = 50 and ParkingLotUsed = 12.
    CreateMap<ParkingLotCountDataVO, ParkingLotCountDto>()
      .ForMember(d => d.TotalParkingLot, map => map.MapFrom(src => src.Total))
      .ForMember(d => d.ParkingLotUsed, map => map.MapFrom(src => src.Used))
      .ReverseMap();

    CreateMap<ParkingLotCreateVO, ParkingLotDataVO>()
     .ForMember(d => d.TotalParkingLot, map => map.MapFrom(src => src.TotalParkingLot))
     .ForMember(d => d.ParkingLotType, map => map.MapFrom(src => src.ParkingLotType))
     .ForMember(d => d.LimitTime, map => map.MapFrom(src => src.LimitTime))
     .ReverseMap();

    // These two maps rely on AutoMapper matching members that have identical names.
    CreateMap<ParkingLotDetailsVO, ParkingLotDataVO>().ReverseMap();

    CreateMap<ParkingLotCountReport, ParkingLotCountDataVO>().ReverseMap();
  }
}
