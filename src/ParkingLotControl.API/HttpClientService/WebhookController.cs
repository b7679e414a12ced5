/*
 * Relays published events to every registered webhook by HTTP POST. Start subscribes to two hubs:
 * the webhook hub's add and update events store a webhook under its Guid, and its delete event
 * removes it. The event hub's batches go to OnEvent, which maps each event to EventApiVO and calls
 * SendAsync once per stored webhook. The in-memory dictionary is the only state shared between the
 * hub callbacks and the sends, so Start must run before any webhook or event is seen. GetUrl and
 * SendAsync place the token either in the query string or in a header, never both.
 */
using System.Collections.Concurrent;
using System.Text;
using AutoMapper;
using Newtonsoft.Json;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Models;
using ParkingLotControl.Shared.Models.Api.Event;
using ParkingLotControl.Shared.Utils;

namespace ParkingLotControl.HttpClientService;

/// <summary>
/// Mantém os webhooks cadastrados e envia a cada um os eventos publicados no hub de eventos
/// </summary>
public class WebhookController
{
  private readonly IWebHookEventHub webHookEventHub;
  private readonly IEventDataEventHub eventDataEventHub;
  private readonly IMapper mapper;
  private readonly ILogger<WebhookController> logger;
  /// <summary>
  /// One client is reused for every send instead of creating one per request.
  /// </summary>
  private readonly HttpClient httpClient = new();
  /// <summary>
  /// A concurrent dictionary lets the hub callbacks write while OnEvent reads. It is keyed by the
  /// webhook Guid from the event args.
  /// </summary>
  private readonly ConcurrentDictionary<Guid, WebhookDataBO> webhooks = new();

  public WebhookController(IWebHookEventHub webHookEventHub, IEventDataEventHub eventDataEventHub,
    IMapper mapper, ILogger<WebhookController> logger)
  {
    this.webHookEventHub = webHookEventHub;
    this.eventDataEventHub = eventDataEventHub;
    this.mapper = mapper;
    this.logger = logger;
  }

  public void Start()
  {
    webHookEventHub.AddSubscribe(OnWebhookSaved);
    webHookEventHub.UpdateSubscribe(OnWebhookSaved);
    webHookEventHub.DeleteSubscribe(OnWebhookDeleted);
    eventDataEventHub.SubscribeEvent(OnEvent);
  }

  private void OnWebhookSaved(object? sender, WebhookEventArgs args)
  {
    // The indexer adds or replaces, so the same handler serves both add and update, and a repeated
    // Id overwrites the earlier entry.
    webhooks[args.Id] = args.WebhookDataBO;
  }

  private void OnWebhookDeleted(object? sender, WebhookDeleteEventArgs args)
  {
    // An Id that is not held is ignored.
    webhooks.TryRemove(args.Id, out _);
  }

  private void OnEvent(object? sender, EventHubEventArgs args)
  {
    foreach (var eventBO in args.Events)
    {
      var eventApi = mapper.Map<EventApiVO>(eventBO);
      eventApi.Description = Enumerations.GetEnumDescription(eventApi.EventType);

      // Values is a snapshot, so webhooks saved or deleted during this loop do not change which
      // webhooks get this event.
      foreach (var webhook in webhooks.Values)
      {
        // Not awaited: OnEvent returns once every send has started, and the sends run
        // concurrently. SendAsync catches every exception, so the discarded tasks never fault.
        _ = SendAsync(webhook, eventApi);
      }
    }
  }

  private async Task SendAsync(WebhookDataBO webhook, EventApiVO eventApi)
  {
    try
    {
      using var request = new HttpRequestMessage(HttpMethod.Post, GetUrl(webhook))
      {
        Content = new StringContent(JsonConvert.SerializeObject(eventApi), Encoding.UTF8, "application/json")
      };

      // Taken only when the token does not go in the query. For example, HeaderValue "Bearer" and
      // Token "abc" give a HeaderField header with the value "Bearer abc".
      if (!string.IsNullOrWhiteSpace(webhook.Token) && string.IsNullOrWhiteSpace(webhook.QueryAttribute))
      {
        request.Headers.TryAddWithoutValidation(webhook.HeaderField, $"{webhook.HeaderValue} {webhook.Token}");
      }

      using var response = await httpClient.SendAsync(request);
      response.EnsureSuccessStatusCode();
    }
    catch (Exception ex)
    {
      logger.LogError(ex, "Falha ao enviar o evento {EventType} ao webhook {Url}", eventApi.EventType, webhook.Url);
    }
  }

  private static string GetUrl(WebhookDataBO webhook)
  {
    // With a token and a query attribute, the token is appended. For example, a Url ending in
    // "hook?a=1" with QueryAttribute "key" and Token "t 1" ends in "hook?a=1&key=t%201"; a Url
    // without '?' gets "?key=t%201".
    if (string.IsNullOrWhiteSpace(webhook.Token) || string.IsNullOrWhiteSpace(webhook.QueryAttribute))
      return webhook.Url;

    var separator = webhook.Url.Contains('?') ? "&" : "?";
    return $"{webhook.Url}{separator}{Uri.EscapeDataString(webhook.QueryAttribute)}={Uri.EscapeDataString(webhook.Token)}";
  }
}
