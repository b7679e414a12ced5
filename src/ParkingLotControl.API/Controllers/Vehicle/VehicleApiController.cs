/*
 * Version 1.0 HTTP endpoints for an account's vehicles. Each action forwards route and body values
 * to VehicleApiService and translates its result: Sucessfull false becomes 400 carrying the whole
 * envelope, and success becomes 200 with Data, or an empty 200 for delete.
 */
using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using ParkingLotControl.InternalModels;
using ParkingLotControl.Shared.Models;
using System;
using System.Threading.Tasks;

namespace ParkingLotControl.Controllers.Vehicle
{
    /// <summary>
    /// The version literal is repeated here and in each MapToApiVersion, and all six occurrences
    /// must change together.
    /// </summary>
    [Route("api/v{version:apiVersion}")]
    [ApiVersion("1.0")]
    [ApiController]
    [Tags("Vehicle")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class VehicleApiController : ControllerBase
    {
        private readonly VehicleApiService vehicleApiService;

        public VehicleApiController(VehicleApiService vehicleApiService)
        {
            this.vehicleApiService = vehicleApiService;
        }

        /// <summary>
        /// The route parameter is spelled accoundId, and binding works only because the method
        /// parameter uses the same name.
        /// </summary>
        [HttpGet("accounts/{accoundId:guid}/vehicles")]
        [MapToApiVersion("1.0")]
        public async Task<IActionResult> GetAll(Guid accoundId)
        {
            var res = await vehicleApiService.GetAllAsync(accoundId);

            return !res.Sucessfull ? BadRequest(res) : Ok(res.Data);
        }

        [HttpGet("accounts/{accountId:guid}/vehicles/{vehicleId:guid}")]
        [MapToApiVersion("1.0")]
        public async Task<IActionResult> GetById(Guid accountId, Guid vehicleId)
        {
            var res = await vehicleApiService.GetOneAsync(accountId, vehicleId);

            return !res.Sucessfull ? BadRequest(res) : Ok(res.Data);
        }

        /// <summary>
        /// With [ApiController], VehicleCreateVO is read from the request body, and model
        /// validation errors return 400 before this runs.
        /// </summary>
        [HttpPost("accounts/{accountId:guid}/vehicles")]
        [MapToApiVersion("1.0")]
        public async Task<IActionResult> CreateAsync(Guid accountId, VehicleCreateVO vehicle)
        {
            var res = await vehicleApiService.CreateAsync(accountId, vehicle);

            return !res.Sucessfull ? BadRequest(res) : Ok(res.Data);
        }

        /// <summary>
        /// vehicleId comes from the route, while the body reuses the create model.
        /// </summary>
        [HttpPut("accounts/{accountId:guid}/vehicles/{vehicleId:guid}")]
        [MapToApiVersion("1.0")]
        public async Task<IActionResult> UpdateAsync(Guid accountId, Guid vehicleId, VehicleCreateVO vehicle)
        {
            var res = await vehicleApiService.UpdateAsync(accountId, vehicleId, vehicle);

            return !res.Sucessfull ? BadRequest(res) : Ok(res.Data);
        }

        [HttpDelete("accounts/{accountId:guid}/vehicles/{vehicleId:guid}")]
        [MapToApiVersion("1.0")]
        public async Task<IActionResult> DeleteAsync(Guid accountId, Guid vehicleId)
        {
            var res = await vehicleApiService.DeleteAsync(accountId, vehicleId);

            // Delete has no payload, so success is an empty 200.
            return !res.Sucessfull ? BadRequest(res) : Ok();
        }
    }

}
