/*
 * Routes reads and writes of integration data to one of two injected services by connector type.
 * Erp goes to the repository service, which works with the engine plugin's change-tracking
 * context; every other type goes to the business service, which works with the scheduler's
 * canonical model. Both services receive the scheduler's RequestRecords as page size and a change
 * version taken from the tracking context, with 0 used when no context is given.
 */
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.SDK.Data.Model.Others;
using MelbeVio.ServiceBus.SDK.Interfaces.ConnectorMiddleware;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelbeVio.ServiceBus.Plugin.Conector.Middleware.Factories
{
    public class AbstractionFactory
    {
        /// <summary>
        /// Set once by the constructor; the private setters keep callers from swapping either
        /// service after construction.
        /// </summary>
        public IConnectorBusinessService ConnectorBusinessService { get; private set; }
        public IConnectorBusinessRepositoryService ConnectorBusinessRepositoryService { get; private set; }

        #region Constructors

        public AbstractionFactory(IConnectorBusinessRepositoryService connectorBusinessRepositoryService, IConnectorBusinessService connectorBusinessService)
        {
            this.ConnectorBusinessService = connectorBusinessService;
            this.ConnectorBusinessRepositoryService = connectorBusinessRepositoryService;
        }

        #endregion Constructors

        #region Methods

        public async Task<DataResponse> GetData<T>(Schedulers schedulers, Engine engine, ConnectorType connectorType, int pageNumber, BeltaroChangeTrackingContext changeVersionContext) where T : class
        {
            switch (connectorType)
            {
                case (ConnectorType.Erp):
                    // T is passed on only in this branch. For example, page 2 with RequestRecords
                    // 100 and a context version of 57 reaches the repository as (scheduler, plugin
                    // context, 100, 2, 57).
                    return await this.ConnectorBusinessRepositoryService.Get<T>(schedulers, engine.Plugin.ChangeTrakingContext, schedulers.RequestRecords, pageNumber, changeVersionContext == null ? 0 : changeVersionContext.ChangeVersion);
                default:
                    return await this.ConnectorBusinessService.Get(schedulers.CanonicalModel, pageNumber, schedulers.RequestRecords, changeVersionContext == null ? 0 : changeVersionContext.ChangeVersion, engine);
            }
        }

        public async Task<DataResponse> GetDataTotalRegistro<T>(Schedulers schedulers, ConnectorType connectorType, BeltaroChangeTrackingContext changeVersionContext, Engine engine) where T : class
        {
               // Always asks the business service for the total, passing the canonical model,
               // RequestRecords and the change version, or 0 when the context is null.
               return await this.ConnectorBusinessService.GeApolloApiTotalRegistro(schedulers.CanonicalModel, schedulers.RequestRecords, changeVersionContext == null ? 0 : changeVersionContext.ChangeVersion, engine);
        }
         

        public async Task<DataResponse> SendData(List<ItemResponse> itens, Schedulers schedulers, Engine engine, ConnectorType connectorType, BeltaroChangeTrackingContext changeVersionContext, System.Action<IEnumerable<ItemResponse>> successCallback, System.Action<IEnumerable<ItemResponse>> errorCallback)
        {
            // Computed once here because both branches pass the same version.
            var changeVersion = changeVersionContext == null ? 0: changeVersionContext.ChangeVersion;

            // Both callbacks are forwarded unchanged; the receiving service decides which one
            // fires for which items.
            switch (connectorType)
            {
                case (ConnectorType.Erp):
                    return await this.ConnectorBusinessRepositoryService.Send(itens, schedulers,successCallback,errorCallback, engine.Plugin.ChangeTrakingContext, changeVersion);
                default:
                    return await this.ConnectorBusinessService.Send(itens, schedulers.CanonicalModel,successCallback, errorCallback, engine, changeVersion);
            }
        }

        #endregion Methods
    }
}
