using Asp.Versioning;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using ParkingLotControl.Shared.Models;

namespace ParkingLotControl.Controllers.Access;

[Controller]
[Route("api/v{version:apiVersion}")]
[ApiVersion("1.0")]
[Tags("Access")]
public class AccessApiController : ControllerBase
{
    private readonly AccessApiService accessApiService;
    public AccessApiController(AccessApiService accessApiService)
    {
        this.accessApiService = accessApiService;
    }
        
    /// <summary>
    /// Registro de acesso a garagem
    /// </summary>
    /// <param name="accessVO"></param>
    /// <response code="200">Retorna informações sobre a liberação do acesso a garagem</response>
    /// <response code="401">Usuário não esta logado</response>
    /// <response code="404">Nenhuma autorização encontrada</response> 
    [HttpPost("access")]
    [MapToApiVersion("1.0")]
    public async Task<IActionResult> RecordAccess([FromBody] AccessVO accessVO)
    {
        // Any exception from RecordAccess is not caught here and goes to the ASP.NET Core
        // pipeline. Otherwise the response is 200 with an empty body.
        await accessApiService.RecordAccess(accessVO);
        return Ok();
    }
}
