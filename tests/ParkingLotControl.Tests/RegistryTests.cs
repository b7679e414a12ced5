/*
 * End-to-end checks of people, vehicles, driver links and parking lots through the HTTP API. Each
 * entity is created, listed, read, changed and deleted. Another account's Guid in the route must
 * neither read, nor change, nor delete it. The tests also fix the refusal error types for blank
 * names or plates, duplicate plates, a second lot of one type, and unknown accounts or vehicles.
 * Lists are compared in creation order, and Values pulls one string field from each list item.
 * Every test starts from a new account, so the shared database needs no cleanup.
 */
using System.Net;

namespace ParkingLotControl.Tests;

[Collection("api")]
public class RegistryTests(ApiFactory factory)
{
    /// <summary>
    /// One client per test to the collection's shared host.
    /// </summary>
    private readonly HttpClient client = factory.CreateClient();

    [Fact]
    public async Task PeopleAreCreatedListedReadRenamedAndDeleted()
    {
        var account = await client.Create("accounts");
        var ana = await client.Create($"accounts/{account}/people", new { name = "Ana" });
        await client.Create($"accounts/{account}/people", new { name = "Bruno" });

        // The list is expected in creation order.
        Assert.Equal(["Ana", "Bruno"], Values(await client.List($"accounts/{account}/people"), "name"));
        var read = await client.Send(HttpMethod.Get, $"accounts/{account}/people/{ana}");
        Assert.Equal("Ana", read!["name"]!.GetValue<string>());
        // The read returns the same Guid under id.
        Assert.Equal(ana, read["id"]!.GetValue<string>());

        // Renaming keeps the person in the same place in the list.
        await client.Send(HttpMethod.Put, $"accounts/{account}/people/{ana}", new { name = "Ana Maria" });
        Assert.Equal(["Ana Maria", "Bruno"], Values(await client.List($"accounts/{account}/people"), "name"));

        // Deletion uses the singular account/{account}/person/{id} route, unlike the plural routes
        // above.
        await client.Send(HttpMethod.Delete, $"account/{account}/person/{ana}");
        Assert.Equal(["Bruno"], Values(await client.List($"accounts/{account}/people"), "name"));
    }

    [Fact]
    public async Task AnotherAccountsPersonIsNeitherReadRenamedNorDeleted()
    {
        var (account, other) = (await client.Create("accounts"), await client.Create("accounts"));
        var ana = await client.Create($"accounts/{account}/people", new { name = "Ana" });

        // A GET for another account's person answers 204 with no body.
        await client.Send(HttpMethod.Get, $"accounts/{other}/people/{ana}", expected: HttpStatusCode.NoContent);
        // An update through the other account is refused with 400 and ArgumentNullException.
        Assert.Equal("ArgumentNullException", await client.Refusal(HttpMethod.Put, $"accounts/{other}/people/{ana}", new { name = "Bia" }));
        // A delete through the other account answers 200, yet Ana is still listed under her own
        // account.
        await client.Send(HttpMethod.Delete, $"account/{other}/person/{ana}");
        Assert.Equal(["Ana"], Values(await client.List($"accounts/{account}/people"), "name"));
    }

    [Fact]
    public async Task PersonWithoutNameOrAccountIsRefused()
    {
        var account = await client.Create("accounts");

        // A name of a single space counts as empty.
        Assert.Equal("PersonNameIsNullOrEmptyException", await client.Refusal(HttpMethod.Post, $"accounts/{account}/people", new { name = " " }));
        // An unknown account Guid is refused with ArgumentNullException.
        Assert.Equal("ArgumentNullException", await client.Refusal(HttpMethod.Post, $"accounts/{Guid.NewGuid()}/people", new { name = "Ana" }));
        // Neither refused post added a person to this account.
        Assert.Empty(await client.List($"accounts/{account}/people"));
    }

    [Fact]
    public async Task VehiclesAreCreatedListedReadChangedAndDeleted()
    {
        var account = await client.Create("accounts");
        var first = await client.Create($"accounts/{account}/vehicles", new { plate = "ABC1D23" });
        await client.Create($"accounts/{account}/vehicles", new { plate = "XYZ9K87" });

        // Vehicles are listed in creation order as well.
        Assert.Equal(["ABC1D23", "XYZ9K87"], Values(await client.List($"accounts/{account}/vehicles"), "plate"));
        var read = await client.Send(HttpMethod.Get, $"accounts/{account}/vehicles/{first}");
        Assert.Equal("ABC1D23", read!["plate"]!.GetValue<string>());

        // Changing the plate keeps the vehicle's place in the list.
        await client.Send(HttpMethod.Put, $"accounts/{account}/vehicles/{first}", new { plate = "DEF4G56" });
        Assert.Equal(["DEF4G56", "XYZ9K87"], Values(await client.List($"accounts/{account}/vehicles"), "plate"));

        // Vehicles are deleted through the plural accounts route.
        await client.Send(HttpMethod.Delete, $"accounts/{account}/vehicles/{first}");
        Assert.Equal(["XYZ9K87"], Values(await client.List($"accounts/{account}/vehicles"), "plate"));
    }

