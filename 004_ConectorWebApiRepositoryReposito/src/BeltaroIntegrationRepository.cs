/*
 * Reads BeltaroIntegration documents from their Mongo collection in two ways. One returns the
 * newest entries for a model, and the other returns per-model, per-status counts for one company
 * and dealer. Both query the collection directly instead of going through the base class's DbSet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MongoDB.Bson;
using MongoDB.Driver;
using ConectorWebApi.Entity.Model;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using ConectorWebApi.Entity.Enum;
using ConectorWebApi.Repository.Interface;
using ConectorWebApi.Repository.Repository.Base;
using ServiceStack;

namespace ConectorWebApi.Repository.Repository
{
    public class BeltaroIntegrationRepository : BaseRepository<BeltaroIntegration>, IBeltaroIntegrationRepository
    {
        public BeltaroIntegrationRepository(IMongoContext context) : base(context)
        {
        }

        #region Obter itens da integração Beltaro
        /// <summary>
        /// Overloads the base GetAll. Entity is matched case-insensitively against the enum name by
        /// lowercasing both sides. Results are sorted newest first by DateUtc and cut to at most
        /// limit documents.
        /// </summary>
        public async Task<List<BeltaroIntegration>> GetAll(CanonicalModel Model, int limit)
        {
            // Sort the result by date in descending order
            return await _contextMongo.GetCollection<BeltaroIntegration>(typeof(BeltaroIntegration).Name).Find(x => x.Entity.ToLower() == Model.ToString().ToLower()).SortByDescending(x => x.DateUtc).Limit(limit).ToListAsync();
        }
        #endregion

        /// <summary>
        /// Loads every document for the Empresa/Revenda pair into memory, then groups and counts
        /// them there. For example, three documents with Model X and statuses A, A, B give two
        /// rows: x/a with 2 and x/b with 1. No matching documents gives an empty list.
        /// </summary>
        public async Task<List<BeltaroIntegrationStatus>> GetRowStatus(int Empresa, int Revenda)
        {
            return await Task.Run(async () =>
            {
                List<BeltaroIntegrationStatus> lstRowStatus = new List<BeltaroIntegrationStatus>();
                (from itm in await _contextMongo.GetCollection<BeltaroIntegration>(typeof(BeltaroIntegration).Name).Find(x=> x.Empresa == Empresa && x.Revenda == Revenda).SortBy(x => x.DateUtc).ToListAsync()
                 group itm by new { itm.Model, itm.Status } into grp
                 select new
                 {
                     grp.Key.Model,
                     grp.Key.Status,
                     Quantity = grp.Count()
                 }).ToList().ForEach(item =>
                 {
                     // Entity and Status are stored as lowercased enum names, not enum values.
                     lstRowStatus.Add(new BeltaroIntegrationStatus() { Empresa = Empresa, Revenda = Revenda, Entity = item.Model.ToString().ToLower(), Status = item.Status.ToString().ToLower(), Quantidade = item.Quantity });
                 });

                return lstRowStatus;
            });
        }
    }
}
