/*
 * Registers the database service and every repository as scoped, so each HTTP request gets its own
 * instances, which are discarded when the request ends.
 */
using Microsoft.Extensions.DependencyInjection;
using ParkingLotControl.Infrastructure.Postgres;
using ParkingLotControl.Repository.Services;
using ParkingLotControl.Repository.Services.RepositoryServices;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Interface.Repository;

namespace ParkingLotControl.DI;

public static class DependencyInjectionRepository
{
    public static IServiceCollection AddServiceRepository(this IServiceCollection services)
    {
        // DataBaseService is registered by its concrete type, and within one request scope every
        // consumer that asks for it receives the same instance.
        services.AddScoped<DataBaseService>();
        services.AddScoped<IAccountRepository, AccountRepositoryService>();
        services.AddScoped<IParkingLotRepository, ParkingLotRepositoryService>();
        services.AddScoped<IPeopleRepository, PeopleRepositoryService>();
        services.AddScoped<IVehicleRepository, VehicleRepositoryService>();
        services.AddScoped<IDriverRepository, DriverRepositoryService>();
        services.AddScoped<ILastEntryAccessRepository, LastAccessEntryRepositoryService>();
        services.AddScoped<IAccessRepository, AccessRepositoryService>();
        services.AddScoped<IWebhookRepository, WebhookRepositoryService>();
        return services;
    }
}
