/*
 * Data shapes of a connector's check list: for one company and branch, a service name, a date kept
 * as a string, and the results of its tasks. The tasks hold pass or fail flags for writing the
 * file and reaching the database, the tracking provider and the IO, one result per queue, and, for
 * each message model, the state of its In, Out, Feedback and delivering processes.
 */
using System;
using System.Collections.Generic;

namespace ConectorWebApi.Entity.Model.ConectorMessage
{
    /// <summary>
    /// The check list the connector writes to service-monitor_{Empresa}_{Revenda}.json.
    /// </summary>
    public class CheckListMonitor
    {
        public string ServiceName { get; set; }
        public int Empresa { get; set; }
        public int Revenda { get; set; }
        public TasksMonitor Tasks { get; set; }
        public string Date { get; set; }
    }

    public class TasksMonitor
    {
        public bool WriteFile { get; set; }
        public bool AcessDbConnector { get; set; }
        public bool AcessTrackingProvider { get; set; }
        /// <summary>
        /// One entry per queue checked, so a failing queue keeps its own Error text beside IsOK.
        /// </summary>
        public List<AcessQueuesIOMonitor> AcessQueuesIO { get; set; }
        public List<MessageModelMonitor> MessageModel { get; set; }
        public bool AcessIO { get; set; }
    }

    public class AcessQueuesIOMonitor
    {
        public string Name { get; set; }
        public bool IsOK { get; set; }
        public string Error { get; set; }
    }

    public class MessageModelMonitor
    {
        public string Name { get; set; }
        public ProcessMonitor In { get; set; }
        public ProcessMonitor Out { get; set; }
        public ProcessMonitor Feedback { get; set; }
        public ProcessMonitor DeliveringIn { get; set; }
        public ProcessMonitor DeliveringOut { get; set; }
    }

    public class ProcessMonitor
    {
        public bool Active { get; set; }
        public int Interval { get; set; }
        /// <summary>
        /// Last and Next are full DateTime values, unlike the string Date of the check list.
        /// </summary>
        public DateTime Last { get; set; }
        public DateTime Next { get; set; }
    }
}
