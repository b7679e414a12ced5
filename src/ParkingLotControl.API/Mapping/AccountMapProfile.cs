/*
 * Registers AutoMapper maps for accounts. The entity and data object map both ways, and edit and
 * detail objects map in one direction each.
 */
using AutoMapper;
using ParkingLotControl.Infrastructure.Postgres;
using ParkingLotControl.Shared.Models;
namespace ParkingLotControl.Mapping;

public class AccountMapProfile : Profile
{
  public AccountMapProfile()
  {
    // ReverseMap also creates the AccountDto to AccountDataVO map.
    CreateMap<AccountDataVO, AccountDto>().ReverseMap();
    CreateMap<AccountEditVO, AccountDataVO>();
    CreateMap<AccountDataVO, AccountDetailVO>();
  }
}
