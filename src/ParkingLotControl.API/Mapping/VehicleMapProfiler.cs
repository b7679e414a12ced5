/*
 * AutoMapper profile that pairs the vehicle data object with its DTO, create model and detail
 * model in both directions, matching members that have identical names.
 */
using AutoMapper;
using ParkingLotControl.Infrastructure.Postgres;
using ParkingLotControl.Shared.Models;
namespace ParkingLotControl.Mapping;

public class VehicleMapProfiler : Profile
{
  public VehicleMapProfiler()
  {
    CreateMap<VehicleDataVO, VehicleDto>().ReverseMap();
    CreateMap<VehicleDataVO, VehicleCreateVO>().ReverseMap();
    CreateMap<VehicleDataVO, VehicleDetailVO>().ReverseMap();
  }
}
