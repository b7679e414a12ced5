/*
 * Test webhook endpoint. Receiver listens on a free loopback port, a background loop stores each
 * posted request as a Received record, and WaitFor polls that store until a matching event
 * appears. Both sides lock the list because they run on different threads.
 */
using System.Collections.Specialized;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;

namespace ParkingLotControl.Tests;

/// <summary>
/// A request seen by the receiver: its path with query, its headers and its parsed JSON body.
/// </summary>
public record Received(string PathAndQuery, NameValueCollection Headers, JsonNode Body);

/// <summary>
/// A webhook receiver on 127.0.0.1 that keeps what is posted to it.
/// </summary>
public sealed class Receiver : IDisposable
{
    private readonly HttpListener listener = new();
    /// <summary>
    /// Requests in arrival order, shared by the listening loop and WaitFor under a lock.
    /// </summary>
    private readonly List<Received> received = new();

    public Receiver()
    {
        // Port 0 lets the system pick a free port, which is read back and released before
        // HttpListener takes it.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        // HttpListener prefixes must end with a slash.
        Url = $"http://127.0.0.1:{((IPEndPoint)free.LocalEndpoint).Port}/";
        free.Stop();
        listener.Prefixes.Add(Url);
        listener.Start();
        // The loop runs in the background until the listener is closed.
        _ = Task.Run(Listen);
    }

    public string Url { get; }

    public async Task<Received> WaitFor(string eventsOfAccount, int eventType, string path = "")
    {
        // Up to 100 checks 100 ms apart, about ten seconds in all.
        for (var i = 0; i < 100; i++)
        {
            lock (received)
            {
                // An empty path matches every request, since each PathAndQuery starts with a
                // slash, and the account filter skips events from other tests' accounts.
                var found = received.FirstOrDefault(r => r.PathAndQuery.StartsWith("/" + path)
                    && r.Body["accountId"]!.GetValue<string>() == eventsOfAccount
                    && r.Body["eventType"]!.GetValue<int>() == eventType);
                if (found is not null)
                    return found;
            }
            await Task.Delay(100);
        }
        // Reached only when no matching event arrived in time.
        throw new TimeoutException($"no event {eventType} of {eventsOfAccount} at {Url}{path}");
    }

    public void Dispose() => listener.Close();

    private async Task Listen()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                // Closing the listener in Dispose makes GetContextAsync throw, which ends the
                // loop.
                return;
            }
            using var reader = new StreamReader(context.Request.InputStream);
            // Each body is expected to be JSON.
            var body = JsonNode.Parse(await reader.ReadToEndAsync())!;
            lock (received)
            {
                received.Add(new Received(context.Request.Url!.PathAndQuery, context.Request.Headers, body));
            }
            // Closing sends the default 200 with an empty body.
            context.Response.Close();
        }
    }
}
