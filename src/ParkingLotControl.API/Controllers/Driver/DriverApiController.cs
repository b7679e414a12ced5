using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Asp.Versioning;
using System.Diagnostics.CodeAnalysis;

namespace ParkingLotControl.Controllers.Driver;

/// <summary>
/// Each action turns a failed service result into 400 with the whole result as body. A success
/// becomes 200 with only Data, or an empty body for deletes.
/// </summary>
[ApiController]
[ApiVersion(API_VERSION)]
[Route("api/v{version:apiVersion}")]
[Tags("Driver")]
[ExcludeFromCodeCoverage]
public class DriverApiController : ControllerBase
{
    /// <summary>
    /// This must match the ApiVersion and MapToApiVersion attributes. Routes are reached under
    /// api/v{version}/.
    /// </summary>
    private const string API_VERSION = "1.0";
    
    private readonly DriverApiService driverApiService;

    public DriverApiController(DriverApiService driverApiService)
    {
        this.driverApiService = driverApiService;
    }
        
    /// <summary>
    /// Obtém os veículos de um determinado motorista
    /// </summary>
    /// <param name="personId"></param>
    /// <response code="200">Lista os dados dos veículos vinculados ao motorista informado</response>
    /// <response code="400">Ocorreu um erro ao processar a requisição</response>
    [HttpGet("drivers/{personId:guid}/vehicles")]
    [MapToApiVersion(API_VERSION)]
    public async Task<IActionResult> GetByDrivers(Guid personId)
    {
        // The guid route constraint keeps non-Guid values from reaching this action.
        var result = await driverApiService.GetAllVehiclesFromPerson(personId);
        
        return result.Sucessfull is false ? BadRequest(result) : Ok(result.Data);
    }
    
    /// <summary>
    /// Obtém os possíveis motoristas para um determinado veículo
    /// </summary>
    /// <param name="vehicleId"></param>
    /// <response code="200">Lista os dados dos motoristas vinculados ao veículo informado</response>
    /// <response code="400">Ocorreu um erro ao processar a requisição</response>
    [HttpGet("vehicles/{vehicleId:guid}/drivers")]
    [MapToApiVersion(API_VERSION)]
    public async Task<IActionResult> GetByVehicles(Guid vehicleId)
    {
        var result = await driverApiService.GetAllDriversFromVehicle(vehicleId);
        
        return result.Sucessfull is false ? BadRequest(result) : Ok(result.Data);
    }
    
    /// <summary>
    /// Criar vinculo entre uma pessoa e um veículo
    /// </summary>
    /// <param name="personId"></param>
    /// <param name="vehicleId"></param>
    /// <response code="200">Retorna id do vinculo entre pessoa e veículo</response>
    /// <response code="400">Ocorreu um erro ao processar a requisição</response>
    [HttpPost("people/{personId:guid}/vehicles/{vehicleId:guid}/drivers")]
    [MapToApiVersion(API_VERSION)]
    public async Task<IActionResult> CreateAsync(Guid personId, Guid vehicleId)
    {
        // The link is built only from the two route ids; no request body is read.
        var result = await driverApiService.CreateAsync(personId, vehicleId);
        
        return result.Sucessfull is false ? BadRequest(result) : Ok(result.Data);
    }
    
    /// <summary>
    /// Remove um ou mais vinculo de veículos do piloto
    /// </summary>
    /// <param name="personId"></param>
    /// <response code="200">Os vinculos foram retirados do condutor</response>
    /// <response code="400">Ocorreu um erro ao processar a requisição</response>
    [HttpDelete("drivers/{personId:guid}/vehicles")]
    [MapToApiVersion(API_VERSION)]
    public async Task<IActionResult> DeleteByDrivers(Guid personId)
    {
        // Removes every vehicle link of this person.
        var result = await driverApiService.DeleteByPerson(personId);
        
        return result.Sucessfull is false 
            ? BadRequest(result) 
            : Ok();
    }
    
    /// <summary>
    /// Remove condutores do veículo
    /// </summary>
    /// <param name="vehicleId"></param>
    /// <response code="200">Os condutores foram retirados do veículo</response>
    /// <response code="400">Ocorreu um erro ao processar a requisição</response>
    [HttpDelete("vehicles/{vehicleId:guid}/drivers")]
    [MapToApiVersion(API_VERSION)]
    public async Task<IActionResult> DeleteByVehicle(Guid vehicleId)
    {
        // Removes every driver link of this vehicle.
        var result = await driverApiService.DeleteByVehicle(vehicleId);
        
        return result.Sucessfull is false 
            ? BadRequest(result) 
            : Ok();
    }
    
    /// <summary>
    /// Remove um vinculo de um veículo a um condutor
    /// </summary>
    /// <param name="personId"></param>
    /// <param name="vehicleId"></param>
    /// <response code="200">O condutor foi retirado do veículo informado</response>
    /// <response code="400">Ocorreu um erro ao processar a requisição</response>
    [HttpDelete("people/{personId:guid}/vehicles/{vehicleId:guid}/drivers")]
    [MapToApiVersion(API_VERSION)]
    public async Task<IActionResult> DeleteByDriverAndVehicle(Guid personId, Guid vehicleId)
    {
        // Removes only the link for this one person and vehicle pair.
        var result = await driverApiService.DeleteByPersonAndVehicle(personId ,vehicleId);
        
        return result.Sucessfull is false
            ? BadRequest(result)
            : Ok();
    }
}
