/*
 * Keeps one process-wide registry of named threads. A thread is started only when no matching name
 * is already registered. Finished threads are pruned, and live threads are summarized per name
 * group. Adding and removing share one static list and one lock, while the summary reads the list
 * without taking it. Add and remove errors are written to the console, and the summary returns an
 * empty list on error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Service
{
    public class ThreadsExecute
    {
        private static List<Thread> lstThreads = new List<Thread>();
        private static object lockObject = new object();

        public static void RemoveThread()
        {
            try
            {
                lock (lockObject)
                {
                    // The matches are copied with ToList first, so removing them does not change
                    // the sequence being enumerated.
                    var obj = lstThreads.Where(x => x.ThreadState == ThreadState.Stopped || x.ThreadState == ThreadState.Aborted).ToList();
                    if (obj.Count() > 0)
                    {
                        Console.WriteLine(string.Format("Removendo Threads Qtds:{0}", obj.Count()));
                        for (int i = 0; i < obj.Count(); i++)
                        {
                            Console.WriteLine(string.Format("Removeu Threads Nome:{0}", obj[i].Name));
                            lstThreads.Remove(obj[i]);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(string.Format("Erro para Remover Thread - mensagem:{0} - InnerEcxception:{1}", e.Message, e.InnerException, e.StackTrace));
            }
        }
        public static void AbortedThread(Thread tr)
        {
            tr.Abort();
            RemoveThread();
        }
        public static void IncludeThread(Thread tr, bool FullLoading = false)
        {
            try
            {
                lock (lockObject)
                {

                    // In full-loading mode a thread is skipped when any registered name contains
                    // the text before its first underscore; for example, "threadChangeTracking_3"
                    // is blocked by any name containing "threadChangeTracking". A skipped thread
                    // is never started.
                    if (FullLoading && !lstThreads.Where(x => x.Name.Contains(tr.Name.Split("_")[0])).Any())
                    {
                        if (tr.Name.Contains("threadChangeTracking_"))
                            tr.Priority = ThreadPriority.Highest;

                        // Start comes before Add, so if Start throws, the thread is not recorded
                        // and the error is only logged.
                        tr.Start();
                        Console.WriteLine(string.Format("Adicionando Thread e Start Nome:{0}", tr.Name));
                        lstThreads.Add(tr);
                    }
                    else if (!FullLoading && !lstThreads.Where(x => x.Name.Equals(tr.Name)).Any())
                    {
                        if (tr.Name.Contains("threadChangeTracking_"))
                            tr.Priority = ThreadPriority.Highest;

                        tr.Start();
                        Console.WriteLine(string.Format("Adicionando Thread e Start Nome:{0}", tr.Name));
                        lstThreads.Add(tr);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(string.Format("Erro para Adicionar Thread - mensagem:{0} - InnerEcxception:{1}", e.Message, e.InnerException, e.StackTrace));
            }
        }

        public static List<Threads> GetThreadsCount()
        {
            try
            {
                var ListThreads = new List<Threads>();
                // Groups come only from threads that are not Stopped or Aborted, keyed by the text
                // before the first hyphen. The counts below still scan the whole list, so stopped
                // threads of a live group are included.
                var lstNameThreads = lstThreads.Where(x => x.ThreadState != ThreadState.Stopped && x.ThreadState != ThreadState.Aborted).Select(x => x.Name.Split("-")[0]).Distinct().ToList();
                // Each group is counted in parallel, so the order of the returned list is not
                // fixed.
                var thrd = Parallel.For(0, lstNameThreads.Count, i =>
                {
                    var obj = new Threads();
                    obj.Name = lstNameThreads[i];
                    // Counts use substring containment and exact state equality; for example,
                    // Running "worker-1", WaitSleepJoin "worker-2" and Stopped "worker-3" give
                    // group "worker" with 1 started, 1 waiting, 1 stopped and 3 in total.
                    obj.QtdStatusStart = lstThreads.Where(x => x.Name.Contains(obj.Name) && x.ThreadState == ThreadState.Running).Count();
                    obj.QtdStatusStop = lstThreads.Where(x => x.Name.Contains(obj.Name) && x.ThreadState == ThreadState.Stopped).Count();
                    obj.QtdStatusWaitSleepJoin = lstThreads.Where(x => x.Name.Contains(obj.Name) && x.ThreadState == ThreadState.WaitSleepJoin).Count();
                    obj.QtdThreads = lstThreads.Where(x => x.Name.Contains(obj.Name)).Count();
                    // List<T> is not safe for concurrent writes, so each parallel iteration adds
                    // its result under a lock on the result list.
                    lock (ListThreads)
                    {
                        ListThreads.Add(obj);
                    }
                });

                return ListThreads;
            }
            catch (Exception e)
            {
                return new List<Threads>();
            }
        }
    }

    public class Threads
    {
        public string Name { get; set; }
        public int QtdStatusStop { get; set; }
        public int QtdStatusStart { get; set; }
        public int QtdStatusWaitSleepJoin { get; set; }
        public int QtdThreads { get; set; }
    }

}
