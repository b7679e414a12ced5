/*
 * Manages stored webhook settings. Add and update validate the data, write it through the
 * repository, then notify the webhook event hub with the id the repository returned. Delete
 * notifies the hub after the repository call, and reads pass straight to the repository. Because
 * each repository call is awaited first, the hub is told only when that call completes without
 * throwing.
 */
using ParkingLotControl.Shared.Exceptions;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Models;

namespace ParkingLog.Domain.Services;

public class WebhookService : IWebhookService
{
    private readonly IWebhookRepository webhookRepository;
    private readonly IWebHookEventHub webHookEventHub;
    public WebhookService(IWebhookRepository webhookRepository, IWebHookEventHub webHookEventHub)
    {
        this.webhookRepository = webhookRepository;
        this.webHookEventHub = webHookEventHub;
    }

    public async Task<Guid> AddAsync(WebhookDataBO webhook)
    {
        ValidData(webhook);
        var (_, id) = await webhookRepository.AddAsync(webhook);
        webHookEventHub.AddRaise(this, id, webhook);
        return id;
    }

    public async Task DeleteByAsync(Guid id)
    {
        await webhookRepository.DeleteByAsync(id);
        webHookEventHub.DeleteRaise(this, id);
    }

    public Task<List<WebhookDataBO>> GetAllAsync() => webhookRepository.GetAllAsync();

    public Task<WebhookDataBO> GetByAsync(Guid id) => webhookRepository.GetByAsync(id);

    public async Task<Guid> UpdateAsync(Guid id, WebhookDataBO webhook)
    {
        ValidData(webhook);
        // The repository returns the id that is published, and UpdateAsync returns that id rather
        // than the one passed in.
        var (_, newId) = await webhookRepository.UpdateAsync(id, webhook);
        webHookEventHub.UpdateRaise(this, newId, webhook);
        return newId;
    }

    /// <summary>
    /// Rejects a missing, malformed or non-http(s) URL, checked in that order. It then accepts data
    /// with no token, or a token paired with a query attribute or with both a header field and a
    /// value. A token on its own throws.
    /// </summary>
    private static void ValidData(WebhookDataBO data)
    {
        if (string.IsNullOrWhiteSpace(data.Url))
        {
            throw new MissingUrlException();
        }

        if (!Uri.IsWellFormedUriString(data.Url, UriKind.RelativeOrAbsolute))
        {
            throw new UrlBadFormedException();
        }

        if (!data.Url.StartsWith("http://") && !data.Url.StartsWith("https://"))
        {
            throw new UrlMissingHttpProtocolException();
        }

        if (string.IsNullOrWhiteSpace(data.Token))
        {
            return;
        }

        if (!string.IsNullOrWhiteSpace(data.QueryAttribute))
        {
            return;
        }

        if (!string.IsNullOrWhiteSpace(data.HeaderValue) && !string.IsNullOrWhiteSpace(data.HeaderField))
        {
            return;
        }

        throw new MissingTokenSettingException();
    }


}
