/*
 * Provides the connector's business entry points: preparing an engine at startup, checking access
 * to the database and the queues, running one message operation, and counting data still pending.
 * Each method hands its work to a base-class member or to the IntegrationQueue dependency, so the
 * behavior lives there and this class only picks which member to call. BeginProcess is the routing
 * point: it stores the scheduler on the instance, then awaits exactly one of four up or down
 * operations chosen by the MessageOperation value.
 */
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware.Business.Base;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware.Business.Interfaces;
using MelbeVio.ServiceBus.Plugin.Generics.Interfaces;
using MelbeVio.ServiceBus.SDK.Data.Model.Others;
using MelbeVio.ServiceBus.SDK.Interfaces.ConnectorMiddleware;
using MelbeVio.ServiceBus.SQLLite.Domain.Interfaces;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using static MelbeVio.ServiceBus.SDK.Data.Model.Enumerator.MessageOperation;

namespace MelbeVio.ServiceBus.Plugin.Conector.Middleware.Business
{
    public class ConnectorBusiness : ConnectorBusinessBase, IBusinessService
    {
        #region Constructor
        /// <summary>
        /// Receives every dependency and hands them all to the base constructor, which takes them
        /// in a different order (engine list third, message up before message down), so a new
        /// parameter must be placed by position there.
        /// </summary>
        public ConnectorBusiness(
            List<Engine> engine, IConnectorBusinessRepositoryService connectorBusinessRepositoryService,
            IConnectorBusinessService connectorBusinessService,
            IConnectorMessageDown connectorMessageDown,
            IConnectorMessageUp connectorMessageUp,
            IBusIntegration integration,
            IBusIntegrationLog integrationLog,
            IBusIntegrationChangeTracking changeContextVersion, IBusProcessLog iProcessLog,
            IBusIntegrationQueue integrationQueue,
            SchedulerController schedulerController) :
            base(connectorBusinessRepositoryService,
                   connectorBusinessService, engine,
                   connectorMessageUp, connectorMessageDown,
                   integration, integrationLog,
                   changeContextVersion, iProcessLog, integrationQueue, schedulerController)
        { }
        #endregion

        #region public methods

        public void Init(Engine engine)
        {
            // Runs AtualizaRegistrosDelivering before CreateIndexes for the given engine; both are
            // base-class members and run one after the other, synchronously, in that order.
            this.AtualizaRegistrosDelivering(engine);
            this.CreateIndexes(engine);
        }

        public void VerifyAccessDBIntegration(Engine engine)
        {
           this.VerifyAcessDB(engine);
        }

        public Dictionary<string, string> VerifyAccessQueueIO(List<Canonical_Model> models, Engine engine)
        { 
            // Returns the consumer queue keys that the integration queue resolves for the given
            // models and engine, as a string-to-string dictionary.
            return this.IntegrationQueue.GetConsumerQueueKeys(models, engine);
        }
        public SDK.Engine.Entity.Queues VerifyAccessQueueIOBus(Engine engine)
        {
            return this.IntegrationQueue.GetConsumerQueueKeysBus(engine);
        }

        public async Task BeginProcess<T>(MelbeVio.ServiceBus.SDK.Data.Model.Enumerator.MessageOperation operationMessage, MelbeVio.ServiceBus.Data.Model.Configuration.Schedulers schedulers, T entity, Engine engine, List<Engine> engines = null) where T : class, new()
        {
            // Stored on the instance before dispatch, so it is in place while the selected
            // operation runs; it stays set after the call returns.
            this.Scheduler = schedulers;

            try
            {
                // A MessageOperation outside these four cases matches nothing, so the method
                // completes without doing any work. Only MessageUp receives the entity, and only
                // MessageDown receives the engines list, which defaults to null.
                switch (operationMessage)
                {
                    case (MelbeVio.ServiceBus.SDK.Data.Model.Enumerator.MessageOperation.MessageUp):
                        await this.DoMessageUp(entity, engine);
                        break;

                    case (MelbeVio.ServiceBus.SDK.Data.Model.Enumerator.MessageOperation.MessageUpDelivering):
                        await this.DoMessageUpDelivery( engine);
                        break;

                    case (MelbeVio.ServiceBus.SDK.Data.Model.Enumerator.MessageOperation.MessageDown):
                        await this.DoMessageDown(engine, engines);
                        break;

                    case (MelbeVio.ServiceBus.SDK.Data.Model.Enumerator.MessageOperation.MessageDownDelivering):
                        await DoMessageDownDelivery(engine);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the selected operation reaches the caller, and the returned
                // task faults with it.
                throw ex;
            }
        }

        /// <summary>
        /// The three count methods return the base-class tasks directly, without awaiting them.
        /// </summary>
        public Task<long> GetBusinessDataPendingToProcessCount(Schedulers schedulers, Engine engine)
        {
            return GetBaseDataPendingToProcessCount(schedulers, engine);
        }

        public Task<long> GetFullSchedulersBusinessDataPendingToProcessCount(Schedulers schedulers, Engine engine)
        {
            return GetFullSchedulersBaseDataPendingToProcessCount(schedulers, engine);
        }
        public Task<long> GetBusinessDataTypePendingToProcessCount(Schedulers schedulers, CanonicalModel TypeCanonicalModel, Engine engine)
        {
            return GetDataTypePendingToProcessCount(schedulers, TypeCanonicalModel, engine);
        }
        #endregion
    }

}
