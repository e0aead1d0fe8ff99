/*
 * Records the timing of a bus process in a process-log store. CreateProcessLog builds a ProcessLog
 * stamped with the engine's company, resale and partner and the start time. FinishProcessLog later
 * stamps the end time, duration and an optional note on that same object. Both steps write only
 * when the engine's ActiveProcessLog flag is true, and each opens its own context and repository
 * and blocks until the save completes. Storage failures that arrive as AggregateException go to
 * the injected integration log as Api errors and are swallowed, so callers still get the log
 * object back.
 */
using MelbeVio.ServiceBus.Data.Model;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SDK.Data.Model;
using MelbeVio.ServiceBus.SDK.Engine;
using MelbeVio.ServiceBus.SDK.Engine.Http;
using MelbeVio.ServiceBus.SDK.Engine.Interfaces;
using MelbeVio.ServiceBus.SQLLite.Domain.Interfaces;
using MelbeVio.ServiceBus.SQLLite.Repository.Context;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using MelbeVio.ServiceBus.SQLLite.Repository.Others;
using MongoDB.GenericRepository.Context;
using System;
using System.Collections.Generic;

namespace MelbeVio.ServiceBus.SQLLite.Domain
{
    public class BusProcessLog : IBusProcessLog 
    {
        // Controle das threads e locks
        private static LockProviderV2<string> LockProvider = new LockProviderV2<string>();

        /// <summary>
        /// Receives an error entry whenever a save fails in either method. Each error path wraps it
        /// in a using block, which disposes it after the entry is written.
        /// </summary>
        private readonly IBusIntegrationLog IntegrationLog;
        public IMelbeVioHelper MelbeVio { get; set; }
        public List<MelbeVioHelper> lstMelbeVio { get; set; }

        /// <summary>
        /// Only the list is stored; the MelbeVio property stays null until a caller sets it.
        /// </summary>
        public BusProcessLog(List<MelbeVioHelper> melbeVio, IBusIntegrationLog integrationLog)
        {
            this.IntegrationLog = integrationLog;
            this.lstMelbeVio = melbeVio;
        }

        #region IBusProcessLog
        
        /// <summary>
        /// FinishProcessLog takes this object back to complete it. ModelDesc and DirectionDesc hold
        /// the enum member names, not their numeric values.
        /// </summary>
        public ProcessLog CreateProcessLog(MessageDirection messageDirection, CanonicalModel model, 
                                           int messageBusinessOperation,
                                           Guid process, 
                                           string data, 
                                           Engine engine)
        {
            try
            {
                using (var ctx = new MongoContext(engine))
                using (var repo = new RepoProcessLog(ctx, engine))
                {
                    //Cria registro do log
                    var context = new ProcessLog
                    {
                        Empresa = engine.Empresa,
                        Revenda = engine.Revenda,
                        Parceiro = engine.IntegrationType,
                        Model = model,
                        ModelDesc = model.ToString(),
                        StartDate = DateTime.Now,
                        Direction = messageDirection,
                        DirectionDesc = messageDirection.ToString(),
                        Operation = messageBusinessOperation,
                        Data = data,
                        Process = process
                    };
                    //Processa o reguistro do Log
                    try
                    {
                        // With the flag off, the record is still built and returned but is never
                        // stored.
                        if (engine.ActiveProcessLog == true)
                        {
                            repo.Add(context, engine);
                            // Wait blocks until the asynchronous save ends and wraps its failures
                            // in AggregateException, the only exception type the catch below
                            // handles; any other error thrown here escapes the method.
                            ctx.SaveChanges(engine).Wait();
                        }
                    }
                    catch (AggregateException ex)
                    {
                        using (IntegrationLog)
                        {
                            //Cria o registro de erro
                            IntegrationLog.CreateIntegrationLogItem(messageDirection, model, "", MessageType.Api, ex, engine);
                        }
                    }
                    return context;
                }
            }
            finally
            {
            }
            
        }
        
        public ProcessLog FinishProcessLog(ProcessLog log, string obs, Engine engine)
        {
            // When the flag is off nothing changes: EndDate, TotalSeconds and Data stay as they
            // were, and the log comes back untouched.
            if (engine.ActiveProcessLog == true)
            {
                using (var ctx = new MongoContext(engine))
                using (var repo = new RepoProcessLog(ctx, engine))
                {
                    log.EndDate = DateTime.Now;
                    // EndDate is set just above, so Value is present. A start at 10:00:00 and an
                    // end at 10:00:02.5 give 2.5. Both times are local, from DateTime.Now.
                    log.TotalSeconds = (log.EndDate.Value - log.StartDate).TotalSeconds;
                    //grava observacao
                    if (!String.IsNullOrEmpty(obs)) log.Data = log.Data + " |" + obs;
                    // The note was appended above with a " |" separator, so Data "abc" and note
                    // "done" become "abc |done". A null or empty note leaves Data as it is.
                    try
                    {
                        repo.Update(log, engine);
                        ctx.SaveChanges(engine).Wait();
                    }
                    catch (AggregateException ex)
                    {
                        using (IntegrationLog)
                        {
                            //Cria o registro de erro
                            IntegrationLog.CreateIntegrationLogItem(log.Direction, log.Model, "", MessageType.Api, ex, engine);
                        }
                    }
                }
            }
            return log;
        }
                
        #endregion [IBusProcessLog]

        #region IDisposable
        /// <summary>
        /// Only suppresses finalization; IntegrationLog and the helper list are not released here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        #endregion [IDisposable]
    }
}
