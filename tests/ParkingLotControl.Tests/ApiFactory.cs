/*
 * Test host wiring. ApiFactory runs Program in memory against PostgreSQL on localhost,
 * ApiCollection shares one instance of it across the api test classes, and the Api extensions wrap
 * calls under /api/v1/ with a status check and JSON parsing. Create, Refusal and List each build
 * on Send to pull out the id, errorType or list field of the answer.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Npgsql;

namespace ParkingLotControl.Tests;

/// <summary>
/// The API as Program joins it, over its own PostgreSQL database, emptied once a test run.
/// </summary>
public sealed class ApiFactory : WebApplicationFactory<Program>
{
    /// <summary>
    /// Ends with Database= so that each user appends the database name.
    /// </summary>
    internal const string Connection = "Host=localhost;Port=5432;Username=postgres;Password=postgres;Database=";
    private const string Database = "parking_lot_control_test";

    /// <summary>
    /// A static constructor runs once for the type, so the database is dropped once even when a
    /// second ApiFactory is built.
    /// </summary>
    static ApiFactory()
    {
        // The connection goes to the postgres database because the database being dropped cannot
        // be the current one.
        using var connection = new NpgsqlConnection(Connection + "postgres");
        connection.Open();
        // FORCE ends other sessions still open on the database, so the drop is not blocked.
        using var command = new NpgsqlCommand($"DROP DATABASE IF EXISTS {Database} WITH (FORCE)", connection);
        command.ExecuteNonQuery();
    }

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        // Replaces the ParkingLotControl connection string so that the host uses the test
        // database.
        builder.UseSetting("ConnectionStrings:ParkingLotControl", Connection + Database);
    }
}

/// <summary>
/// xUnit builds one ApiFactory for every class in the api collection and runs those tests one after
/// another, not in parallel.
/// </summary>
[CollectionDefinition("api")]
public class ApiCollection : ICollectionFixture<ApiFactory>
{
}

public static class Api
{
    /// <summary>
    /// Sends JSON when a body is given, fails the test on any status other than expected, and
    /// returns the parsed answer.
    /// </summary>
    public static async Task<JsonNode?> Send(this HttpClient client, HttpMethod method, string path,
        object? body = null, HttpStatusCode expected = HttpStatusCode.OK)
    {
        using var request = new HttpRequestMessage(method, "/api/v1/" + path)
        {
            Content = body is null ? null : JsonContent.Create(body)
        };
        using var response = await client.SendAsync(request);
        var text = await response.Content.ReadAsStringAsync();
        // The message carries method, path, status and body, so a failure shows the server's
        // answer.
        Assert.True(response.StatusCode == expected, $"{method} {path}: {(int)response.StatusCode} {text}");
        // Answers that are not JSON, such as a 204, yield null.
        return response.Content.Headers.ContentType?.MediaType == "application/json" ? JsonNode.Parse(text) : null;
    }

    /// <summary>
    /// Posts and returns the id field of the answer.
    /// </summary>
    public static async Task<string> Create(this HttpClient client, string path, object? body = null)
    {
        var answer = await client.Send(HttpMethod.Post, path, body);
        return answer!["id"]!.GetValue<string>();
    }

    /// <summary>
    /// Expects a 400 and returns the errorType field of the answer.
    /// </summary>
    public static async Task<string> Refusal(this HttpClient client, HttpMethod method, string path, object? body = null)
    {
        var answer = await client.Send(method, path, body, HttpStatusCode.BadRequest);
        return answer!["errorType"]!.GetValue<string>();
    }

    /// <summary>
    /// Reads the list field of a GET answer.
    /// </summary>
    public static async Task<JsonArray> List(this HttpClient client, string path)
    {
        var answer = await client.Send(HttpMethod.Get, path);
        return answer!["list"]!.AsArray();
    }
}
