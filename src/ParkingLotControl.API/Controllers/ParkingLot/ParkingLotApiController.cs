/*
 * Exposes version 1.0 HTTP endpoints that list, read, report counts for, create, update and delete
 * parking lots under an account. Each action awaits one ParkingLotApiService call and turns its
 * result into a response: when Sucessfull is false the whole result goes back as 400, otherwise
 * 200 with only Data, or an empty 200 for delete. The controller holds only the injected service.
 */
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Models;
using System;
using System.Threading.Tasks;

namespace ParkingLotControl.Controllers.ParkingLot
{
    /// <summary>
    /// The version is read from the path segment after v, and the guid constraints stop non-GUID
    /// ids from matching these routes.
    /// </summary>
    [Route("api/v{version:apiVersion}")]
    [ApiVersion(API_VERSION)]
    [ApiController]
    [Tags("ParkingLot")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class ParkingLotApiController : ControllerBase
    {
        /// <summary>
        /// Both the class-level ApiVersion and every MapToApiVersion read this value, so changing
        /// it moves all actions at once. It is const because attribute arguments must be
        /// compile-time constants.
        /// </summary>
        private const string API_VERSION = "1.0";

        private readonly ParkingLotApiService parkingLotApiService;

        public ParkingLotApiController(ParkingLotApiService parkingLotApiService)
        {
            this.parkingLotApiService = parkingLotApiService;
        }

        [HttpGet("accounts/{accountId:guid}/parking-lots")]
        [MapToApiVersion(API_VERSION)]
        public async Task<IActionResult> GetAllFromAccountAsync(Guid accountId)
        {
            var res = await parkingLotApiService.GetAllFromAccount(accountId);

            // On failure the client gets the full envelope with its error fields. On success Data
            // is unwrapped, so the client gets the bare payload.
            return !res.Sucessfull ? BadRequest(res) : Ok(res.Data);
        }

        [HttpGet("accounts/{accountId:guid}/parking-lots/{id:guid}")]
        [MapToApiVersion(API_VERSION)]
        public async Task<IActionResult> GetByIdAsync(Guid accountId, Guid id)
        {
            var res = await parkingLotApiService.GetBy(accountId, id);

            return !res.Sucessfull ? BadRequest(res) : Ok(res.Data);
        }

        [HttpGet("accounts/{accountId:guid}/parking-lots/{id:guid}/report-count")]
        [MapToApiVersion(API_VERSION)]
        public async Task<IActionResult> GetLogsAsync(Guid accountId, Guid id)
        {
            // Routed to the report-count path. The response body is whatever GetCounterReport puts
            // in Data.
            var res = await parkingLotApiService.GetCounterReport(accountId, id);

            return !res.Sucessfull ? BadRequest(res) : Ok(res.Data);
        }

        /// <summary>
        /// Because of [ApiController], ParkingLotCreateVO is bound from the request body, and an
        /// invalid model is rejected with 400 before this method runs.
        /// </summary>
        [HttpPost("accounts/{accountId:guid}/parking-lots")]
        [MapToApiVersion(API_VERSION)]
        public async Task<IActionResult> CrateAsync(Guid accountId, ParkingLotCreateVO parking)
        {
            var res = await parkingLotApiService.CreateAsync(accountId, parking);

            return !res.Sucessfull ? BadRequest(res) : Ok(res.Data);
        }

        /// <summary>
        /// Update reuses the create model. The lot id comes from the route, not the body.
        /// </summary>
        [HttpPut("accounts/{accountId:guid}/parking-lots/{parkingLotId:guid}")]
        [MapToApiVersion(API_VERSION)]
        public async Task<IActionResult> UpdateAsync(Guid accountId, Guid parkingLotId, ParkingLotCreateVO parking)
        {
            var res = await parkingLotApiService.UpdateAsync(accountId, parkingLotId, parking);

            return !res.Sucessfull ? BadRequest(res) : Ok(res.Data);
        }

        [HttpDelete("accounts/{accountId:guid}/parking-lots/{id:guid}")]
        [MapToApiVersion(API_VERSION)]
        public async Task<IActionResult> DeleteAsync(Guid accountId, Guid id)
        {
            var res = await parkingLotApiService.DeleteAsync(accountId, id);

            // There is no data to return, so success is an empty 200.
            return !res.Sucessfull ? BadRequest(res) : Ok();
        }
    }
}
