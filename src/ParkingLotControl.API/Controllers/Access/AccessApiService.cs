/*
 * Maps an incoming access record to AccessDataVO and hands it to the access service for saving,
 * logging any failure on the way out.
 */
using AutoMapper;
using Microsoft.Extensions.Logging;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Models;

namespace ParkingLotControl.Controllers.Access;

public class AccessApiService
{
    private readonly IMapper _mapper;
    private readonly IAccessService _accessService;
    private readonly ILogger<AccessApiService> _logger;

    public AccessApiService(IAccessService accessService, IMapper mapper, ILogger<AccessApiService> logger)
    {
        _mapper = mapper;
        _accessService = accessService;
        _logger = logger;
    }

    public async Task RecordAccess(AccessVO accessVO)
    {
        try
        {
            var access = _mapper.Map<AccessDataVO>(accessVO);

            await _accessService.SaveAccess(access);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Falha ao cadastrar transação de acesso");
            // Logs and then rethrows, so unlike the other API services a failure escapes to the
            // caller; a bare throw keeps the original stack trace.
            throw;
        }
    }
}
