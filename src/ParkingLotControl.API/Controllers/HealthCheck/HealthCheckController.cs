/*
 * Answers GET IsAlive under the version 1.0 route with a fixed body whose IsAlive is true.
 */
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;

namespace ParkingLotControl.Controllers.HealthCheck;

[ApiController]
[Route("api/v{version:apiVersion}/[controller]")]
public class HealthCheckController : ControllerBase
{
    [HttpGet("IsAlive")]
    [MapToApiVersion("1.0")]
    public IActionResult IsAlive() => Ok(new { IsAlive = true });
}
