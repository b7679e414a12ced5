/*
 * Provides create, update, read, list and delete endpoints for webhooks at API version 1.0, each a
 * thin pass-through to WebhookApiService. Every action checks Sucessfull on the returned envelope.
 * On failure the full envelope, with its error message and type, is sent as 400. On success only
 * Data is sent as 200, and delete sends an empty 200 because its result carries no data.
 */
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using ParkingLotControl.Shared.Models;
using System.Diagnostics.CodeAnalysis;

namespace ParkingLotControl.Controllers.Webhook;

[ApiController]
[ApiVersion("1.0")]
[Route("api/v{version:apiVersion}")]
[Tags("Webhhok")]
[ExcludeFromCodeCoverage]
public class WebhookApiController(WebhookApiService webhookApiService) : ControllerBase
{
    [HttpPost("webhook")]
    [MapToApiVersion("1.0")]
    public async Task<IActionResult> AddAsync(WebhookVO webhook)
    {
        var result = await webhookApiService.AddAsync(webhook);

        if (!result.Sucessfull)
        {
            return BadRequest(result);
        }
        else
        {
            return Ok(result.Data);
        }
    }

    /// <summary>
    /// The id in the route picks the webhook, and the body supplies the new values in the same
    /// WebhookVO shape used for creation.
    /// </summary>
    [HttpPut("webhook/{id:guid}")]
    [MapToApiVersion("1.0")]
    public async Task<IActionResult> UpdateAsync(Guid id, WebhookVO webhook)
    {
        var result = await webhookApiService.UpdateAsync(id, webhook);
        if (!result.Sucessfull)
        {
            return BadRequest(result);
        }
        else
        {
            return Ok(result.Data);
        }
    }

    [HttpGet("webhook/{id:guid}")]
    [MapToApiVersion("1.0")]
    public async Task<IActionResult> GetByAsync(Guid id)
    {
        var result = await webhookApiService.GetByAsync(id);

        if (!result.Sucessfull)
        {
            return BadRequest(result);
        }
        else
        {
            return Ok(result.Data);
        }
    }

    /// <summary>
    /// Returns the list wrapped in an object with a List property, not as a bare JSON array.
    /// </summary>
    [HttpGet("webhook")]
    [MapToApiVersion("1.0")]
    public async Task<IActionResult> GetAllAsync()
    {
        var result = await webhookApiService.GetAllAsync();

        if (!result.Sucessfull)
        {
            return BadRequest(result);
        }
        else
        {
            return Ok(result.Data);
        }
    }

    [HttpDelete("webhook/{id:guid}")]
    [MapToApiVersion("1.0")]
    public async Task<IActionResult> DeleteByAsync(Guid id)
    {
        var result = await webhookApiService.DeleteAsync(id);
        if (!result.Sucessfull)
        {
            return BadRequest(result);
        }
        else
        {
            return Ok();
        }
    }
}
