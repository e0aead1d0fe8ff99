/*
 * Contract for a business layer that starts processing an entity under a scheduler for an engine,
 * sets up and checks that engine's database and queue access, and returns counts of pending
 * business data.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SDK.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SDK.Engine.Entity;

namespace MelbeVio.ServiceBus.Plugin.Conector.Middleware.Business.Interfaces
{
    public interface IBusinessService
    {
        /// <summary>
        /// T must be a class with a public parameterless constructor, and engines may be omitted,
        /// in which case it arrives as null.
        /// </summary>
        Task BeginProcess<T>(MessageOperation operationMessage, Schedulers schedulers, T entity, Engine engine, List<Engine> engines = null) where T : class, new();

        void Init(Engine engine);

        void VerifyAccessDBIntegration(Engine Engine);

        Dictionary<string, string> VerifyAccessQueueIO(List<Canonical_Model> models, Engine engine);

        Queues VerifyAccessQueueIOBus(Engine engine);

        /// <summary>
        /// The three count methods return their totals asynchronously as long; this one takes only
        /// the scheduler and engine, while the last one also narrows by a canonical model type.
        /// </summary>
        Task<long> GetBusinessDataPendingToProcessCount(Schedulers schedulers, Engine engine);

        Task<long> GetFullSchedulersBusinessDataPendingToProcessCount(Schedulers schedulers, Engine engine);

        Task<long> GetBusinessDataTypePendingToProcessCount(Schedulers schedulers, CanonicalModel TypeCanonicalModel, Engine engine);
    }
}
