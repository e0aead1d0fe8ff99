using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.Plugin.Generics.Interfaces;
using MelbeVio.ServiceBus.Plugin.Generics.Messages.Base;
using MelbeVio.ServiceBus.SQLLite.Domain.Interfaces;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using MelbeVio.ServiceBus.SQLLite.Repository.Others;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelbeVio.ServiceBus.Plugin.Generics.Messages
{
    /// <summary>
    /// Publishes the local base's records to the bus, where ConnectorMessageDown's partners read
    /// them.
    /// </summary>
    public class ConnectorMessageUp : BaseConnectorMessage, IConnectorMessageUp
    {
        /// <summary>
        /// One bus client per Empresa/Revenda.
        /// </summary>
        public List<SDK.Engine.Http.MelbeVioHelper> lstMelbeVioHelper { get; set; }

        public ConnectorMessageUp(List<SDK.Engine.Http.MelbeVioHelper> awsHelper, List<Engine> engines, IBusIntegrationQueue queue, IBusIntegrationLog integrationLog, IBusIntegration integration) : base(engines, integrationLog, integration, queue)
        {
            lstMelbeVioHelper = awsHelper;
        }

        /// <summary>
        /// Publishes each record's Content to the topic of its model, in the version the engine's
        /// scheduler for that model names, through the bus client of the engine's Empresa and
        /// Revenda. A published record keeps the bus's message id and becomes Delivered; a refused
        /// one goes back to DeliveryRetry with one attempt more. Both are saved. Returns the number
        /// published.
        /// </summary>
        public async Task<int> Send(List<BeltaroIntegration> items, Engine engine)
        {
            var helper = lstMelbeVioHelper.FirstOrDefault(c => c.Empresa == engine.Empresa && c.Revenda == engine.Revenda);
            if (helper == null)
                throw new ApplicationException(string.Format("Sem acesso ao MelbeVio para Empresa {0} e Revenda {1}", engine.Empresa, engine.Revenda));

            var results = new List<ResponseItem>();
            foreach (var item in items)
            {
                var result = new ResponseItem { Id = item.Id.ToString(), Item = item, Request = item.Content };
                try
                {
                    lock (helper)
                    {
                        helper.Model = item.Model;
                        helper.CanonicalModelVersion = engine.Plugin?.Schedulers?.FirstOrDefault(s => s.CanonicalModel == item.Model)?.CanonicalModelVersion;
                        result.Response = helper.SendMessage(item.Content);
                    }
                    item.MessageId = result.Response;
                    item.Status = MessageStatus.Delivered;
                    result.Sucess = true;
                }
                catch (Exception ex)
                {
                    item.Status = MessageStatus.DeliveryRetry;
                    item.Attempt++;
                    result.Response = ex.Message;
                    result.Exception = new ApplicationException(ex.Message, ex);
                }
                results.Add(result);
            }

            if (results.Count > 0)
                Integration.ChangeStatus(results, engine);
            return await Task.FromResult(results.Count(r => r.Sucess));
        }
    }
}
