/*
 * Exposes account listing, creation and editing over HTTP at API version 1.0, passing each call to
 * AccountApiService and turning its result envelope into a status code. A failed result is
 * returned whole as 400, so the client sees the error message and type. A successful one returns
 * only its Data as 200.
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
[Tags("Account")]
[ExcludeFromCodeCoverage]
public class AccountApiController(AccountApiService accountApiService) : ControllerBase
{
    [HttpGet("accounts")]
    [MapToApiVersion("1.0")]
    public async Task<IActionResult> GetAll()
    {
        ResultDataVO<WrapperList<AccountDetailVO>> result = await accountApiService.GetAllAsync();

        if (!result.Sucessfull)
            return BadRequest(result);
        else
            return Ok(result.Data);
    }

    [HttpPost("accounts")]
    [MapToApiVersion("1.0")]
    public async Task<IActionResult> CreateAsync()
    {
        // Takes no request body, because the service always creates the account as active.
        ResultDataVO<EntityVO<Guid>> result = await accountApiService.CreateAsync();

        if (!result.Sucessfull)
            return BadRequest(result);
        else
            return Ok(result.Data);
    }

    /// <summary>
    /// The :Guid constraint means an id that is not a GUID never matches this route.
    /// </summary>
    [HttpPut("accounts/{id:Guid}")]
    [MapToApiVersion("1.0")]
    public async Task<IActionResult> EditAccount(Guid id, AccountEditVO editVO)
    {
        ResultDataVO<EntityVO<Guid>> result = await accountApiService.UpdateAsync(id, editVO);

        if (!result.Sucessfull)
            return BadRequest(result);
        else
            return Ok(result.Data);
    }
}
