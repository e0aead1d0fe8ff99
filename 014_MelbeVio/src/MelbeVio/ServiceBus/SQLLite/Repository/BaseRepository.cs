/*
 * Generic MongoDB repository base that maps each entity type to a collection named after the type,
 * fetched through the shared context for a given engine. Writes (Add, AddMany, Update, Remove) are
 * not run directly: they are queued as commands on the context. Reads query the collection at
 * once. Most engine-aware methods first reset DbSet for the engine passed in, so DbSet reflects
 * the last such call's engine.
 */
using MongoDB.Driver;
using ServiceStack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MongoDB.GenericRepository.Interfaces;
using MelbeVio.ServiceBus.SQLLite.Repository.Interfaces;

namespace MelbeVio.ServiceBus.SQLLite.Repository
{
    public abstract class BaseRepository<TEntity> : IRepositoryMongo<TEntity>, IDisposable where TEntity : class
    {
        protected readonly IMongoContext _contextMongo;
        /// <summary>
        /// Replaced by ConfigDbSet on each Add, AddMany, GetById, GetAll, Update and Remove call,
        /// so it holds the collection for the most recent engine, not the constructor's.
        /// </summary>
        protected IMongoCollection<TEntity> DbSet;

        protected BaseRepository(IMongoContext context, Engine engine)
        {
            _contextMongo = context;
            DbSet = _contextMongo.GetCollection<TEntity>(typeof(TEntity).Name, engine);
        }

        public virtual void Add(TEntity obj, Engine engine)
        {
            ConfigDbSet(engine);
            // The lambda is run later by the context, so it uses the collection captured here
            // rather than reading DbSet at that time.
            var dbSet = DbSet;
            _contextMongo.AddCommand(() => dbSet.InsertOneAsync(obj), engine);
        }

        public virtual void AddMany(IEnumerable<TEntity> objs, Engine engine)
        {
            ConfigDbSet(engine);
            var dbSet = DbSet;
            _contextMongo.AddCommand(() => dbSet.InsertManyAsync(objs), engine);
        }

        public virtual async Task<TEntity> GetById(Guid id, Engine engine)
        {
            ConfigDbSet(engine);
            // Matches on the stored _id field. SingleOrDefault gives null when nothing matches and
            // throws if more than one document matches.
            var data = await DbSet.FindAsync(Builders<TEntity>.Filter.Eq("_id", id));
            return data.SingleOrDefault();
        }

        public virtual async Task<IEnumerable<TEntity>> GetAll(Engine engine)
        {
            ConfigDbSet(engine);
            // An empty filter matches every document, and ToList loads the whole collection into
            // memory.
            var all = await DbSet.FindAsync(Builders<TEntity>.Filter.Empty);
            return all.ToList();
        }

        public virtual void Update(TEntity obj, Engine engine)
        {
            // A null obj is ignored silently, and no command is queued.
            if (obj != null)
            {
                ConfigDbSet(engine);
                var dbSet = DbSet;
                // Replaces the whole document whose _id equals the id read from obj through GetId;
                // fields are not merged.
                _contextMongo.AddCommand(() =>
                dbSet.ReplaceOneAsync(Builders<TEntity>.Filter.Eq("_id", obj.GetId()), obj), engine);
            }
        }

        public virtual void Remove(Guid id, Engine engine)
        {
            ConfigDbSet(engine);
            var dbSet = DbSet;
            _contextMongo.AddCommand(() => dbSet.DeleteOneAsync(Builders<TEntity>.Filter.Eq("_id", id)), engine);
        }

        public async Task<IEnumerable<TEntity>> GetByName(string columnName, string name, Engine engine)
        {
            List<FilterDefinition<TEntity>> filters = new List<FilterDefinition<TEntity>>();
            var filter = Builders<TEntity>.Filter.Eq(columnName, name);
            filters.Add(filter);
            // Besides the requested column, results are limited to the engine's Empresa and
            // Revenda, matched on fields with those exact names.
            filter = Builders<TEntity>.Filter.Eq("Empresa", engine.Empresa);
            filters.Add(filter);
            filter = Builders<TEntity>.Filter.Eq("Revenda", engine.Revenda);
            filters.Add(filter);

            var complexFilter = Builders<TEntity>.Filter.And(filters);

            var result = await _contextMongo.GetCollection<TEntity>(typeof(TEntity).Name, engine).FindAsync(complexFilter);
            return result.ToEnumerable();
            
        }

        public async Task<IEnumerable<TEntity>> GetByName(List<string> columnNames, List<string> names, Engine engine)
        {
            List<FilterDefinition<TEntity>> filters = new List<FilterDefinition<TEntity>>();
            if (columnNames != null && columnNames.Count > 0)
            {
                for (int i = 0; i < columnNames.Count; i++)
                {
                    // names is read by the same index, so it needs at least as many entries as
                    // columnNames; extra names are ignored.
                    var filter = Builders<TEntity>.Filter.Eq(columnNames[i], names[i]);
                    filters.Add(filter);
                }
            }
            var complexFilter = Builders<TEntity>.Filter.And(filters);

            var result = await _contextMongo.GetCollection<TEntity>(typeof(TEntity).Name, engine).FindAsync(complexFilter);
            return result.ToEnumerable();
        }

        public async Task<IEnumerable<TEntity>> GetByNames(string columnName, List<string> names, Engine engine)
        {
            // In matches documents whose column equals any one of the given names.
            var fil = Builders<TEntity>.Filter.In(columnName, names);
            var result = await _contextMongo.GetCollection<TEntity>(typeof(TEntity).Name, engine).FindAsync(fil);
            return result.ToEnumerable();
        }

        private void ConfigDbSet(Engine engine)
        {
            DbSet = _contextMongo.GetCollection<TEntity>(typeof(TEntity).Name, engine);      
        }

        public void Dispose()
        {
            // Disposes the context given to the constructor, so later calls on this repository go
            // through a disposed context.
            _contextMongo?.Dispose();
        }
    }
}
