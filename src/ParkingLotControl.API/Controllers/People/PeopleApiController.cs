/*
 * Serves the people that belong to an account, with every route nested under the account id, and
 * forwards each request to PeopleApiService without checks of its own. As in the other
 * controllers, a result with Sucessfull false goes back as 400 carrying the whole result object.
 * Success returns only Data as 200, and the delete action returns an empty 200 because it has no
 * data to send.
 */
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using ParkingLotControl.InternalModels;
using ParkingLotControl.Shared.Models;
using System.Diagnostics.CodeAnalysis;

namespace ParkingLotControl.Controllers;

[ApiController]
[ApiVersion("1.0")]
[Route("api/v{version:apiVersion}")]
[Tags("People")]
[ExcludeFromCodeCoverage]
public class PeopleApiController(ParkingLotControl.Controllers.People.PeopleApiService peopleApiService) : ControllerBase
{
    [HttpGet("accounts/{accountId:guid}/people")]
    [MapToApiVersion("1.0")]
    public async Task<IActionResult> GetAllAsync(Guid accountId)
    {
        var result = await peopleApiService.GetAllAsync(accountId);

        if (!result.Sucessfull)
            return BadRequest(result);
        else
            return Ok(result.Data);
    }

    [HttpGet("accounts/{accountId:guid}/people/{personId:guid}")]
    [MapToApiVersion("1.0")]
    public async Task<IActionResult> Get(Guid accountId, Guid personId)
    {
        var result = await peopleApiService.GetOneById(accountId, personId);

        if (!result.Sucessfull)
            return BadRequest(result);
        else
            return Ok(result.Data);
    }

    [HttpPost("accounts/{accountId:guid}/people")]
    [MapToApiVersion("1.0")]
    public async Task<IActionResult> CreateAsync(Guid accountId, PersonVO personVO)
    {
        var result = await peopleApiService.CreateAsync(accountId,personVO);

        if (!result.Sucessfull)
            return BadRequest(result);
        else
            return Ok(result.Data);
    }

    /// <summary>
    /// The person to update is chosen by the personId in the route, which is passed alongside the
    /// personVO from the body.
    /// </summary>
    [HttpPut("accounts/{accountId:guid}/people/{personId:guid}")]
    [MapToApiVersion("1.0")]
    public async Task<IActionResult> updateAsync(Guid accountId, Guid personId, PersonVO personVO)
    {
        var result = await peopleApiService.UpdateAsync(accountId, personId, personVO);

        if (!result.Sucessfull)
            return BadRequest(result);
        else
            return Ok(result.Data);
    }

    /// <summary>
    /// Both attributes route to this one action, so the singular path
    /// account/{accountId}/person/{personId} and the plural path used by the other actions delete
    /// in the same way.
    /// </summary>
    [HttpDelete("account/{accountId:guid}/person/{personId:guid}")]
    [HttpDelete("accounts/{accountId:guid}/people/{personId:guid}")]
    [MapToApiVersion("1.0")]
    public async Task<IActionResult> DeleteAsync(Guid accountId, Guid personId)
    {
        var result = await peopleApiService.DeleteAsync(accountId, personId);

        if (!result.Sucessfull)
            return BadRequest(result);
        else
            return Ok();
    }
}
