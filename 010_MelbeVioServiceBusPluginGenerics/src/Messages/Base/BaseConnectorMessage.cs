using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.SQLLite.Domain.Interfaces;
using System.Collections.Generic;

namespace MelbeVio.ServiceBus.Plugin.Generics.Messages.Base
{
    /// <summary>
    /// What the bus readers and writers share: the engines and the local base's records, logs and
    /// queues.
    /// </summary>
    public abstract class BaseConnectorMessage
    {
        protected List<Engine> Engines { get; private set; }
        protected IBusIntegrationLog IntegrationLog { get; private set; }
        protected IBusIntegration Integration { get; private set; }
        protected IBusIntegrationQueue IntegrationQueue { get; private set; }

        protected BaseConnectorMessage(List<Engine> engines, IBusIntegrationLog integrationLog, IBusIntegration integration, IBusIntegrationQueue queue)
        {
            Engines = engines;
            IntegrationLog = integrationLog;
            Integration = integration;
            IntegrationQueue = queue;
        }
    }
}
