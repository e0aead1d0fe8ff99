using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SDK.Data.Model.Others;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelbeVio.ServiceBus.SDK.Interfaces.ConnectorMiddleware
{
    /// <summary>
    /// The partner's API as the middleware calls it: one page of records changed after a version,
    /// the page totals, and the sending of records with a callback for those sent and for those
    /// that failed.
    /// </summary>
    public interface IConnectorBusinessService
    {
        Task<DataResponse> Get(CanonicalModel model, int pageNumber, int pageSize, long ChangeVersion, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine);

        Task<DataResponse> GeApolloApiTotalRegistro(CanonicalModel model, int pageSize, long ChangeVersion, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine);

        Task<DataResponse> Send(List<ItemResponse> messageData, CanonicalModel model, Action<IEnumerable<ItemResponse>> sucessCallback, Action<IEnumerable<ItemResponse>> errorCallback, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine, long changeVersionContext = 0);
    }
}
