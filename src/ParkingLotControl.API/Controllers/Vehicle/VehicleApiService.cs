/*
 * Adapts IVehicleService calls into ResultVO and ResultDataVO envelopes for the vehicle
 * controller. Create and update map VehicleCreateVO to VehicleDataVO before calling the service,
 * and the reads map service output to VehicleDetailVO. Each method catches exceptions from mapping
 * or the service and logs them with the account id. It then returns Sucessfull false with the
 * exception type name and message, and null Data where the envelope has one. The only state is the
 * injected service, mapper and logger.
 */
using AutoMapper;
using Microsoft.Extensions.Logging;
using ParkingLotControl.InternalModels;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Models;
using System;
using System.Threading.Tasks;

namespace ParkingLotControl.Controllers.Vehicle
{
    public class VehicleApiService
    {
        private readonly IVehicleService vehicleService;
        private readonly IMapper mapper;
        private readonly ILogger<VehicleApiService> logger;

        public VehicleApiService(IVehicleService vehicleService, IMapper mapper, ILogger<VehicleApiService> logger)
        {
            this.vehicleService = vehicleService;
            this.mapper = mapper;
            this.logger = logger;
        }

        public async Task<ResultDataVO<WrapperList<VehicleDetailVO>>> GetAllAsync(Guid accountId)
        {
            try
            {
                // The service call is awaited inside the mapper argument, so both steps run within
                // the try, and a failure in either yields the error envelope.
                return new ResultDataVO<WrapperList<VehicleDetailVO>>
                {
                    Data = new WrapperList<VehicleDetailVO>
                    {
                        List = mapper.Map<System.Collections.Generic.List<VehicleDetailVO>>(await vehicleService.GetAllAsync(accountId))
                    },
                    Sucessfull = true,
                };
            }
            catch (Exception ex)
            {
                // ErrorType receives the bare type name without its namespace, for example
                // ArgumentException.
                logger.LogError(ex, "Fala ao buscar veículos da conta {AccountId}", accountId);

                return new ResultDataVO<WrapperList<VehicleDetailVO>>
                {
                    Data = null,
                    Sucessfull = false,
                    ErrorType = ex.GetType().Name,
                    MessageError = ex.Message
                };
            }
        }

        public async Task<ResultDataVO<VehicleDetailVO>> GetOneAsync(Guid accountId, Guid vehicleId)
        {
            try
            {
                return new ResultDataVO<VehicleDetailVO>
                {
                    Data = mapper.Map<VehicleDetailVO>(await vehicleService.GetByVehicleIdentifierIdAsync(accountId, vehicleId)),
                    Sucessfull = true,
                };
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Fala ao buscar veículo {VehicleId} da conta {AccountId}", vehicleId, accountId);

                return new ResultDataVO<VehicleDetailVO>
                {
                    Data = null,
                    Sucessfull = false,
                    ErrorType = ex.GetType().Name,
                    MessageError = ex.Message
                };
            }
        }

        public async Task<ResultDataVO<EntityVO<Guid>>> CreateAsync(Guid acccountId, VehicleCreateVO vehicle)
        {
            try
            {
                // Mapping happens before the service call. If either step throws, the catch logs
                // the plate read from the incoming model.
                var vehicleData = mapper.Map<VehicleDataVO>(vehicle);
                
                return new ResultDataVO<EntityVO<Guid>>
                {
                    Data = new EntityVO<Guid>
                    {
                        Entity = await vehicleService.AddAsync(acccountId, vehicleData)
                    },
                    Sucessfull = true,
                };
            }
            catch (Exception ex)
            {
                // The plate and account id are logged as structured properties, while the client
                // sees only the type name and message.
                logger.LogError(ex, "Falha ao cadastrar veículo de placa {Plate} na conta {CccountId}.", vehicle.Plate, acccountId);

                return new ResultDataVO<EntityVO<Guid>>
                {
                    Data = null,
                    Sucessfull = false,
                    ErrorType = ex.GetType().Name,
                    MessageError = ex.Message
                };
            }
        }

        public async Task<ResultDataVO<EntityVO<Guid>>> UpdateAsync(Guid acccountId, Guid vehicleId, VehicleCreateVO vehicle)
        {
            try
            {
                var vehicleData = mapper.Map<VehicleDataVO>(vehicle);
                // The route id overwrites the mapped IdentifierId, so the update targets the
                // vehicle named in the path whatever the body holds.
                vehicleData.IdentifierId = vehicleId;

                return new ResultDataVO<EntityVO<Guid>>
                {
                    Data = new EntityVO<Guid>
                    {
                        Entity = await vehicleService.UpdateAsync(acccountId, vehicleData)
                    },
                    Sucessfull = true,
                };
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Falha ao atualizar veículo de placa {Plate} na conta {CccountId}.", vehicle.Plate, acccountId);

                return new ResultDataVO<EntityVO<Guid>>
                {
                    Data = null,
                    Sucessfull = false,
                    ErrorType = ex.GetType().Name,
                    MessageError = ex.Message
                };
            }
        }

        public async Task<ResultVO> DeleteAsync(Guid acccountId, Guid vehicleId)
        {
            try
            {
                // The success envelope is built before the delete but returned only if DeleteAsync
                // completes. If DeleteAsync throws, control jumps to the catch and this object is
                // discarded.
                var result = new ResultVO
                {
                    Sucessfull = true
                };

                await vehicleService.DeleteAsync(acccountId, vehicleId);

                return result;
            }
            catch (Exception ex)
            {
                // Delete has no model, so the vehicle id is logged instead of a plate.
                logger.LogError(ex, "Falha ao remover veículo {VehicleId} na conta {CccountId}.", vehicleId, acccountId);

                return new ResultVO
                {
                    Sucessfull = false,
                    ErrorType = ex.GetType().Name,
                    MessageError = ex.Message
                };
            }
        }
    }
}
