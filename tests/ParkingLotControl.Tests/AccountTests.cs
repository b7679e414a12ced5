/*
 * Checks the health check and the account endpoints. A new account is listed as active, an edit
 * with active false deactivates it and returns its id, and editing an unknown account is answered
 * with 400 and InvalidOperationException.
 */
namespace ParkingLotControl.Tests;

[Collection("api")]
public class AccountTests(ApiFactory factory)
{
    private readonly HttpClient client = factory.CreateClient();

    [Fact]
    public async Task HealthCheckAnswersAlive()
    {
        var answer = await client.Send(HttpMethod.Get, "HealthCheck/IsAlive");

        Assert.True(answer!["isAlive"]!.GetValue<bool>());
    }

    [Fact]
    public async Task AccountIsCreatedListedActiveAndThenInactive()
    {
        var id = await client.Create("accounts");
        Assert.True(await IsActive(id));

        var edited = await client.Send(HttpMethod.Put, $"accounts/{id}", new { active = false });

        Assert.Equal(id, edited!["id"]!.GetValue<string>());
        Assert.False(await IsActive(id));
    }

    [Fact]
    public async Task EditingAnUnknownAccountIsRefused()
    {
        var errorType = await client.Refusal(HttpMethod.Put, $"accounts/{Guid.NewGuid()}", new { active = false });

        Assert.Equal("InvalidOperationException", errorType);
    }

    /// <summary>
    /// Accounts from every test share one list, so the account with this id is picked out of it.
    /// </summary>
    private async Task<bool> IsActive(string id)
    {
        var accounts = await client.List("accounts");
        return accounts.Single(a => a!["id"]!.GetValue<string>() == id)!["active"]!.GetValue<bool>();
    }
}
