/*
 * Gives each Mongo entity type a repository over the collection named after that type. Every
 * method first points DbSet at that collection. Reads query Mongo at once, while writes are handed
 * to the context as commands. DbSet is an instance field shared by all methods, so it holds
 * whichever collection was set last.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MongoDB.Driver;
using ConectorWebApi.Repository.Interface;
using ServiceStack;

namespace ConectorWebApi.Repository.Repository.Base
{
    public abstract class BaseRepository<TEntity> : IRepositoryMongo<TEntity> where TEntity : class
    {
        protected readonly IMongoContext _contextMongo;
        protected IMongoCollection<TEntity> DbSet;

        protected BaseRepository(IMongoContext context)
        {
            _contextMongo = context;
        }


        /// <summary>
        /// The insert is wrapped in a lambda given to AddCommand, so nothing is written during Add.
        /// The lambda reads the DbSet field only when it is invoked.
        /// </summary>
        public virtual void Add(TEntity obj)
        {
            ConfigDbSet();
            _contextMongo.AddCommand(() => DbSet.InsertOneAsync(obj));
        }

        private void ConfigDbSet()
        {
            DbSet = _contextMongo.GetCollection<TEntity>(typeof(TEntity).Name);
        }

        public virtual async Task<TEntity> GetById(Guid id)
        {
            ConfigDbSet();
            // SingleOrDefault returns null when no document has this _id and throws if more than
            // one matches.
            var data = await DbSet.FindAsync(Builders<TEntity>.Filter.Eq("_id", id));
            return data.SingleOrDefault();
        }

        public virtual async Task<IEnumerable<TEntity>> GetAll()
        {
            ConfigDbSet();
            var all = await DbSet.FindAsync(Builders<TEntity>.Filter.Empty);
            return all.ToList();
        }

        public virtual void Update(TEntity obj)
        {
            ConfigDbSet();
            // The whole document is replaced. It is matched by the value from obj.GetId() against
            // _id, so that value must equal the stored _id for any document to change.
            _contextMongo.AddCommand(() => DbSet.ReplaceOneAsync(Builders<TEntity>.Filter.Eq("_id", obj.GetId()), obj));
        }

        public virtual void Remove(Guid id)
        {
            ConfigDbSet();
            _contextMongo.AddCommand(() => DbSet.DeleteOneAsync(Builders<TEntity>.Filter.Eq("_id", id)));
        }

        public void Dispose()
        {
            // The null check only guards against a null context. The context is owned by this
            // repository, so disposing it also affects anyone else who shares it.
            _contextMongo?.Dispose();
        }
    }
}
