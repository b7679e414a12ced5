/*
 * Binds each domain service interface to its implementation as scoped, then adds the access
 * monitor and one application-wide account access lock, returning the collection so startup can
 * chain further registrations.
 */
using ParkingLog.Domain.Services;
using ParkingLog.Domain.Services.Access;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Interface.RulesBusiness;

namespace ParkingLotControl.DI;

public static class DependencyInjectionDomain
{
  public static IServiceCollection AddServiceDomain(this IServiceCollection services)
  {
    services.AddScoped<IAccountService, AccountService>();
    services.AddScoped<IParkingLotService, ParkingLotService>();
    services.AddScoped<IPeopleService, PeopleService>();
    services.AddScoped<IVehicleService, VehicleService>();
    services.AddScoped<IDriverService, DriverServices>();
    services.AddScoped<IAccessService, AccessService>();
    services.AddScoped<IWebhookService, WebhookService>();

    services.AddScoped<IAccessMonitor, AccessMonitorService>();
    // A singleton, so every scope and the startup hosted service that fills it share this one lock
    // instance.
    services.AddSingleton<AccountAccessLock>();

    return services;
  }
}