    [Fact]
    public async Task AnotherAccountsVehicleIsNeitherReadChangedNorDeleted()
    {
        var (account, other) = (await client.Create("accounts"), await client.Create("accounts"));
        var car = await client.Create($"accounts/{account}/vehicles", new { plate = "ABC1D23" });

        // A GET through the other account answers 204, the update is refused with
        // ArgumentNullException, and the delete answers 200 but removes nothing.
        await client.Send(HttpMethod.Get, $"accounts/{other}/vehicles/{car}", expected: HttpStatusCode.NoContent);
        Assert.Equal("ArgumentNullException", await client.Refusal(HttpMethod.Put, $"accounts/{other}/vehicles/{car}", new { plate = "XYZ9K87" }));
        await client.Send(HttpMethod.Delete, $"accounts/{other}/vehicles/{car}");
        Assert.Equal(["ABC1D23"], Values(await client.List($"accounts/{account}/vehicles"), "plate"));
    }

    [Fact]
    public async Task VehicleWithoutPlateOrWithAPlateTheAccountHasIsRefused()
    {
        var account = await client.Create("accounts");
        await client.Create($"accounts/{account}/vehicles", new { plate = "ABC1D23" });
        var other = await client.Create($"accounts/{account}/vehicles", new { plate = "XYZ9K87" });

        // An empty plate, a plate the account already has, and a change to such a plate are each
        // refused with 400, and the final list shows no change.
        Assert.Equal("VehiclePalteIsNullOrEmptyException", await client.Refusal(HttpMethod.Post, $"accounts/{account}/vehicles", new { plate = "" }));
        Assert.Equal("VehiclePlateDuplicatedException", await client.Refusal(HttpMethod.Post, $"accounts/{account}/vehicles", new { plate = "ABC1D23" }));
        // The duplicate check also applies when another vehicle is changed to an existing plate.
        Assert.Equal("VehiclePlateDuplicatedException", await client.Refusal(HttpMethod.Put, $"accounts/{account}/vehicles/{other}", new { plate = "ABC1D23" }));
        Assert.Equal(["ABC1D23", "XYZ9K87"], Values(await client.List($"accounts/{account}/vehicles"), "plate"));
    }

    [Fact]
    public async Task DriversLinkPeopleToVehiclesAndEachDeleteRemovesWhatItNames()
    {
        var account = await client.Create("accounts");
        var ana = await client.Create($"accounts/{account}/people", new { name = "Ana" });
        var bruno = await client.Create($"accounts/{account}/people", new { name = "Bruno" });
        var car = await client.Create($"accounts/{account}/vehicles", new { plate = "CAR1A11" });
        var van = await client.Create($"accounts/{account}/vehicles", new { plate = "VAN2B22" });
        // Ana drives both vehicles and Bruno drives the car, which gives three links.
        foreach (var (person, vehicle) in new[] { (ana, car), (ana, van), (bruno, car) })
            await client.Create($"people/{person}/vehicles/{vehicle}/drivers");

        // Links read from both sides: plates per driver and names per vehicle.
        Assert.Equal(["CAR1A11", "VAN2B22"], Values(await client.List($"drivers/{ana}/vehicles"), "plate"));
        Assert.Equal(["Ana", "Bruno"], Values(await client.List($"vehicles/{car}/drivers"), "name"));

        // Removing one person-vehicle pair leaves Ana's other link in place.
        await client.Send(HttpMethod.Delete, $"people/{ana}/vehicles/{van}/drivers");
        Assert.Equal(["CAR1A11"], Values(await client.List($"drivers/{ana}/vehicles"), "plate"));

        // Deleting by vehicle removes every link to the car, Ana's and Bruno's, so Ana has none
        // left.
        await client.Send(HttpMethod.Delete, $"vehicles/{car}/drivers");
        Assert.Empty(await client.List($"vehicles/{car}/drivers"));
        Assert.Empty(await client.List($"drivers/{ana}/vehicles"));

        // Bruno gets a fresh link to the van so the next delete has something to remove.
        await client.Create($"people/{bruno}/vehicles/{van}/drivers");
        // Deleting by driver removes all of Bruno's links.
        await client.Send(HttpMethod.Delete, $"drivers/{bruno}/vehicles");
        Assert.Empty(await client.List($"drivers/{bruno}/vehicles"));
        // Linking to an unknown vehicle Guid is refused with ArgumentNullException.
        Assert.Equal("ArgumentNullException", await client.Refusal(HttpMethod.Post, $"people/{ana}/vehicles/{Guid.NewGuid()}/drivers"));
    }

