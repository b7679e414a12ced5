/*
 * AutoMapper profile that maps the person data object to and from the Postgres-layer DTO, the
 * person VO and the details model, each in both directions.
 */
using AutoMapper;
using ParkingLotControl.Infrastructure.Postgres;
using ParkingLotControl.Shared.Models;
namespace ParkingLotControl.Mapping;

public class PeopleMapProfile : Profile
{
  public PeopleMapProfile()
  {
    CreateMap<PersonDataVO, PersonDto>()
      .ForMember(d => d.Id, map => map.MapFrom(scr => scr.Id))
      .ForMember(d => d.IdentifierId, map => map.MapFrom(scr => scr.IdentifierId))
      .ForMember(d => d.AccountId, map => map.MapFrom(scr => scr.AccountId))
      .ForMember(d => d.Name, map => map.MapFrom(scr => scr.Name)).ReverseMap();


    CreateMap<PersonDataVO, PersonVO>().ReverseMap();

    // Identifier and IdentifierId differ in name, so that pair is mapped explicitly; Name would
    // match by name anyway.
    CreateMap<PersonDetailsVO, PersonDataVO>()
      .ForMember(d => d.Name, map => map.MapFrom(scr => scr.Name))
      .ForMember(d => d.IdentifierId, map => map.MapFrom(scr => scr.Identifier)).ReverseMap();

  }
}
