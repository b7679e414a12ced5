/*
 * End-to-end checks of the access flow through the HTTP API. Entries and exits, by driver or by
 * person and vehicle, move a lot's used count, while a repeated entry, a full lot and an inactive
 * account are refused. Webhooks are managed through the API and receive full-lot and expiry
 * events. Each test builds its own account, lot and three drivers through Setup, so data left in
 * the shared database by other tests does not interfere; Access posts one access and Used reads
 * the report-count endpoint. One test starts a second host over the same database, and another
 * runs the EF Core migrations on a separate database.
 */
using System.Net;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.Extensions.DependencyInjection;
using ParkingLog.Domain.Services;
using ParkingLotControl.Infrastructure.Postgres;
using ParkingLotControl.Shared.Interface;

namespace ParkingLotControl.Tests;

[Collection("api")]
public class AccessTests(ApiFactory factory)
{
    /// <summary>
    /// Codes sent as accessType; ManualEntry names a person and a vehicle instead of a driver link.
    /// </summary>
    private const int Entry = 1, Exit = 2, ManualEntry = 3;
    /// <summary>
    /// Codes that Receiver.WaitFor matches against the eventType field of a posted webhook body.
    /// </summary>
    private const int Expired = 1, FullParking = 2;

    /// <summary>
    /// xUnit builds a new class instance for each test, so each test gets its own client to the one
    /// host shared by the api collection.
    /// </summary>
    private readonly HttpClient client = factory.CreateClient();

    [Fact]
    public async Task EntriesAndExitsMoveTheUsedCountAndADriverThatLeftEntersAgain()
    {
        // Two spaces, so two entries fill the lot.
        var (account, lot, drivers) = await Setup(total: 2);

        await Access(client, account, lot, Entry, new { driverId = drivers[0].Driver });
        Assert.Equal(1, await Used(account, lot));
        // A manual entry counts against the same lot as a driver entry: 1 + 1 = 2 used.
        await Access(client, account, lot, ManualEntry, new { personId = drivers[1].Person, vehicleId = drivers[1].Vehicle });
        Assert.Equal(2, await Used(account, lot));

        // Once driver A has exited, the same driver may enter again, whereas the next test shows
        // that a second entry while still inside is refused.
        await Access(client, account, lot, Exit, new { driverId = drivers[0].Driver });
        Assert.Equal(1, await Used(account, lot));
        await Access(client, account, lot, Entry, new { driverId = drivers[0].Driver });
        Assert.Equal(2, await Used(account, lot));
    }

    [Fact]
    public async Task AccessIsRefusedForACarInsideAFullLotOrAnInactiveAccountAndTotalCannotGoBelowUsed()
    {
        // Driver A takes one of the two spaces first.
        var (account, lot, drivers) = await Setup(total: 2);
        await Access(client, account, lot, Entry, new { driverId = drivers[0].Driver });

        // Driver A is already inside, so the entry is refused with a 500 and the used count stays
        // at 1.
        await Access(client, account, lot, Entry, new { driverId = drivers[0].Driver }, expected: HttpStatusCode.InternalServerError);
        Assert.Equal(1, await Used(account, lot));
        await Access(client, account, lot, Entry, new { driverId = drivers[1].Driver });
        // With both spaces taken, driver C is refused for the full lot.
        await Access(client, account, lot, Entry, new { driverId = drivers[2].Driver }, expected: HttpStatusCode.InternalServerError);
        Assert.Equal(2, await Used(account, lot));
        // Lowering the total to 1 while 2 spaces are used is answered with 400 and this error
        // type.
        Assert.Equal("ToTalParkingLotLessThanUsedException", await client.Refusal(HttpMethod.Put, $"accounts/{account}/parking-lots/{lot}", new { type = 1, total = 1, limitTime = 60 }));

        await client.Send(HttpMethod.Put, $"accounts/{account}", new { active = false });
        // The test expects AccountAccessLock.WaitByAsync, given the account and a zero wait, to
        // return false once the account is inactive.
        Assert.False(await factory.Services.GetRequiredService<AccountAccessLock>().WaitByAsync(Guid.Parse(account), 0));
        // An exit for the inactive account is refused too, so the count holds at 2.
        await Access(client, account, lot, Exit, new { driverId = drivers[0].Driver }, expected: HttpStatusCode.InternalServerError);
        Assert.Equal(2, await Used(account, lot));

        // Reactivating the account restores access, and the exit that was refused before now
        // succeeds.
        await client.Send(HttpMethod.Put, $"accounts/{account}", new { active = true });
        await Access(client, account, lot, Exit, new { driverId = drivers[0].Driver });
        Assert.Equal(1, await Used(account, lot));
    }

