/*
 * Static helpers that inspect and change the FluentScheduler jobs and the scheduler list held in
 * Program.AppSettings. The job check searches registered schedule names for text built from the
 * request. Adding or removing schedulers edits the in-memory list keyed by ConectorApolloName,
 * writes the settings to clientSettings.json, removes every job and calls Program.MainPricipal
 * again. It starts JobManager only when StartJob is true. Both methods return false for an empty
 * or null list or any exception, and true otherwise.
 */
using ConectorWebApi.Domain.Helpers;
using ConectorWebApi.Entity.Model;
using FluentScheduler;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ConectorWebApi.Services
{
    public static class SchedulersServices
    {
        /// <summary>
        /// This flag is read after the jobs are rebuilt to decide whether JobManager.Start is
        /// called; nothing in this class sets it.
        /// </summary>
        public static bool StartJob { get; set; }

        public static bool GetJobVerifMonitorMongoDB(GetJobVerifMonitorMongoDBRequest request)
        {
            bool JobRunning = false;
            // This is a substring match. For example, Empresa 1, Revenda 2 and ConectorApolloName
            // X give "VerifServiceMonitorMongoDB - 1_2 - X", and any schedule name containing that
            // text counts.
            JobRunning = JobManager.AllSchedules.Any(s => s.Name.Contains($"VerifServiceMonitorMongoDB - {request.Empresa}_{request.Revenda} - {request.ConectorApolloName}"));
            return JobRunning;
        }

        public static bool AddSchedulers(List<SchedulersMonitor> lstSchedulers)
        {
            try
            {
                if (lstSchedulers.Count > 0)
                {
                    for (int i = 0; i < lstSchedulers.Count; i++)
                    {
                        // A name not yet present is appended. An existing entry is replaced by the
                        // incoming object, which moves it to the end of the list.
                        if (Program.AppSettings.Schedulers.Where(x => x.ConectorApolloName.Equals(lstSchedulers[i].ConectorApolloName)).Count() == 0)
                        {
                            Program.AppSettings.Schedulers.Add(lstSchedulers[i]);
                        }
                        else
                        {
                            SchedulersMonitor scheduler = Program.AppSettings.Schedulers.Where(x => x.ConectorApolloName.Equals(lstSchedulers[i].ConectorApolloName)).FirstOrDefault();
                            if (scheduler != null)
                            {
                                Program.AppSettings.Schedulers.Remove(scheduler);
                                Program.AppSettings.Schedulers.Add(lstSchedulers[i]);
                            }
                        }
                    }
                    // Settings are saved before the jobs are rebuilt. If the rebuild throws, the
                    // file already holds the new list, yet the method returns false.
                    WriteFileUtil.WriteFileSettings(Program.AppSettings, "clientSettings.json");
                    JobManager.RemoveAllJobs();
                    string[] args = new string[] { "%LAUNCHER_ARGS%" };
                    Program.MainPricipal(args);
                    if (SchedulersServices.StartJob)
                    {
                        JobManager.Start();
                    }
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch
            {
                return false;
            }

        }

        public static bool RemoveSchedulers(List<SchedulersMonitor> lstSchedulers)
        {
            try
            {
                if (lstSchedulers.Count > 0)
                {
                    // Names absent from the settings are skipped silently.
                    for (int i = 0; i < lstSchedulers.Count; i++)
                    {
                        if (Program.AppSettings.Schedulers.Where(x => x.ConectorApolloName.Equals(lstSchedulers[i].ConectorApolloName)).Count() > 0)
                        {
                            // Removes by the name matched in the check above.
                            Program.AppSettings.Schedulers.RemoveAll(x => x.ConectorApolloName.Equals(lstSchedulers[i].ConectorApolloName));
                        }
                    }
                    // This follows the same save-and-rebuild order as AddSchedulers, but
                    // MainPricipal receives an empty argument array.
                    WriteFileUtil.WriteFileSettings(Program.AppSettings, "clientSettings.json");
                    JobManager.RemoveAllJobs();
                    string[] args = new string[0] { };
                    Program.MainPricipal(args);

                    if (SchedulersServices.StartJob)
                    {
                        JobManager.Start();
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

    }
}
