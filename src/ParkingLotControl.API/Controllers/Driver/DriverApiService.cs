/*
 * Wraps the driver service for the driver endpoints: linking people to vehicles, listing the links
 * from either side and removing them. Each method calls IDriverService once and, where it returns
 * data, maps entities to view objects with AutoMapper. Any exception becomes a failed result
 * instead of escaping. A failed result carries Sucessfull false, the exception's short type name
 * and its message, and no data. DriverApiController answers a failure with 400 and the whole
 * result, and a success with 200 and only Data.
 */
using Microsoft.Extensions.Logging;
using ParkingLotControl.InternalModels;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Models;
using AutoMapper;
using ParkingLotControl.Shared.Models.RulesBusiness;

namespace ParkingLotControl.Controllers.Driver;

public class DriverApiService
{
    private readonly IDriverService driverService;
    /// <summary>
    /// Declared as the non-generic ILogger but filled from the injected
    /// ILogger&lt;DriverApiService&gt;, so log entries still carry this class as their category.
    /// </summary>
    private readonly ILogger logger;
    private readonly IMapper mapper;
        
    public DriverApiService(IDriverService driverService, ILogger<DriverApiService> logger, IMapper mapper)
    {
        this.driverService = driverService;
        this.logger = logger;
        this.mapper = mapper;
    }

    /// <summary>
    /// The awaited service call and the mapping both run inside the object initializer, so an
    /// exception from either is raised before any result exists and reaches the catch below; the
    /// list is wrapped in WrapperList rather than returned bare.
    /// </summary>
    public async Task<ResultDataVO<WrapperList<VehicleDetailVO>>> GetAllVehiclesFromPerson(Guid personId)
    {
        try
        {
            return new ResultDataVO<WrapperList<VehicleDetailVO>>
            {
                Sucessfull = true,
                Data = new WrapperList<VehicleDetailVO>
                {
                    List = mapper.Map<List<VehicleDetailVO>>(await driverService.GetAllVehiclesFromDriver(personId))
                }
            };
        }
        catch (Exception e)
        {
            // Logs with the structured template, then reports failure; for a thrown
            // InvalidOperationException the result holds ErrorType "InvalidOperationException".
            logger.LogError(e, "Não foi possivel buscar os veículos da pessoa {PersonId}.", personId);

            return new ResultDataVO<WrapperList<VehicleDetailVO>>
            {
                Sucessfull = false,
                Data = null,
                ErrorType = e.GetType().Name,
                MessageError = e.Message
            };
        }
    }
    
    /// <summary>
    /// Mirror of GetAllVehiclesFromPerson for the other side of the link: the drivers of one
    /// vehicle, mapped to PersonDetailsVO.
    /// </summary>
    public async Task<ResultDataVO<WrapperList<PersonDetailsVO>>> GetAllDriversFromVehicle(Guid vehicleId)
    {
        try
        {
            return new ResultDataVO<WrapperList<PersonDetailsVO>>
            {
                Sucessfull = true,
                Data = new WrapperList<PersonDetailsVO>
                {
                    List = mapper.Map<List<PersonDetailsVO>>(await driverService.GetAllDriversFromVehicle(vehicleId))
                }
            };
        }
        catch (Exception e)
        {
            logger.LogError(e, "Não foi possivel buscar os veículos da pessoa {PersonId}.", vehicleId);

            return new ResultDataVO<WrapperList<PersonDetailsVO>>
            {
                Sucessfull = false,
                Data = null,
                ErrorType = e.GetType().Name,
                MessageError = e.Message
            };
        }
    }

    /// <summary>
    /// Builds a DriverDataVO from the two ids and returns, as Entity, the Guid that AddAsync gives
    /// back for the new link.
    /// </summary>
    public async Task<ResultDataVO<EntityVO<Guid>>> CreateAsync(Guid personId, Guid vehicleId)
    {
        try
        {
            return new ResultDataVO<EntityVO<Guid>>
            {
                Data = new EntityVO<Guid>
                {
                    Entity = await driverService.AddAsync(new DriverDataVO
                    {
                        PersonIdentifierId = personId,
                        VehicleIdentifierId = vehicleId
                    })
                },
                Sucessfull = true
            };
        }
        catch (Exception e)
        {
            logger.LogError(e, "Não foi possivel vincular a pessoa {PersonId} no veículo {VehicleId}", personId, vehicleId);
                
            return new ResultDataVO<EntityVO<Guid>>
            {
                Sucessfull = false,
                Data = null,
                ErrorType = e.GetType().Name,
                MessageError = e.Message
            };
        }
    }

    /// <summary>
    /// Passes one id to DeleteBy on the driver service; the other delete methods follow the same
    /// shape and differ only in the service call and the log text.
    /// </summary>
    public async Task<ResultVO> DeleteBy(Guid driver)
    {
        try
        {
            await driverService.DeleteBy(driver);
                
            return new ResultVO
            {
                Sucessfull = true
            };
        }
        catch (Exception e)
        {
            logger.LogError(e, "Não foi possivel remover vinculo de condutor {Driver}", driver);

            return new ResultVO
            {
                Sucessfull = false,
                ErrorType = e.GetType().Name,
                MessageError = e.Message
            };
        }
    }

    /// <summary>
    /// Sends both ids to DeleteWith, the call behind the single-link delete route.
    /// </summary>
    public async Task<ResultVO> DeleteByPersonAndVehicle(Guid person, Guid vehicle)
    {
        try
        {
            await driverService.DeleteWith(person, vehicle);

            return new ResultVO
            {
                Sucessfull = true
            };
        }
        catch (Exception e)
        {
            logger.LogError(e, "Não foi possivel remover vinculo entre pessoa {Person} e veículo {Vehicle}", person, vehicle);
            
            return new ResultVO
            {
                Sucessfull = false,
                ErrorType = e.GetType().Name,
                MessageError = e.Message
            };
        }
    }

    /// <summary>
    /// Sends the person id to DeleteAllVehiclesFromDriver; a success result has no data, so the
    /// controller answers with a bare 200.
    /// </summary>
    public async Task<ResultVO> DeleteByPerson(Guid person)
    {
        try
        {
            await driverService.DeleteAllVehiclesFromDriver(person);
            
            return new ResultVO
            {
                Sucessfull = true
            };
        }
        catch (Exception e)
        {
            logger.LogError(e, "Não foi possivel remover vinculos do veículos da pessoa {Person}", person);
            
            return new ResultVO
            {
                Sucessfull = false,
                ErrorType = e.GetType().Name,
                MessageError = e.Message
            };
        }
    }

    /// <summary>
    /// Same as DeleteByPerson, keyed by the vehicle and calling DeleteAllDriversFromVehicle.
    /// </summary>
    public async Task<ResultVO> DeleteByVehicle(Guid vehicle)
    {
        try
        {
            await driverService.DeleteAllDriversFromVehicle(vehicle);
            
            return new ResultVO
            {
                Sucessfull = true
            };
        }
        catch (Exception e)
        {
            logger.LogError(e, "Não foi possivel remover os condutores do veículo {Vehicle}", vehicle);
            
            return new ResultVO
            {
                Sucessfull = false,
                ErrorType = e.GetType().Name,
                MessageError = e.Message
            };
        }
    }
}