    [Fact]
    public async Task WebhooksAreAddedReadListedUpdatedAndDeleted()
    {
        // Webhooks belong to no account, so the list can hold other tests' entries, and lookups
        // below filter by this id.
        var id = await client.Create("webhook", new { url = "http://localhost:9/hook", token = "abc", queryAttribute = "key" });

        var read = await client.Send(HttpMethod.Get, $"webhook/{id}");
        Assert.Equal(("http://localhost:9/hook", "abc", "key"), (read!["url"]!.GetValue<string>(), read["token"]!.GetValue<string>(), read["queryAttribute"]!.GetValue<string>()));

        // The update swaps the query attribute for a header field and value, and the listed entry
        // must show the new settings.
        await client.Send(HttpMethod.Put, $"webhook/{id}", new { url = "https://localhost:9/other", token = "abc", headerField = "Authorization", headerValue = "Bearer" });
        var listed = (await client.List("webhook")).Single(w => w!["id"]!.GetValue<string>() == id)!;
        Assert.Equal(("https://localhost:9/other", "Authorization", "Bearer"), (listed["url"]!.GetValue<string>(), listed["headerField"]!.GetValue<string>(), listed["headerValue"]!.GetValue<string>()));

        await client.Send(HttpMethod.Delete, $"webhook/{id}");
        // After the delete the id no longer appears anywhere in the list.
        Assert.DoesNotContain(await client.List("webhook"), w => w!["id"]!.GetValue<string>() == id);
    }

    /// <summary>
    /// The first three cases send no token and fail on the URL alone.
    /// </summary>
    [Theory]
    [InlineData(null, null, "MissingUrlException")]
    [InlineData("not a url", null, "UrlBadFormedException")]
    [InlineData("example.com/hook", null, "UrlMissingHttpProtocolException")]
    [InlineData("http://localhost:9/hook", "abc", "MissingTokenSettingException")]
    public async Task WebhookWithoutAUsableUrlOrTokenSettingIsRefused(string? url, string? token, string errorType)
    {
        // Every body sends headerField Authorization; the last case pairs a valid URL and a token
        // with that field alone, without headerValue or queryAttribute.
        Assert.Equal(errorType, await client.Refusal(HttpMethod.Post, "webhook", new { url, token, headerField = "Authorization" }));
    }

    [Fact]
    public async Task EveryWebhookReceivesTheFullLotAndExpiredEventsWithItsToken()
    {
        // Two webhooks on one receiver, told apart by path: one passes the token as the query
        // parameter key, the other as an Authorization header that starts with Bearer.
        using var receiver = new Receiver();
        await client.Create("webhook", new { url = receiver.Url + "query", token = "abc", queryAttribute = "key" });
        await client.Create("webhook", new { url = receiver.Url + "header", token = "abc", headerField = "Authorization", headerValue = "Bearer" });
        // One space, taken by driver A with an entry dated 61 minutes back, against the limitTime
        // of 60 that Setup gives the lot.
        var (account, lot, drivers) = await Setup(total: 1);
        await Access(client, account, lot, Entry, new { driverId = drivers[0].Driver }, DateTime.UtcNow.AddMinutes(-61));

        // Driver B is refused because the lot is full, which sends a FullParking event to both
        // webhooks.
        await Access(client, account, lot, Entry, new { driverId = drivers[1].Driver }, expected: HttpStatusCode.InternalServerError);
        // The query webhook is called at query?key=abc, with the token appended under the
        // queryAttribute name.
        var byQuery = await receiver.WaitFor(account, FullParking, "query?key=abc");
        var byHeader = await receiver.WaitFor(account, FullParking, "header");
        // The header value is the headerValue, a space, then the token.
        Assert.Equal("Bearer abc", byHeader.Headers["Authorization"]);
        // The FullParking body also carries a fixed description text, checked word for word.
        Assert.Equal("Não há mais vagas disponívels", byQuery.Body["description"]!.GetValue<string>());

        // Scoped services are resolved inside a scope, and the using block disposes it after the
        // call.
        using (var scope = factory.Services.CreateScope())
        {
            var parkingLot = (await scope.ServiceProvider.GetRequiredService<IParkingLotService>().ListAllAsync(Guid.Parse(account))).Single();
            // The expiry check is invoked directly with the lot's int Id and its LimitTime of 60;
            // the test expects driver A's 61-minute-old entry to be reported.
            await scope.ServiceProvider.GetRequiredService<IAccessMonitor>().TriggerExpiratedDate(parkingLot.Id, parkingLot.LimitTime);
        }
        var expired = await receiver.WaitFor(account, Expired, "header");
        // The Expired body names driver A's person and vehicle Guids.
        Assert.Equal((drivers[0].Person, drivers[0].Vehicle), (expired.Body["personId"]!.GetValue<string>(), expired.Body["vehicleId"]!.GetValue<string>()));
    }

