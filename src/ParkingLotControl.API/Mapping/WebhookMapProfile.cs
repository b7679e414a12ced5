/*
 * AutoMapper profile that pairs the webhook data object with its DTO, VO and identifier-bearing
 * model in both directions, matching members by name.
 */
using AutoMapper;
using ParkingLotControl.Infrastructure.Postgres;
using ParkingLotControl.Shared.Models;
namespace ParkingLotControl.Mapping;

public class WebhookMapProfile : Profile
{
  public WebhookMapProfile()
  {
    CreateMap<WebhookDataBO, WebhookDto>().ReverseMap();
    CreateMap<WebhookVO, WebhookDataBO>().ReverseMap();
    CreateMap<WebhookWithIdentifier, WebhookDataBO>().ReverseMap();
  }
}
