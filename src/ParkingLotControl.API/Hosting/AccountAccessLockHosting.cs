/*
 * Fills the shared account access lock once at startup by reading every account from the
 * repository and adding each account's identifier to the lock, then finishes without looping.
 */
using Microsoft.Extensions.Hosting;
using ParkingLog.Domain.Services;
using ParkingLotControl.Shared.Interface;

namespace ParkingLotControl.Hosting;

public class AccountAccessLockHosting : BackgroundService
{
  private readonly IServiceScopeFactory scopeFactory;
  private readonly AccountAccessLock accessLock;

  public AccountAccessLockHosting(IServiceScopeFactory scopeFactory, AccountAccessLock accessLock)
  {
    this.scopeFactory = scopeFactory;
    this.accessLock = accessLock;
  }

  protected override async Task ExecuteAsync(CancellationToken stoppingToken)
  {
    // A hosted service runs outside any request, so it creates its own scope, which is disposed
    // when the method returns.
    using var scope = scopeFactory.CreateScope();
    var repository = scope.ServiceProvider.GetRequiredService<IAccountRepository>();
    var accounts = await repository.GetAllAsync();

    foreach (var item in accounts)
    {
      accessLock.Add(item.IdentifierId);
    }

  }
}