    [Fact]
    public async Task AfterARestartStoredAccountsTakeEntriesAndStoredWebhooksReceiveEvents()
    {
        using var receiver = new Receiver();
        // A webhook with a URL only and no token setting.
        await client.Create("webhook", new { url = receiver.Url });
        var (account, lot, drivers) = await Setup(total: 1);

        // A second host over the same database. The ApiFactory static constructor has already run,
        // so the database is not dropped again, and await using shuts this host down when the test
        // ends.
        await using var restarted = new ApiFactory();
        var restartedClient = restarted.CreateClient();
        // Entries through the new host find the stored account and lot, and the refusal on the
        // full lot reaches the stored webhook.
        await Access(restartedClient, account, lot, Entry, new { driverId = drivers[0].Driver });
        await Access(restartedClient, account, lot, Entry, new { driverId = drivers[1].Driver }, expected: HttpStatusCode.InternalServerError);

        // The original client reads the count, which shows both hosts work on one database.
        Assert.Equal(1, await Used(account, lot));
        await receiver.WaitFor(account, FullParking);
    }

    [Fact]
    public async Task MigrationsRolledBackToTheLastEntryChangeApplyAgain()
    {
        // A database of its own, so dropping and migrating it does not touch the one the hosts
        // use.
        var options = new DbContextOptionsBuilder<DatabaseContext>().UseNpgsql(ApiFactory.Connection + "parking_lot_control_migrations").Options;
        await using var context = new DatabaseContext(options);
        // Starting from an empty database makes every migration run its Up step.
        await context.Database.EnsureDeletedAsync();
        var migrator = context.GetService<IMigrator>();

        await migrator.MigrateAsync();
        // Migrating to an earlier named migration runs the Down steps of the ones after it, and
        // the next call applies them again.
        await migrator.MigrateAsync("20250414141321_alter_table_last_access");
        await migrator.MigrateAsync();

        // No migration is left pending after the round trip.
        Assert.Empty(await context.Database.GetPendingMigrationsAsync());
    }

    /// <summary>
    /// Creates an account, one type 1 lot with the given total and limitTime 60, and three drivers
    /// A, B and C. Each driver links a new person to a new vehicle with plate PLTA, PLTB or PLTC,
    /// and every id comes back as a string.
    /// </summary>
    private async Task<(string Account, string Lot, (string Driver, string Person, string Vehicle)[] Drivers)> Setup(int total)
    {
        var account = await client.Create("accounts");
        var lot = await client.Create($"accounts/{account}/parking-lots", new { type = 1, total, limitTime = 60 });
        var drivers = new List<(string, string, string)>();
        foreach (var name in new[] { "A", "B", "C" })
        {
            var person = await client.Create($"accounts/{account}/people", new { name });
            var vehicle = await client.Create($"accounts/{account}/vehicles", new { plate = "PLT" + name });
            drivers.Add((await client.Create($"people/{person}/vehicles/{vehicle}/drivers"), person, vehicle));
        }
        return (account, lot, drivers.ToArray());
    }

    /// <summary>
    /// Static and given the client, so the restarted host's client can be used as well.
    /// </summary>
    private static Task Access(HttpClient client, string account, string lot, int accessType, object who,
        DateTime? accessDate = null, HttpStatusCode expected = HttpStatusCode.OK)
    {
        // The caller's anonymous object supplies driverId, or personId and vehicleId, and the
        // shared fields are added to the resulting JSON object.
        var body = JsonSerializer.SerializeToNode(who)!.AsObject();
        body["accountId"] = account;
        body["parkingLotId"] = lot;
        body["accessType"] = accessType;
        // Defaults to the current UTC time; a test passes an earlier time to age an entry.
        body["accessDate"] = accessDate ?? DateTime.UtcNow;
        return client.Send(HttpMethod.Post, "access", body, expected);
    }

    private async Task<int> Used(string account, string lot)
    {
        // The report-count answer carries used, total and available; only used is read here.
        var count = await client.Send(HttpMethod.Get, $"accounts/{account}/parking-lots/{lot}/report-count");
        return count!["used"]!.GetValue<int>();
    }
}
