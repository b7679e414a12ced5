/*
 * Registers AutoMapper maps for access data. The maps run from the API value object to the data
 * object and from the data object to the EF entity, in one direction only.
 */
using AutoMapper;
using ParkingLotControl.Infrastructure.Postgres;
using ParkingLotControl.Shared.Models;
namespace ParkingLotControl.Mapping;

public class AccessMapProfile : Profile
{
  public AccessMapProfile()
  {
    CreateMap<AccessVO, AccessDataVO>();
    // Members are matched by name, except Date, which becomes the entity's AccessDate.
    CreateMap<AccessDataVO, AccessDto>()
      .ForMember(d => d.AccessDate, map => map.MapFrom(src => src.Date));
  }
}
