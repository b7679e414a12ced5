/*
 * Sits between the people endpoints and IPeopleService. It maps request models to PersonDataVO
 * with AutoMapper, calls the service, and maps results back to PersonDetailsVO. Each method wraps
 * its work in try/catch. Success gives Sucessfull true with Data. An exception from mapping or the
 * service is logged with the account id and returned as Sucessfull false, with the exception type
 * name in ErrorType and its message in MessageError. The class keeps no state beyond its injected
 * dependencies.
 */
using AutoMapper;
using Microsoft.Extensions.Logging;
using ParkingLotControl.InternalModels;
using ParkingLotControl.Shared.Interface;
using ParkingLotControl.Shared.Models;
using System;
using System.Threading.Tasks;

namespace ParkingLotControl.Controllers.People
{
    public class PeopleApiService
    {
        private readonly IMapper mapper;
        private readonly ILogger<PeopleApiService> logger;
        private readonly IPeopleService peopleService;

        public PeopleApiService(IPeopleService peopleService, IMapper mapper, ILogger<PeopleApiService> logger)
        {
            this.mapper = mapper;
            this.logger = logger;
            this.peopleService = peopleService;
        }

        public async Task<ResultDataVO<EntityVO<Guid>>> CreateAsync(Guid accountId, PersonVO personVO)
        {
            try
            {
                // Mapping runs inside the try, so a mapping failure becomes a failed result just
                // as a service error does.
                var personData = mapper.Map<PersonDataVO>(personVO);

                // The Guid from AddAsync is wrapped in EntityVO, so the response is an object with
                // an Entity property rather than a bare value.
                return new ResultDataVO<EntityVO<Guid>>
                {
                    Data = new EntityVO<Guid>
                    {
                        Entity = await peopleService.AddAsync(accountId, personData)
                    },
                    Sucessfull = true
                };
            }
            catch (Exception ex)
            {
                // Names and AccountId become structured log properties. In the returned envelope
                // Data stays null, and ErrorType holds only the short type name, for example
                // InvalidOperationException.
                logger.LogError(ex, "Falha ao cadastrar pessoas {Name} na conta {AccountId}", personVO.Name, accountId);

                return new ResultDataVO<EntityVO<Guid>>
                {
                    Data = null,
                    ErrorType = ex.GetType().Name,
                    MessageError = ex.Message,
                    Sucessfull = false
                };
            }
        }

        public async Task<ResultDataVO<EntityVO<Guid>>> UpdateAsync(Guid accountId, Guid personGuid, PersonVO personVO)
        {
            try
            {
                var personData = mapper.Map<PersonDataVO>(personVO);

                // The route id overwrites whatever the mapper put in IdentifierId, so the request
                // body cannot change which person is updated.
                personData.IdentifierId = personGuid;

                return new ResultDataVO<EntityVO<Guid>>
                {
                    Data = new EntityVO<Guid>
                    {
                        Entity = await peopleService.UpdateAsync(accountId, personData)
                    },
                    Sucessfull = true
                };
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Falha ao atualizar pessoas {Name} na conta {AccountId}", personVO.Name, accountId);

                return new ResultDataVO<EntityVO<Guid>>
                {
                    Data = null,
                    ErrorType = ex.GetType().Name,
                    MessageError = ex.Message,
                    Sucessfull = false
                };
            }
        }

        public async Task<ResultVO> DeleteAsync(Guid accountId, Guid personGuid)
        {
            try
            {
                // The service returns nothing to wrap, so success carries no data.
                await peopleService.DeleteAsync(accountId, personGuid);

                return new ResultVO
                {
                    Sucessfull = true
                };
            }
            catch (Exception ex)
            {
                // Delete has no model, so the person id identifies the failed record in the log
                // instead of a name.
                logger.LogError(ex, "Falha ao remover pessoa com identificador {PersonGuid} na conta {AccountId}", personGuid, accountId);

                return new ResultVO
                {
                    ErrorType = ex.GetType().Name,
                    MessageError = ex.Message,
                    Sucessfull = false
                };
            }
        }

        public async Task<ResultDataVO<WrapperList<PersonDetailsVO>>> GetAllAsync(Guid accountId)
        {
            try
            {
                // The result is mapped to List<PersonDetailsVO> and wrapped in WrapperList, so
                // callers get an object holding List rather than a raw array.
                var people = await peopleService.GetAllAsync(accountId);

                return new ResultDataVO<WrapperList<PersonDetailsVO>>
                {
                    Data = new WrapperList<PersonDetailsVO>
                    {
                        List = mapper.Map<System.Collections.Generic.List<PersonDetailsVO>>(people)
                    },
                    Sucessfull = true
                };
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Falha ao buscar pessoas na conta {AccountId}", accountId);

                return new ResultDataVO<WrapperList<PersonDetailsVO>>
                {
                    Data = null,
                    ErrorType = ex.GetType().Name,
                    MessageError = ex.Message,
                    Sucessfull = false
                };
            }
        }

        public async Task<ResultDataVO<PersonDetailsVO>> GetOneById(Guid accountId, Guid personGuid)
        {
            try
            {
                // Mapping follows the await inside the same try, so a failure in either the lookup
                // or the mapping produces the error envelope.
                var peopleData = await peopleService.GetByIdentifier(accountId, personGuid);

                return new ResultDataVO<PersonDetailsVO>
                {
                    Data = mapper.Map<PersonDetailsVO>(peopleData),
                    Sucessfull = true
                };
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Falha ao buscar pessoa {PersonGuid} na conta {AccountId}", personGuid, accountId);

                return new ResultDataVO<PersonDetailsVO>
                {
                    Data = null,
                    ErrorType = ex.GetType().Name,
                    MessageError = ex.Message,
                    Sucessfull = false
                };
            }
        }
    }
}
