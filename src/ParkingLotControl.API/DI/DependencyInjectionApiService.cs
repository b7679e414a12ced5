/*
 * Registers the seven API service classes with the container as scoped, so each scope (each
 * request) gets its own instance, and returns the same collection so startup can chain this call
 * with other registrations.
 */
using ParkingLotControl.Controllers;
using ParkingLotControl.Controllers.Access;
using ParkingLotControl.Controllers.Driver;
using ParkingLotControl.Controllers.ParkingLot;
using ParkingLotControl.Controllers.People;
using ParkingLotControl.Controllers.Vehicle;
using ParkingLotControl.Controllers.Webhook;

namespace ParkingLotControl.DI;

public static class DependencyInjectionApiService
{
  public static IServiceCollection AddServicesApi(this IServiceCollection services)
  {
    services.AddScoped<AccountApiService>();
    services.AddScoped<PeopleApiService>();
    services.AddScoped<VehicleApiService>();
    services.AddScoped<DriverApiService>();
    services.AddScoped<ParkingLotApiService>();
    services.AddScoped<AccessApiService>();
    services.AddScoped<WebhookApiService>();
    return services;
  }
}
