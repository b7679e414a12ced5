/*
 * Runs an endless check every 30 seconds that asks the access monitor to handle parking spaces
 * past their time limit. Each pass opens one scope and lists all accounts. For every account it
 * lists that account's parking lots and passes each lot's Id and LimitTime to the monitor. A
 * failure on one lot is logged and the next lot is tried. A failure while listing the accounts, or
 * while listing one account's lots, is logged and ends that pass.
 */
using Microsoft.Extensions.Hosting;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Interface.RulesBusiness;

namespace ParkingLotControl.Hosting;

public class EventExpirationHosting : BackgroundService
{
  private readonly IServiceScopeFactory scopeFactory;
  private readonly ILogger logger;


  public EventExpirationHosting(IServiceScopeFactory scopeFactory,
    ILogger<EventExpirationHosting> logger)
  {
    this.scopeFactory = scopeFactory;
    this.logger = logger;
  }


  protected override async Task ExecuteAsync(CancellationToken stoppingToken)
  {
    while (!stoppingToken.IsCancellationRequested)
    {
      try
      {
        using var scope = scopeFactory.CreateScope();
        var accountService = scope.ServiceProvider.GetService<IAccountService>()!;
        var accountsVO = await accountService.ListAllAsync();

        foreach (var account in accountsVO)
        {
          await ValidExpiratedDateByAccount(account.IdentifierId,
            scope.ServiceProvider);
        }
      }
      catch (Exception ex)
      {
        logger.LogError(ex, "Ocorreu uma falha ao validar data de expiração.");
      }
      finally
      {
        // Placed in finally so a failed pass still waits 30 000 ms before the next try; cancelling
        // stoppingToken makes the delay throw, which ends the loop.
        await Task.Delay(30000, stoppingToken);
      }
    }
  }


  private async Task ValidExpiratedDateByAccount(Guid accountId, IServiceProvider serviceProvider)
  {
    var parkingLotService = serviceProvider.GetService<IParkingLotService>()!;
    var parkingLotsVO = await parkingLotService.ListAllAsync(accountId);

    var monitorService = serviceProvider.GetService<IAccessMonitor>()!;

    foreach (var element in parkingLotsVO)
    {
      try
      {
        logger.LogInformation("Verificando vagas que estão em uso e passou a data de validade do estacionameto {Id}", element.Id);
        await monitorService.TriggerExpiratedDate(element.Id, element.LimitTime);
      }
      catch (Exception ex)
      {
        logger.LogError(ex, "Falha ao validar data de expiração de vagas do estacionamento {Id}", element.IdentifierId);
      }
    }
  }
}
