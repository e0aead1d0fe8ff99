/*
 * Declares a generic data-access contract for class entities keyed by Guid: add, fetch, update and
 * remove, plus lookups that match one value or a list of values in a named column. Each call takes
 * the Engine to use, and implementers must be disposable.
 */
using MelbeVio.ServiceBus.Data.Model.Configuration;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace MelbeVio.ServiceBus.SQLLite.Repository.Interfaces
{
    public interface IRepositoryMongo<TEntity> : IDisposable where TEntity : class
    {
        void Add(TEntity obj, Engine engine);
        Task<TEntity> GetById(Guid id, Engine engine);
        Task<IEnumerable<TEntity>> GetAll(Engine engine);
        void Update(TEntity obj, Engine engine);
        void Remove(Guid id, Engine engine);
        /// <summary>
        /// The column is passed by name as a string, so a misspelled name is not caught at compile
        /// time.
        /// </summary>
        Task<IEnumerable<TEntity>> GetByName(string columnName, string name, Engine engine);
        Task<IEnumerable<TEntity>> GetByNames(string columnName, List<string> names, Engine engine);    
    }
}
