/*
 * Maps a flow kind to an IGenericContract, but every case and the fallback return null, and
 * neither the engine nor the schedulers are read, so callers get null for any input.
 */
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.SQLLite.Domain.Interfaces;

namespace MelbeVio.ServiceBus.SQLLite.Domain.Factories
{
    public sealed class SQLLiteFlow
    {
        /// <summary>
        /// Values start at 1, so a default value of 0 matches no case and falls through to the
        /// final return.
        /// </summary>
        public enum eSQLFlowProcess
        {
            BeltaroIntegration = 1,
            BeltaroIntegrationLog = 2,
            BeltaroIntegrationQueue = 3
        }

        public static IGenericContract Get(eSQLFlowProcess sqlFlowProcess, Engine engine, Schedulers schedulers)
        {
            switch (sqlFlowProcess)
            {
                case eSQLFlowProcess.BeltaroIntegration:
                    return null;
                 case eSQLFlowProcess.BeltaroIntegrationLog:
                    return null;
                case eSQLFlowProcess.BeltaroIntegrationQueue:
                    return null;
            }
            return null;
        }
    }
}