    [Fact]
    public async Task ParkingLotsAreCreatedListedReadEditedCountedAndDeleted()
    {
        var account = await client.Create("accounts");
        // Types 1 and 2, with totals 10 and 5 and limitTime 60 and 15.
        var resident = await client.Create($"accounts/{account}/parking-lots", new { type = 1, total = 10, limitTime = 60 });
        var visitant = await client.Create($"accounts/{account}/parking-lots", new { type = 2, total = 5, limitTime = 15 });

        Assert.Equal([resident, visitant], Values(await client.List($"accounts/{account}/parking-lots"), "id"));
        var read = await client.Send(HttpMethod.Get, $"accounts/{account}/parking-lots/{resident}");
        // A new lot reads back with used 0.
        Assert.Equal((1, 10, 60, 0), (read!["type"]!.GetValue<int>(), read["total"]!.GetValue<int>(), read["limitTime"]!.GetValue<int>(), read["used"]!.GetValue<int>()));

        // Type 3 is accepted because the account has no lot of that type yet.
        await client.Send(HttpMethod.Put, $"accounts/{account}/parking-lots/{resident}", new { type = 3, total = 20, limitTime = 30 });
        read = await client.Send(HttpMethod.Get, $"accounts/{account}/parking-lots/{resident}");
        Assert.Equal((3, 20, 30), (read!["type"]!.GetValue<int>(), read["total"]!.GetValue<int>(), read["limitTime"]!.GetValue<int>()));
        var count = await client.Send(HttpMethod.Get, $"accounts/{account}/parking-lots/{resident}/report-count");
        // Available is total minus used: 20 - 0 = 20.
        Assert.Equal((0, 20, 20), (count!["used"]!.GetValue<int>(), count["total"]!.GetValue<int>(), count["available"]!.GetValue<int>()));

        // Deleting the type 2 lot leaves only the first lot listed.
        await client.Send(HttpMethod.Delete, $"accounts/{account}/parking-lots/{visitant}");
        Assert.Equal([resident], Values(await client.List($"accounts/{account}/parking-lots"), "id"));
    }

    [Fact]
    public async Task AnotherAccountsParkingLotIsNeitherReadEditedCountedNorDeleted()
    {
        var (account, other) = (await client.Create("accounts"), await client.Create("accounts"));
        var lot = await client.Create($"accounts/{account}/parking-lots", new { type = 1, total = 10, limitTime = 60 });

        // From the other account, the GET answers 204, while edit and count are refused with
        // ArgumentNullException.
        await client.Send(HttpMethod.Get, $"accounts/{other}/parking-lots/{lot}", expected: HttpStatusCode.NoContent);
        Assert.Equal("ArgumentNullException", await client.Refusal(HttpMethod.Put, $"accounts/{other}/parking-lots/{lot}", new { type = 2, total = 5, limitTime = 15 }));
        Assert.Equal("ArgumentNullException", await client.Refusal(HttpMethod.Get, $"accounts/{other}/parking-lots/{lot}/report-count"));
        // The DELETE answers 200 but leaves the lot, which still reads type 1 and total 10.
        await client.Send(HttpMethod.Delete, $"accounts/{other}/parking-lots/{lot}");
        var read = await client.Send(HttpMethod.Get, $"accounts/{account}/parking-lots/{lot}");
        Assert.Equal((1, 10), (read!["type"]!.GetValue<int>(), read["total"]!.GetValue<int>()));
    }

    [Fact]
    public async Task SecondParkingLotOfATypeTheAccountHasIsRefused()
    {
        var account = await client.Create("accounts");
        await client.Create($"accounts/{account}/parking-lots", new { type = 1, total = 10, limitTime = 60 });
        var visitant = await client.Create($"accounts/{account}/parking-lots", new { type = 2, total = 5, limitTime = 15 });

        // A second type 1 lot is refused on create, and also when the type 2 lot is edited to type
        // 1.
        Assert.Equal("ParkingLotTypeAlreadyExistException", await client.Refusal(HttpMethod.Post, $"accounts/{account}/parking-lots", new { type = 1, total = 3, limitTime = 5 }));
        Assert.Equal("ParkingLotTypeAlreadyExistException", await client.Refusal(HttpMethod.Put, $"accounts/{account}/parking-lots/{visitant}", new { type = 1, total = 5, limitTime = 15 }));
        // The listed types stay 1 and 2 after both refusals.
        Assert.Equal([1, 2], (await client.List($"accounts/{account}/parking-lots")).Select(l => l!["type"]!.GetValue<int>()));
    }

    /// <summary>
    /// Reads the named field of each item as a string; ids are compared through it too.
    /// </summary>
    private static string[] Values(System.Text.Json.Nodes.JsonArray list, string name) =>
        list.Select(item => item![name]!.GetValue<string>()).ToArray();
}
