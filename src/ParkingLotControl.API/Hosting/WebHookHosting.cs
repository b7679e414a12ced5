/*
 * Runs once at startup: it starts the webhook controller, then loads every stored webhook within a
 * scope and registers each one with the event hub under its identifier, with this service as the
 * sender.
 */
using Microsoft.Extensions.Hosting;
using ParkingLotControl.HttpClientService;
using ParkingLotControl.Shared.Interface;

namespace ParkingLotControl.Hosting;

public class WebHookHosting : BackgroundService
{
  private readonly IServiceScopeFactory scopeFactory;
  private readonly IWebHookEventHub webHookEventHub;
  private readonly WebhookController webhookController;

  public WebHookHosting(IServiceScopeFactory scopeFactory,
    IWebHookEventHub webHookEventHub, WebhookController webhookController)
  {
    this.scopeFactory = scopeFactory;
    this.webHookEventHub = webHookEventHub;
    this.webhookController = webhookController;
  }

  protected override async Task ExecuteAsync(CancellationToken stoppingToken)
  {
    webhookController.Start();
    using var scope = scopeFactory.CreateScope();
    var webhookService = scope.ServiceProvider.GetService<IWebhookService>()!;

    var webhoooks = await webhookService.GetAllAsync();

    foreach (var webhook in webhoooks)
    {
      // There is one registration per webhook stored at startup; webhooks saved later are not
      // added by this loop, because it runs only once.
      webHookEventHub.AddRaise(this, webhook.IdentifierId, webhook);
    }
  }
}
