/*
 * Holds webhook settings. It adds them under a new Guid, reads, updates and deletes them by that
 * Guid, and lists all of them. AutoMapper converts between WebhookDataBO and WebhookDto on reads
 * and adds, while updates copy fields by hand.
 */
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using ParkingLotControl.Infrastructure.Postgres;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Models;
using System.Collections.Generic;

namespace ParkingLotControl.Repository.Services;

public class WebhookRepositoryService : GenericRepositoryService<WebhookDto>, IWebhookRepository
{
    public WebhookRepositoryService(DataBaseService baseService, IMapper mapper)
    : base(baseService, mapper)
    {
    }

    public Task<(int Id, Guid IdentifierId)> AddAsync(WebhookDataBO webhook)
    {
        WebhookDto dto = mapper.Map<WebhookDto>(webhook);
        // The Guid is set on the DTO after mapping, so it overrides any mapped value and leaves
        // the caller's object unchanged.
        dto.IdentifierId = Guid.NewGuid();
        return base.AddAsync(dto);
    }

    public Task DeleteByAsync(Guid id)
    {
        return base.DeleteByIdentifier(id);
    }

    public async Task<List<WebhookDataBO>> GetAllAsync()
    {
        // Reads the whole Webhooks set directly, with no account filter.
        List<WebhookDto> webhookDtoList = await database.Webhooks.AsNoTracking().ToListAsync();
        return mapper.Map<List<WebhookDataBO>>(webhookDtoList);
    }

    public async Task<WebhookDataBO> GetByAsync(Guid id)
    {
        WebhookDto dto = await base.GetByIdentifierAsNoTracking(id);
        return mapper.Map<WebhookDataBO>(dto);
    }

    public async Task<(int Id, Guid Identifier)> UpdateAsync(Guid id, WebhookDataBO webhook)
    {
        WebhookDto dto = await base.GetByIdentifier(id);
        dto.Token = webhook.Token;
        dto.HeaderValue = webhook.HeaderValue;
        dto.Url = webhook.Url;
        dto.HeaderField = webhook.HeaderField;
        dto.QueryAttribute = webhook.QueryAttribute;
        return await base.UpdateAsync(dto);
    }
}
