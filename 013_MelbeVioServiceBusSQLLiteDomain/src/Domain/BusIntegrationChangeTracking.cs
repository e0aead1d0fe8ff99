/*
 * Keeps one change-tracking context per canonical model. GetNextChangeTrackingVersion fetches the
 * stored context for a model or, when none exists, creates and stores a fresh one starting at
 * version 0 and page 0. UpdateChangeTrackingContext writes a changed context back. Each call opens
 * its own context and repository and blocks on the asynchronous work. Failures that arrive as
 * AggregateException are sent to the injected integration log as inbound changeTracking errors and
 * swallowed.
 */
using MelbeVio.ServiceBus.Data.Model;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SQLLite.Domain.Interfaces;
using MelbeVio.ServiceBus.SQLLite.Repository.Context;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using MongoDB.GenericRepository.Context;
using System;
using System.Linq;

namespace MelbeVio.ServiceBus.SQLLite.Domain.Domain
{
    public class BusIntegrationChangeTracking : IBusIntegrationChangeTracking
    {
        private readonly IBusIntegrationLog IntegrationLog;
        private readonly IUnitOfWork _uow;

        public BusIntegrationChangeTracking(IBusIntegrationLog integrationLog, IUnitOfWork uow)
        {
            this.IntegrationLog = integrationLog;
            this._uow = uow;
        }

        #region IBusIntegrationChangeTracking
        public BeltaroChangeTrackingContext GetNextChangeTrackingVersion(CanonicalModel model, Engine engine)
        {
            using (var ctx = new MongoContext(engine))
            using (var repo = new RepoBeltaroIntegrationChangeTrackingContext(ctx, engine))
            {
                BeltaroChangeTrackingContext context = null;
                try
                {
                    // The lookup matches the Model field against the enum's integer value as text,
                    // so a model whose value is 5 is searched as "5". Only the first match is
                    // used.
                    int iModel = Convert.ToInt32(model);
                    context = repo.GetByName("Model", iModel.ToString(), engine).Result
                                  .FirstOrDefault();
                    if (context == null)
                    {
                        // A first call for a model seeds the context with version 0, no version
                        // date, no finish date, and UTC timestamps for Date and the start date.
                        context = new BeltaroChangeTrackingContext
                        {
                            Empresa = engine.Empresa,
                            Revenda = engine.Revenda,
                            Parceiro = engine.IntegrationType,
                            ChangeVersion = 0,
                            ChangeVersionDate = null,
                            PageNumber = 0,
                            Model = model,
                            Date = DateTime.UtcNow,
                            ChangeVersionStartDate = DateTime.UtcNow,
                            ChangeVersionFinishtDate = null
                        };

                        repo.Add(context, engine);
                        ctx.SaveChanges(engine).Wait();
                    }
                    return context;
                }
                catch (AggregateException ex)
                {
                    using (IntegrationLog)
                    {
                        //Cria o registro de erro
                        IntegrationLog.CreateIntegrationLogItem(MessageDirection.Inbound, model, "", MessageType.changeTracking, ex, engine);
                    }
                }
                // Reached only after a logged failure. Context is null when the lookup failed, or
                // the unsaved new object when the insert failed, so callers must allow for null.
                return context;
            }
        }

        /// <summary>
        /// Errors are logged under the beltaroIntegration model, whatever model the entity holds.
        /// </summary>
        public void UpdateChangeTrackingContext(BeltaroChangeTrackingContext entity, Engine engine)
        {
            using (var ctx = new MongoContext(engine))
            using (var repo = new RepoBeltaroIntegrationChangeTrackingContext(ctx, engine))
            {
                try
                {
                    // An AggregateException from this save is logged and swallowed, so the caller
                    // cannot tell whether the update was stored.
                    repo.Update(entity, engine);
                    ctx.SaveChanges(engine).Wait();
                }
                catch (AggregateException ex)
                {
                    using (IntegrationLog)
                    {
                        //Cria o registro de erro
                        IntegrationLog.CreateIntegrationLogItem(MessageDirection.Inbound, CanonicalModel.beltaroIntegration, "", MessageType.changeTracking, ex, engine);
                    }
                }
            }
        }
        #endregion [IBusIntegrationChangeTracking]

        #region IDisposable
        /// <summary>
        /// Only suppresses finalization; the injected log and unit of work are not released here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        #endregion [IDisposable]
    }
}
