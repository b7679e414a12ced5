/*
 * Stores and reads entities of one type through two routes to the same database: the Entity
 * Framework context handles adds, updates, deletes and key lookups, and the raw connection runs
 * caller-supplied SQL through Dapper. Both come from the DataBaseService passed at construction
 * and are kept for the life of the instance. Each entity carries an integer Id and a Guid
 * IdentifierId. Lookups and deletes go by one of the two keys, and adds and updates return both as
 * a tuple.
 */
using AutoMapper;
using Dapper;
using Microsoft.EntityFrameworkCore;
using ParkingLotControl.Infrastructure.Postgres;
using ParkingLotControl.Shared.Interface.Repository;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ParkingLotControl.Repository.Services
{
    public abstract class GenericRepositoryService<TEntity> : IGenericRepository<TEntity> where TEntity : BaseDto
    {
        /// <summary>
        /// Only the Dapper-based custom SQL methods use this connection, and it shares no change
        /// tracking with the database context.
        /// </summary>
        protected IDbConnection dbConnection;
        protected DatabaseContext database;
        protected readonly IMapper mapper;

        protected GenericRepositoryService(DataBaseService baseService, IMapper mapper)
        {
            dbConnection = baseService.DbConnection;
            database = baseService.DataBase;
            this.mapper = mapper;
        }

        /// <summary>
        /// An empty Guid is replaced with a new one, so callers may leave IdentifierId unset. Id is
        /// read only after SaveChangesAsync, so a key filled in during the save is the one
        /// returned.
        /// </summary>
        public virtual async Task<(int IdKey, System.Guid GuidKey)> AddAsync(TEntity entity)
        {
            entity.IdentifierId = entity.IdentifierId == System.Guid.Empty ? System.Guid.NewGuid() : entity.IdentifierId;
            await database.AddAsync(entity);
            await database.SaveChangesAsync();
            return (entity.Id, entity.IdentifierId);
        }

        /// <summary>
        /// IdentifierId must already be set. Update marks the whole entity as modified, so every
        /// mapped column is written, not just the changed ones.
        /// </summary>
        public virtual async Task<(int IdKey, System.Guid GuidKey)> UpdateAsync(TEntity entity)
        {
            if (entity.IdentifierId == System.Guid.Empty)
            {
                throw new System.InvalidOperationException("Identificador não definido");
            }
            database.Update(entity);
            await database.SaveChangesAsync();
            return (entity.Id, entity.IdentifierId);
        }

        /// <summary>
        /// ExecuteDeleteAsync sends the DELETE straight to the database without loading rows, so a
        /// tracked copy of that row stays in the context. The SaveChangesAsync after it only
        /// flushes other pending changes.
        /// </summary>
        public virtual async Task DeleteAsync(int id)
        {
            await database.Set<TEntity>().Where(x => x.Id == id).ExecuteDeleteAsync();
            await database.SaveChangesAsync();
        }

        public virtual async Task DeleteByIdentifier(System.Guid guid)
        {
            await database.Set<TEntity>().Where(x => x.IdentifierId == guid).ExecuteDeleteAsync();
            await database.SaveChangesAsync();
        }

        public virtual Task<TEntity?> GetByIdAsNoTracking(int id)
        {
            return database.Set<TEntity>().AsNoTracking().FirstOrDefaultAsync(x => x.Id == id);
        }

        public virtual Task<TEntity?> GetByIdentifierAsNoTracking(System.Guid guid)
        {
            return database.Set<TEntity>().AsNoTracking().FirstOrDefaultAsync(x => x.IdentifierId == guid);
        }

        /// <summary>
        /// Unlike the AsNoTracking lookups, the result stays tracked by the context, so edits to it
        /// are written by the next SaveChangesAsync on that context.
        /// </summary>
        public virtual Task<TEntity?> GetById(int id)
        {
            return database.Set<TEntity>().FirstOrDefaultAsync(x => x.Id == id);
        }

        public virtual Task<TEntity?> GetByIdentifier(System.Guid guid)
        {
            return database.Set<TEntity>().FirstOrDefaultAsync(x => x.IdentifierId == guid);
        }

        /// <summary>
        /// A null or empty values array sends the SQL with no parameters. Otherwise each pair
        /// becomes a named parameter whose key must match a placeholder in sql.
        /// </summary>
        public virtual async Task<List<TDto>> GetListCustomSql<TDto>(string sql, KeyValuePair<string, object>[]? values = null)
        {
            if (values is null || values.Length == 0)
            {
                return (await dbConnection.QueryAsync<TDto>(sql)).ToList();
            }

            var parameters = SetParameters(values);

            return (await dbConnection.QueryAsync<TDto>(sql, parameters)).ToList();
        }

        /// <summary>
        /// Yields the first row mapped to TDto, or its default when no row comes back, for example
        /// 0 for int and null for int?.
        /// </summary>
        public virtual Task<TDto?> GetOneCustomSql<TDto>(string sql, KeyValuePair<string, object>[]? values = null)
        {
            if (values is null || values.Length == 0)
            {
                return dbConnection.QueryFirstOrDefaultAsync<TDto>(sql);
            }

            var parameters = SetParameters(values);

            return dbConnection.QueryFirstOrDefaultAsync<TDto>(sql, parameters);
        }

        public virtual Task<int> CustomExecuteAsync(string sql, KeyValuePair<string, object>[]? values = null)
        {
            if (values is null || values.Length == 0)
            {
                return dbConnection.ExecuteAsync(sql);
            }

            var parameters = SetParameters(values);

            return dbConnection.ExecuteAsync(sql, parameters);
        }

        private static DynamicParameters SetParameters(KeyValuePair<string, object>[] values)
        {
            var parameters = new DynamicParameters();
            foreach (var item in values)
            {
                parameters.Add(item.Key, item.Value);
            }

            return parameters;
        }
    }
}
