using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.SDK.Data.Model.Others;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelbeVio.ServiceBus.SDK.Interfaces.ConnectorMiddleware
{
    /// <summary>
    /// The same reads and sends as IConnectorBusinessService, for a connector of type Database
    /// that works on the tables of its change-tracking context.
    /// </summary>
    public interface IConnectorBusinessRepositoryService
    {
        Task<DataResponse> Get<T>(Schedulers schedulers, string changeTrackingContext, int pageSize, int pageNumber, long changeVersion) where T : class;

        Task<DataResponse> Send(List<ItemResponse> itens, Schedulers schedulers, Action<IEnumerable<ItemResponse>> successCallback, Action<IEnumerable<ItemResponse>> errorCallback, string changeTrackingContext, long changeVersion);
    }
}
