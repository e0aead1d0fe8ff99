/*
 * Runs start-up and recurring health checks for one connector engine per Empresa/Revenda pair, and
 * keeps their outcome in a JSON monitoring file. Init cleans old log files when enabled and hands
 * the engine to the business service. Verify reads the previous check list, then tests disk
 * writes, the connector database, the tracking API, IO access and queue access in turn, recording
 * each outcome on the list. Each check runs in its own try block, so one failure marks the result
 * false without stopping the rest. Verify then rebuilds per-canonical scheduling data from the
 * active schedulers and the FluentScheduler job list, carries Last times forward from the stored
 * file, and writes the list back. The public VerifyAccessIO and VerifyAccessTracking variants
 * return a bool instead of throwing.
 */
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.Plugin.Apollo.Service.models;
using MelbeVio.ServiceBus.Plugin.Apollo.Entities.Helper;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware.Business.Interfaces;
using MelbeVio.ServiceBus.SDK.Engine.Interfaces;
using MelbeVio.ServiceBus.SDK.Engine;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using MelbeVio.ServiceBus.Plugin.Apollo.Entities;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Log4Net;
using MelbeVio.ServiceBus.SDK.Engine.Http;
using MelbeVio.ServiceBus.SDK.Engine.Entity;
using MelbeVio.ServiceBus.Plugin.Conector.Middleware;
using MelbeVio.ServiceBus.SDK.Data.Model;
using MelbeVio.ServiceBus.SDK.Data.Model.Configuration;
using MelbeVio.ServiceBus.ExternalServices.Api.Services.Apollo;
using Polly;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Service
{
    /// <summary>
    /// Keeps the collaborators passed to the constructor. Check results carried between Verify
    /// calls live in the monitoring file on disk, not in fields.
    /// </summary>
    public class Initialize
    {
        IBusinessService Business;
        List<ClientConfiguration> ClientsConfiguration;
        EnumTranslations EnumTranslations;
        /// <summary>
        /// Set to the helper matched by VerifyaccessIO or VerifyAccessIO, so it holds whichever
        /// pair was checked last. The constructor leaves it null.
        /// </summary>
        IMelbeVioHelper MelbeVioHelper;
        /// <summary>
        /// Helpers per Empresa/Revenda pair. A null or empty list makes Verify skip the IO check,
        /// while VerifyAccessIO then reports false.
        /// </summary>
        List<MelbeVioHelper> lstMelbeVioHelper;
        ISDKLogger Logger;
        /// <summary>
        /// Engine configurations that Verify searches for the requested Empresa and Revenda pair;
        /// the first match wins.
        /// </summary>
        List<MelbeVio.ServiceBus.Data.Model.Configuration.Engine> Engines;
        /// <summary>
        /// Source of the running-message data copied into each check list.
        /// </summary>
        SchedulerController SchedulerController;

        static LockProviderV2<string> LockProvider = new LockProviderV2<string>();

        /// <summary>
        /// Stores references only. The lists are reference types and are not copied, so later
        /// changes made by the caller are seen by Verify.
        /// </summary>
        public Initialize(
            IBusinessService business,
            List<MelbeVio.ServiceBus.Data.Model.Configuration.Engine> engines,
            List<ClientConfiguration> clientsConfiguration,
            List<MelbeVioHelper> iMelbeVioHelper,
            ISDKLogger logger,
            EnumTranslations enumTranslations,
            SchedulerController schedulerController)
        {
            this.Business = business;
            this.ClientsConfiguration = clientsConfiguration;
            this.lstMelbeVioHelper = iMelbeVioHelper;
            this.Logger = logger;
            this.Engines = engines;
            this.EnumTranslations = enumTranslations;
            this.SchedulerController = schedulerController;
        }

        /// <summary>
        /// The cleanup, when enabled, finishes before Business.Init starts. Nothing here catches
        /// exceptions, so a failure in either step propagates to the caller.
        /// </summary>
        public void Init(MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            if (engine.ActiveDeleteFileLogging == true)
                FileTXT.DeleteOldFiles(engine.PathDeleteFileLogging, (uint)engine.DayNotDeleteFileLogging);

            this.Logger.LogInformation(engine.ApplicationName, "verify BeltaroIntegration with status Delivering on start");

            Business.Init(engine);
        }

        /// <summary>
        /// The zero defaults select the engine with Empresa 0 and Revenda 0, which Execute relies
        /// on. Returns false when any check block catches an exception or the outer catch runs. The
        /// monitoring file is written unless an exception escapes to the outer catch.
        /// </summary>
        public bool Verify(int empresa = 0, int revenda = 0)
        {
            bool result = true;
            // When no engine matches, this is null and an exception reaches the outer catch. That
            // catch logs and returns false without writing the file.
            var engine = Engines.Where(x => x.Empresa == empresa && x.Revenda == revenda).FirstOrDefault();
            try
            {

                CheckList check = null;
                // Starts from the stored list, so fields not refreshed below keep their previous
                // values. For example, the queue list is kept when the queue check throws before
                // rebuilding it.
                check = ReadFileMonitoring(engine);
                check.ServiceName = engine.ApplicationName;
                check.Empresa = engine.Empresa;
                check.Revenda = engine.Revenda;

                try
                {
                    // A failure here is logged and recorded, and the later checks still run.
                    this.VerifyWriteFileLog(engine);
                    check.Tasks.WriteFile = true;
                    this.Logger.LogInformation(string.Format("write files in disc - Ok - Empresa: {0} , Revenda: {1}", check.Empresa, check.Revenda), false);
                }
                catch (Exception ex)
                {
                    // The log carries the outer message plus the inner exception's message and
                    // stack trace. The outer stack trace is not included.
                    this.Logger.LogError(string.Format("Error write files in disc - Empresa:{0} e Revenda:{1} - ", check.Empresa, check.Revenda) +
                                                        System.Environment.NewLine + "Message:     " + ex.Message +
                                                        System.Environment.NewLine + "InnerExceptionMessage:     " + (ex.InnerException != null ? ex.InnerException.Message : "") +
                                                        "InnerExceptionStackTrace:     " + (ex.InnerException != null ? ex.InnerException.StackTrace : ""));
                    check.Tasks.WriteFile = false;
                    result = false;
                }

                try
                {
                    //Verifica o acesso na base de dados do Connector
                    this.VerifyaccessDBIntegration(engine);
                    // VerifyaccessDBIntegration only forwards to the business service, so success
                    // means that call returned without throwing.
                    check.Tasks.AcessDbConnector = true;
                    this.Logger.LogInformation(string.Format("DB Connector access - Ok - Empresa:{0} e Revenda:{1}", check.Empresa, check.Revenda), false);
                }
                catch (Exception ex)
                {
                    this.Logger.LogError(string.Format("DB Connector access - Empresa:{0} e Revenda:{1} - ", check.Empresa, check.Revenda) +
                                                        System.Environment.NewLine + "Message:     " + ex.Message +
                                                        System.Environment.NewLine + "InnerExceptionMessage:     " + (ex.InnerException != null ? ex.InnerException.Message : "") +
                                                        "InnerExceptionStackTrace:     " + (ex.InnerException != null ? ex.InnerException.StackTrace : ""));
                    check.Tasks.AcessDbConnector = false;
                    result = false;
                }

                try
                {
                    //Verifica o acesso a api do tracking
                    this.VerifyaccessTracking(engine);
                    // Success means GetToken did not throw. An empty token still counts as access
                    // here.
                    check.Tasks.AcessTrackingProvider = true;
                    this.Logger.LogInformation(string.Format("Tracking provider access - Ok - Empresa:{0} e Revenda:{1}", check.Empresa, check.Revenda), false);
                }
                catch (Exception ex)
                {
                    this.Logger.LogError(string.Format("Tracking provider access - Empresa:{0} e Revenda:{1} - ", check.Empresa, check.Revenda) +
                                                        System.Environment.NewLine + "Message:     " + ex.Message +
                                                        System.Environment.NewLine + "InnerExceptionMessage:     " + (ex.InnerException != null ? ex.InnerException.Message : "") +
                                                        "InnerExceptionStackTrace:     " + (ex.InnerException != null ? ex.InnerException.StackTrace : ""));
                    check.Tasks.AcessTrackingProvider = false;
                    result = false;
                }
                try
                {
                    //Verifica o acesso a api do IO 
                    this.VerifyaccessIO(engine);
                    // When no helpers were supplied, the IO check does nothing and this flag is
                    // still set to true.
                    check.Tasks.AcessIo = true;
                    this.Logger.LogInformation(string.Format("IO access - Ok - Empresa:{0} e Revenda:{1}", check.Empresa, check.Revenda), false);
                }
                catch (Exception ex)
                {
                    this.Logger.LogError(string.Format("IO access - Empresa:{0} e Revenda:{1} - ", check.Empresa, check.Revenda) +
                                                        System.Environment.NewLine + "Message:     " + ex.Message +
                                                        System.Environment.NewLine + "InnerExceptionMessage:     " + (ex.InnerException != null ? ex.InnerException.Message : "") +
                                                        "InnerExceptionStackTrace:     " + (ex.InnerException != null ? ex.InnerException.StackTrace : ""));
                    check.Tasks.AcessIo = false;
                    result = false;
                }

                try
                {
                    // The two ecommerce integration types are checked through the bus queue
                    // listing. All other types check IO queues per inbound canonical. A null
                    // IntegrationType throws here and is caught below, leaving the stored queue
                    // list in place.
                    if (engine.IntegrationType.ToLower() != "linxecommerce" && engine.IntegrationType.ToLower() != "linxecommerceomni")
                    {
                        //Verifica acesso as filas do IO
                        (bool resultAccessQueues, Dictionary<string, string> resultAccessQueue) = this.VerifyAccessQueues(engine);

                        // Queue problems show up per entry on this list. The result turns false
                        // only when this block throws.
                        check.Tasks.AcessQueuesIo = new List<AcessQueuesIO>();
                        foreach (var item in resultAccessQueue)
                        {
                            string Error = resultAccessQueue[item.Key];
                            // Error keeps the queue's text whenever it is non-empty, and IsOk is
                            // true when the text is empty or lacks "ERROR". For example, "ERROR
                            // timeout" gives IsOk false with that text, while "ready" gives IsOk
                            // true with Error "ready".
                            check.Tasks.AcessQueuesIo.Add(new AcessQueuesIO() { Name = item.Key, Error = (!(string.IsNullOrEmpty(Error) && Error?.Contains("ERROR") != true) ? Error : ""), IsOk = (string.IsNullOrEmpty(Error) || !Error.Contains("ERROR")) });
                        }
                    }
                    else
                    {
                        (bool resultAccessQueues, Queues resultAccessQueue) = this.VerifyAccessQueuesBus(engine);

                        check.Tasks.AcessQueuesIo = new List<AcessQueuesIO>();
                        // A null listing or a null queues collection leaves the list empty rather
                        // than failing.
                        if (resultAccessQueue != null && resultAccessQueue.queues != null)
                        {
                            foreach (var item in resultAccessQueue.queues)
                            {
                                // The queue id fills Name and, when non-empty, Error as well. IsOk
                                // is false only for an id containing "ERROR".
                                check.Tasks.AcessQueuesIo.Add(new AcessQueuesIO() { Name = item.QueueId, Error = (!(string.IsNullOrEmpty(item.QueueId) && !item.QueueId.Contains("ERROR")) ? item.QueueId : ""), IsOk = (string.IsNullOrEmpty(item.QueueId) || !item.QueueId.Contains("ERROR")) });
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.Logger.LogError(string.Format("VerifyAccessQueue - Empresa:{0} e Revenda:{1} - ", check.Empresa, check.Revenda) +
                                                            System.Environment.NewLine + "Message:     " + ex.Message +
                                                            System.Environment.NewLine + "InnerExceptionMessage:     " + (ex.InnerException != null ? ex.InnerException.Message : "") +
                                                            "InnerExceptionStackTrace:     " + (ex.InnerException != null ? ex.InnerException.StackTrace : ""));
                    // The queue list is not updated here, so it keeps whatever the block had
                    // reached before the exception.
                    result = false;
                }
                //adiciona os canonicals caso tenha algo além do que tem no arquivo json
                //atornando persistente os dados que estão gravados no json.

                var messageModel = check.Tasks.MessageModel;
                // The list is rebuilt from the active schedulers on every run. The previous list
                // is read only to carry Last forward, so canonicals that are no longer active drop
                // out of the file. When NextRun has not changed, the stored Last is kept.
                check.Tasks.MessageModel = new List<MessageModel>();
                // Only active, non-null schedulers produce entries, in scheduler order. An empty
                // or all-inactive scheduler list writes an empty MessageModel list.
                foreach (var item in engine.Plugin.Schedulers.Where(s => s != null && s.Active))
                {

                    bool feedbackActivy = item.Services.feedback;
                    bool inactivy = item.Services.Inbound;
                    bool outactivy = item.Services.Outbound;
                    var canonicalModel = new MessageModel();
                    // This string form is the key used both to find the stored entry and to match
                    // job names.
                    canonicalModel.Name = item.CanonicalModel.ToString();
                    canonicalModel.Empresa = engine.Empresa;
                    canonicalModel.Revenda = engine.Revenda;

                    // Jobs are matched by a case-insensitive substring of their name, built from a
                    // prefix, Empresa, Revenda and the canonical, and the first match is used.
                    // changetracking feeds Out, requestmessage feeds In, outboundmessage feeds
                    // DeliveringOut and inboundmessage feeds DeliveringIn.
                    var sheduleChangeTracking = FluentScheduler.JobManager.AllSchedules.Where(s => s != null && s.Name != null && s.Name.ToLower().Contains(string.Format($"changetracking_{engine.Empresa}_{engine.Revenda} - {item.CanonicalModel.ToString()}").ToLower())).FirstOrDefault();
                    var sheduleInbound = FluentScheduler.JobManager.AllSchedules.Where(s => s != null && s.Name != null && s.Name.ToLower().Contains(string.Format($"requestmessage_{engine.Empresa}_{engine.Revenda} - {item.CanonicalModel.ToString()}").ToLower())).FirstOrDefault();
                    var sheduleOutbound = FluentScheduler.JobManager.AllSchedules.Where(s => s.Name != null && s.Name.ToLower().Contains(string.Format($"outboundmessage_{engine.Empresa}_{engine.Revenda} - {item.CanonicalModel.ToString()}").ToLower())).FirstOrDefault();
                    var sheduleDelivery = FluentScheduler.JobManager.AllSchedules.Where(s => s.Name != null && s.Name.ToLower().Contains(string.Format($"inboundmessage_{engine.Empresa}_{engine.Revenda} - {item.CanonicalModel.ToString()}").ToLower())).FirstOrDefault();
                    // FeedBack gets no job lookup, so its Last and Next stay at DateTime.MinValue
                    // and its interval at zero.
                    canonicalModel.FeedBack = new Process() { Active = feedbackActivy, Interval = 0, Last = DateTime.MinValue, Next = DateTime.MinValue };
                    // Every process starts at DateTime.MinValue. A process whose job is not found
                    // keeps those values, so its stored Last is dropped from the file.
                    canonicalModel.In = new Process() { Active = inactivy, Interval = item.IntervalToRun.In, Last = DateTime.MinValue, Next = DateTime.MinValue };
                    canonicalModel.Out = new Process() { Active = outactivy, Interval = item.IntervalToRun.Out, Last = DateTime.MinValue, Next = DateTime.MinValue };
                    canonicalModel.DeliveringOut = new Process() { Active = outactivy, Interval = item.IntervalToRun.Delivery, Last = DateTime.MinValue, Next = DateTime.MinValue };
                    canonicalModel.DeliveringIn = new Process() { Active = outactivy, Interval = item.IntervalToRun.Delivery, Last = DateTime.MinValue, Next = DateTime.MinValue };

                    // A missing or null stored list is treated as empty, so every canonical starts
                    // without history.
                    if (messageModel == null)
                        messageModel = new List<MessageModel>();

                    // Matching is by exact, case-sensitive name. When the stored list has
                    // duplicates, the first one wins.
                    var oldValues = messageModel.Where(s => s != null && s.Name == item.CanonicalModel.ToString()).FirstOrDefault();
                    if (sheduleChangeTracking != null)
                    {
                        // Last moves to the previously stored Next only when the scheduler's
                        // NextRun has changed since the last write, which means the job has fired.
                        // For example, a stored Next of 10:00 and a NextRun of 10:05 give Last
                        // 10:00 and Next 10:05. Otherwise the stored Last is kept.
                        if (oldValues != null && oldValues.Out.Next != sheduleChangeTracking.NextRun && oldValues.Out.Next > canonicalModel.Out.Last)
                            canonicalModel.Out.Last = oldValues.Out.Next;
                        else if (oldValues != null)
                            canonicalModel.Out.Last = oldValues.Out.Last;

                        // Next mirrors the job's next run time, which becomes the reference for
                        // the following Verify call.
                        canonicalModel.Out.Next = sheduleChangeTracking.NextRun;
                    }
                    if (sheduleInbound != null)
                    {
                        // Uses the same carry-forward rule as Out. Last is still DateTime.MinValue
                        // when tested, so the second condition only excludes a stored Next that
                        // was never set.
                        if (oldValues != null && oldValues.In.Next != sheduleInbound.NextRun && oldValues.In.Next > canonicalModel.In.Last)
                            canonicalModel.In.Last = oldValues.In.Next;
                        else if (oldValues != null)
                            canonicalModel.In.Last = oldValues.In.Last;

                        canonicalModel.In.Next = sheduleInbound.NextRun;
                    }
                    if (sheduleOutbound != null)
                    {
                        // Uses the same rule, applied to the outbound delivery job and the stored
                        // DeliveringOut values.
                        if (oldValues != null && oldValues.DeliveringOut.Next != sheduleOutbound.NextRun && oldValues.DeliveringOut.Next > canonicalModel.DeliveringOut.Last)
                            canonicalModel.DeliveringOut.Last = oldValues.DeliveringOut.Next;
                        else if (oldValues != null)
                            canonicalModel.DeliveringOut.Last = oldValues.DeliveringOut.Last;

                        canonicalModel.DeliveringOut.Next = sheduleOutbound.NextRun;
                    }
                    if (sheduleDelivery != null)
                    {
                        if (oldValues != null && oldValues.DeliveringIn.Next != sheduleDelivery.NextRun && oldValues.DeliveringIn.Next > canonicalModel.DeliveringIn.Last)
                            canonicalModel.DeliveringIn.Last = oldValues.DeliveringIn.Next;
                        else if (oldValues != null)
                            canonicalModel.DeliveringIn.Last = oldValues.DeliveringIn.Last;

                        canonicalModel.DeliveringIn.Next = sheduleDelivery.NextRun;
                    }

                    // Entries are added even when no job matched, so the file lists every active
                    // canonical.
                    check.Tasks.MessageModel.Add(canonicalModel);
                }



                // Copied as is from the scheduler controller at the moment of the check.
                check.messagesRunnig = this.SchedulerController.MessagesRunnig;

                // Local time with minute precision, in day/month/year order, kept in the file as
                // text.
                check.Date = DateTime.Now.ToString("dd/MM/yyyy HH:mm");

                // Polly runs the onRetry delegate before each of up to three retries after Execute
                // throws, and that delegate writes the file too. WriteFileMonitoring logs its own
                // write errors and does not rethrow them.
                Polly.Policy
                        .Handle<Exception>()
                            .Retry(3, (exception, retryCount) =>
                            {
                                WriteFileMonitoring(check, engine);
                            })
                        .Execute(() =>
                        {
                            WriteFileMonitoring(check, engine);
                        });

                // Reached after the file write, so the returned flag and the stored Tasks flags
                // agree for the checks above.
                return result;
            }
            catch (Exception e)
            {
                // Empresa and Revenda come from the arguments, not from engine, so this log works
                // when no engine matched. When the inner exception has a message, its stack and
                // message are logged first.
                this.Logger.LogError(string.Format("### Não foi possível inicializar o Conector! ### - Empresa:{0} e Revenda:{1} - Erro: {2}", empresa, revenda, (e.InnerException != null && !String.IsNullOrEmpty(e.InnerException.Message) ? "(InnerException.StackTrace)-->" + e.InnerException.StackTrace + "(InnerException.Message)-->" + e.InnerException.Message + " (StackTrace)--> " + e.StackTrace : "(Message)-->" + e.Message + " (StackTrace)--> " + e.StackTrace)));
                return false;
            }
        }

        /// <summary>
        /// Returns a fresh CheckList when the file is missing, holds JSON null, or cannot be read
        /// or parsed. A damaged file therefore resets all stored history on the next write. It
        /// never returns null.
        /// </summary>
        private CheckList ReadFileMonitoring(MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            //caregar as informações do monitoramento 
            try
            {
                var check = new CheckList();
                // The path is built from the process working directory, giving one file per
                // Empresa/Revenda pair. The same path must be used in
                // WriteFileMonitoring, or stored history is lost.
                if (System.IO.File.Exists(System.Environment.CurrentDirectory + "/service-monitor_" + engine.Empresa.ToString() + "_" + engine.Revenda.ToString() + ".json"))
                {
                    // Newtonsoft fills only the properties present in the JSON; anything else
                    // keeps the value a new CheckList would have.
                    check = Newtonsoft.Json.JsonConvert.DeserializeObject<CheckList>(System.IO.File.ReadAllText(System.Environment.CurrentDirectory + "/service-monitor_" + engine.Empresa.ToString() + "_" + engine.Revenda.ToString() + ".json"));
                    if (check == null)
                    {
                        check = new CheckList();
                    }

                    return check;
                }

                return new CheckList();
            }
            catch (Exception e)
            {
                // A null engine makes this line throw as well, so the exception reaches Verify's
                // outer catch.
                this.Logger.LogError(string.Format("### Erro para busca dados service-monitor.json! Erro:{2} ### - Empresa:{0} e Revenda:{1}", engine.Empresa, engine.Revenda, (" MessageError: " + e.Message + " | StackTrace:" + e.StackTrace)));
                return new CheckList();
            }
            finally
            {

            }
        }

        /// <summary>
        /// Overwrites the whole file with the serialized list, using default Newtonsoft settings.
        /// Write errors are logged here and not rethrown.
        /// </summary>
        private void WriteFileMonitoring(CheckList check, MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            try
            {
                try
                {
                    System.IO.File.WriteAllText(System.Environment.CurrentDirectory + "/service-monitor_" + engine.Empresa.ToString() + "_" + engine.Revenda.ToString() + ".json", Newtonsoft.Json.JsonConvert.SerializeObject(check));
                }
                catch (Exception e)
                {
                    // Logs the inner exception's message when it has text, otherwise the outer
                    // one.
                    this.Logger.LogError(string.Format("### Erro escrever  para service-monitor.json  Empresa:{0} e Revenda:{1} - Erro: {2}", check.Empresa, check.Revenda, e.InnerException != null && !String.IsNullOrEmpty(e.InnerException.Message) ? e.InnerException.Message : e.Message));
                }
            }
            finally
            {

            }
        }

        /// <summary>
        /// Sends only active schedulers with the Inbound service to the business check, one
        /// Canonical_Model each. The answer maps canonical names to a status text. Non-empty text
        /// without "ERROR" counts as reachable; anything else is logged as an error and makes the
        /// returned flag false.
        /// </summary>
        private (bool result, Dictionary<string, string> dqueue) VerifyAccessQueues(MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            bool result = true;
            List<Canonical_Model> canonicalModal = new List<Canonical_Model>();

            foreach (var scheduler in engine.Plugin.Schedulers.Where(s => s.Active))
            {
                if (scheduler.Services.Inbound)
                    canonicalModal.Add(new Canonical_Model()
                    {
                        CanonicalModel = scheduler.CanonicalModel,
                        CanonicalModelVersion = scheduler.CanonicalModelVersion,
                        SourceApplicationIds = scheduler.SourceApplicationIds
                    });
            }

            // A canonical missing from the returned dictionary makes the indexer below throw
            // KeyNotFoundException, which Verify catches as a queue failure.
            Dictionary<string, string> dqueue = Business.VerifyAccessQueueIO(canonicalModal, engine);
            foreach (var scheduler in engine.Plugin.Schedulers.Where(s => s != null && s.Active))
            {
                // The case-insensitive test limits logging to the schedulers that were sent. The
                // lookup below uses the exact canonical string as the key.
                if (canonicalModal.Where(c => c.CanonicalModel.ToString().ToUpper() == scheduler.CanonicalModel.ToString().ToUpper()).Count() > 0)
                {
                    string r = dqueue[scheduler.CanonicalModel.ToString()];
                    if (!string.IsNullOrEmpty(r) && !r.Contains("ERROR"))
                        this.Logger.LogInformation(string.Format("IO Queue access {0} - Ok - Empresa: {1} e Revenda: {2}", scheduler.CanonicalModel.ToString(), engine.Empresa, engine.Revenda), false);
                    else
                    {
                        result = false;
                        this.Logger.LogError("IO Queue access " + scheduler.CanonicalModel.ToString() + " - " + r + String.Format("- Empresa: {0} e Revenda: {1}", engine.Empresa, engine.Revenda));
                    }
                }
            }

            return (result, dqueue);
        }

        /// <summary>
        /// Unlike the IO variant, the business call lists queues for the whole engine, without a
        /// per-canonical request. The returned flag starts true and is not lowered here.
        /// </summary>
        private (bool result, Queues queues) VerifyAccessQueuesBus(MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            bool result = true;
            List<Canonical_Model> canonicalModal = new List<Canonical_Model>();

            // Verify reads queue entries from this listing and handles a null listing there.
            Queues dMessageBus = Business.VerifyAccessQueueIOBus(engine);
            Queue queue;
            foreach (var scheduler in engine.Plugin.Schedulers.Where(s => s != null && s.Active))
            {
                if (canonicalModal.Where(c => c.CanonicalModel.ToString().ToUpper() == scheduler.CanonicalModel.ToString().ToUpper()).Count() > 0)
                {
                    queue = (dMessageBus.queues.Where((x => x.TopicId == scheduler.CanonicalModel.ToString())))?.FirstOrDefault();
                    this.Logger.LogInformation(string.Format("IO Queue access {0} - Ok - Empresa: {1} e Revenda: {2}", scheduler.CanonicalModel.ToString(), engine.Empresa, engine.Revenda), false);
                }
            }

            return (result, dMessageBus);
        }

        /// <summary>
        /// This writes a probe file under Logging, reads it back, compares the content and deletes
        /// the file. The folder must already exist. Any error is logged here and rethrown, so Verify
        /// records the failed write.
        /// </summary>
        private void VerifyWriteFileLog(MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            try
            {
                // The path is relative to the working directory, so the check depends on where the
                // process was started. Each Empresa/Revenda pair writes its own probe file.
                string path = System.Environment.CurrentDirectory + "/Logging/";
                // If the read-back text differs from what was written, the throw skips the delete
                // and the probe file stays in the folder.
                string content = string.Empty;
                //Escrever arquivo
                System.IO.File.WriteAllText(path + "teste_" + engine.Empresa.ToString() + "_" + engine.Revenda.ToString() + ".txt", "teste");

                // Ler arquivo
                content = System.IO.File.ReadAllText(path + "teste_" + engine.Empresa.ToString() + "_" + engine.Revenda.ToString() + ".txt");

                // Validar arquivo
                if (content != "teste")
                    throw new Exception("conteúdo diferente");

                // Apagar arquivo
                System.IO.File.Delete(path + "teste_" + engine.Empresa.ToString() + "_" + engine.Revenda.ToString() + ".txt");
            }
            catch (Exception e)
            {
                this.Logger.LogError("VerifyWriteFileLog Erro: " + e.Message);
                // The bare throw keeps the original stack, and Verify's catch logs the failure a
                // second time with inner exception details.
                throw;
            }
            finally
            {

            }
        }

        /// <summary>
        /// The check is skipped when there are no helpers. With helpers present but none for this
        /// Empresa/Revenda, the null result throws, and Verify reports that as an IO failure. The
        /// match is stored in the shared MelbeVioHelper field.
        /// </summary>
        private void VerifyaccessIO(MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            // A null list and an empty list both skip the check, so Verify sees no exception and
            // counts IO access as working.
            if (lstMelbeVioHelper != null && lstMelbeVioHelper.Count() > 0)
            {
                MelbeVioHelper = lstMelbeVioHelper.Where(c => c.Empresa == engine.Empresa && c.Revenda == engine.Revenda).FirstOrDefault();
                MelbeVioHelper.CheckAcessIO();
            }
        }

        /// <summary>
        /// Unlike the private check, a null or empty helper list is not skipped. The resulting
        /// exception is caught, logged and reported as false. This method also updates the shared
        /// MelbeVioHelper field.
        /// </summary>
        public bool VerifyAccessIO(MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            try
            {
                MelbeVioHelper = lstMelbeVioHelper.Where(c => c.Empresa == engine.Empresa && c.Revenda == engine.Revenda).FirstOrDefault();
                MelbeVioHelper.CheckAcessIO();
                return true;
            }
            catch (Exception e)
            {
                this.Logger.LogError(string.Format("### Sistema de Parceiro OFF! ### - Empresa:{0} e Revenda:{1} - Erro: {2}", engine.Empresa, engine.Revenda, (e.InnerException != null && !String.IsNullOrEmpty(e.InnerException.Message) ? "(InnerException.StackTrace)-->" + e.InnerException.StackTrace + "(InnerException.Message)-->" + e.InnerException.Message + " (StackTrace)--> " + e.StackTrace : "(Message)-->" + e.Message + " (StackTrace)--> " + e.StackTrace)));
                return false;
            }
        }
        /// <summary>
        /// Any exception from the business service propagates to Verify.
        /// </summary>
        private void VerifyaccessDBIntegration(MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            Business.VerifyAccessDBIntegration(engine);
        }

        /// <summary>
        /// A new ApolloService is built from the shared client configuration on each call. The
        /// token is discarded, so only an exception counts as failure.
        /// </summary>
        private void VerifyaccessTracking(MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            var api = new ApolloService(ClientsConfiguration
                                                , EnumTranslations);

            var token = api.GetToken(1, engine.Empresa, engine.Revenda);
        }

        /// <summary>
        /// Returns false for a null or empty token as well as for any exception; exceptions are
        /// logged.
        /// </summary>
        public bool VerifyAccessTracking(MelbeVio.ServiceBus.Data.Model.Configuration.Engine engine)
        {
            try
            {
                var api = new ApolloService(ClientsConfiguration
                                                , EnumTranslations);

                var token = api.GetToken(1, engine.Empresa, engine.Revenda);
                if (string.IsNullOrEmpty(token))
                    return false;
                else
                    return true;
            }
            catch (Exception e)
            {
                this.Logger.LogError(string.Format("### Sistema Comunicação Apollo Api OFF! ### - Empresa:{0} e Revenda:{1} - Erro: {2}", engine.Empresa, engine.Revenda, (e.InnerException != null && !String.IsNullOrEmpty(e.InnerException.Message) ? "(InnerException.StackTrace)-->" + e.InnerException.StackTrace + "(InnerException.Message)-->" + e.InnerException.Message + " (StackTrace)--> " + e.StackTrace : "(Message)-->" + e.Message + " (StackTrace)--> " + e.StackTrace)));
                return false;
            }
        }

        /// <summary>
        /// Runs Verify for the default pair, Empresa 0 and Revenda 0, and discards its result.
        /// Verify logs its own failures.
        /// </summary>
        public void Execute()
        {
            Verify();
        }
    }
}
