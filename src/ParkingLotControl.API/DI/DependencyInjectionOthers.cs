/*
 * Registers the webhook and event-data hubs and WebhookController as singletons, so every request
 * shares one instance of each for the whole life of the application.
 */
using Microsoft.Extensions.DependencyInjection;
using ParkingLotControl.HttpClientService;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Utils;

namespace ParkingLotControl.DI;

public static class DependencyInjectionOthers
{
    public static IServiceCollection AddOthersServices(this IServiceCollection services)
    {
        services.AddSingleton<IWebHookEventHub, WebhookEventHub>();
        services.AddSingleton<IEventDataEventHub, EventDataEventHub>();
        services.AddSingleton<WebhookController>();
        return services;
    }
}
