/*
 * Exposes authorized HTTP endpoints that check and control connector services and the
 * FluentScheduler jobs that monitor them. Service-level calls go to the injected
 * IServiceMonitorService, and a null or false service result becomes an empty response object or
 * false, returned with Ok. The monitor-job endpoints share process-wide state: the static
 * JobManager schedule list and the static SchedulersServices.StartJob flag. The add, remove, start
 * and stop endpoints set that flag, and GetStartJobMonitorService reads it back. Start, stop and
 * the status query act only when some schedule whose name contains VerifServiceMonitor exists,
 * such as those the add endpoint registers.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using FluentScheduler;
using EnumType=ConectorWebApi.Entity.Enum;
using ConectorWebApi.Domain.Interface;
using ConectorWebApi.Services;
using ConectorWebApi.Entity.Model;
using ConectorWebApi.Schedulers;
using ConectorWebApi.Entity.Model.ConectorMessage;
using ConectorWebApi.Entity.Enum;

namespace ConectorWebApi.Controllers
{
    [ApiController]
    public class ServiceMonitorController : ControllerBase
    {
        private readonly ILogger<ServiceMonitorController> _logger;
        private readonly IServiceMonitorService _serviceMonitorService;
        /// <summary>
        /// Factory injected by dependency injection that builds a job for a given JobType; only the
        /// add-monitor endpoint calls it.
        /// </summary>
        Func<EnumType.JobType, IJob> job { get; set; }

        public ServiceMonitorController(ILogger<ServiceMonitorController> logger, IServiceMonitorService serviceMonitorService, Func<EnumType.JobType, IJob> _job)
        {
            _logger = logger;
            _serviceMonitorService = serviceMonitorService;
            job = _job;
        }

        [Authorize]
        [HttpPost("Api/v1/GetServiceMonitor")]
        public async Task<ActionResult<CheckListMonitor>> GetServiceMonitor([FromBody] GetServiceMonitorRequest request)
        {
            // Picks the first configured scheduler that meets three conditions: its connector name
            // matches ignoring case, its Empresa and Revenda match exactly, and Program.IsClientOf
            // accepts it for the calling user. For example, a request for "abc" matches a setting
            // named "ABC" only if both other values also agree.
            var setting = Program.AppSettings.Schedulers.Where(x => x.ConectorApolloName.ToLower().Equals(request.ConectorApolloName.ToLower()) &&
                                                                        x.Empresa == request.Empresa &&
                                                                        x.Revenda == request.Revenda &&
                                                                        Program.IsClientOf(User, x)).FirstOrDefault();
            // The matched setting, or null when nothing matched, travels with the request so the
            // service can use the caller's scheduler configuration.
            request.AppClientSetting = setting;

            if (setting != null)
            {
                var result = await _serviceMonitorService.GetServiceMonitorService(request);

                if (result != null)
                    return Ok(result);
            }

            // Reached both when no setting matched and when the service returned null, so the
            // caller gets an empty CheckListMonitor rather than an error status.
            return Ok(new CheckListMonitor());
        }

        [Authorize]
        [HttpPost("Api/v1/SetInstallService")]
        public async Task<ActionResult<SetInstallServiceResponse>> SetInstallService([FromBody] SetInstallServiceRequest request)
        {
            // This and the following service calls pass the request straight through, without the
            // scheduler-setting lookup done above.
            var result = await _serviceMonitorService.SetInstallService(request);

            if (result != null)
                return Ok(result);

            return Ok(new SetInstallServiceResponse());
        }

        [Authorize]
        [HttpPost("Api/v1/GetServiceInstalled")]
        public async Task<ActionResult<Boolean>> GetServiceInstalled([FromBody] GetServiceInstalledRequest request)
        {
            var result = await _serviceMonitorService.GetServiceInstalled(request);

            // A false result and the fallback give the same reply, so true is returned only when
            // the service reports true.
            if (result)
                return Ok(result);

            return Ok(false);
        }

        [Authorize]
        [HttpPost("Api/v1/GetServiceRunning")]
        public async Task<ActionResult<Boolean>> GetServiceRunning([FromBody] GetServiceRunningRequest request)
        {
            var result = await _serviceMonitorService.GetServiceRunning(request);

            if (result)
                return Ok(result);

            return Ok(false);
        }

        [Authorize]
        [HttpPost("Api/v1/GetVerifService")]
        public async Task<ActionResult<GetVerifServiceResponse>> GetVerifService([FromBody] GetVerifServiceRequest request)
        {
            var response = new GetVerifServiceResponse();
            var result = await _serviceMonitorService.GetVerifService(request);

            // The service result replaces the freshly built response, so whatever the service
            // returns, including null, is what the caller receives.
            response = result;
            return Ok(response);
        }

        [Authorize]
        [HttpPost("Api/v1/SetRemoveService")]
        public async Task<ActionResult<Boolean>> SetRemoveService([FromBody] SetRemoveServiceRequest request)
        {
            var result = await _serviceMonitorService.SetRemoveService(request);

            if (result)
                return Ok(result);

            return Ok(false);
        }

        [Authorize]
        [HttpPost("Api/v1/SetStartService")]
        public async Task<ActionResult<Boolean>> SetStartService([FromBody] SetStartServiceRequest request)
        {
            var result = await _serviceMonitorService.SetStartService(request);

            if (result)
                return Ok(result);

            return Ok(false);
        }

        [Authorize]
        [HttpPost("Api/v1/SetStopService")]
        public async Task<ActionResult<Boolean>> SetStopService([FromBody] SetStopServiceRequest request)
        {
            var result = await _serviceMonitorService.SetStopService(request);

            if (result)
                return Ok(result);

            return Ok(false);
        }

        [Authorize]
        [HttpPost("Api/v1/SetStartMonitorService")]
        public async Task<ActionResult<Boolean>> SetStartMonitorService()
        {
            // Looks for any schedule whose name contains "verifservicemonitor" in any letter case;
            // the null check skips schedules registered without a name.
            var hasMonitorService = JobManager.AllSchedules.Where(s => s.Name != null && s.Name.ToLower().Contains("verifservicemonitor")).FirstOrDefault();

            if (hasMonitorService != null)
            {
                // JobManager is FluentScheduler's static manager, so Start resumes the whole
                // scheduler, not only the monitor schedule found above.
                JobManager.Start();
                // StartJob is set only after the scheduler has been started, and
                // GetStartJobMonitorService reads it back.
                SchedulersServices.StartJob = true;
                return Ok(true);
            }

            return Ok(false);
        }

        [Authorize]
        [HttpPost("Api/v1/SetStopMonitorService")]
        public async Task<ActionResult<Boolean>> SetStopMonitorService()
        {
            var hasMonitorService = JobManager.AllSchedules.Where(s => s.Name != null && s.Name.ToLower().Contains("verifservicemonitor")).FirstOrDefault();

            if (hasMonitorService != null)
            {
                // Like Start, JobManager.Stop halts the whole scheduler and every job in it.
                JobManager.Stop();
                SchedulersServices.StartJob = false;
                return Ok(true);
            }

            return Ok(false);
        }

        [Authorize]
        [HttpPost("Api/v1/SetAddVerifMonitorService")]
        public async Task<Boolean> SetAddVerifMonitorService()
        {
            // Only active schedulers are considered, and each one that lacks a monitor job gets
            // its own.
            Program.AppSettings.Schedulers.Where(x => x.Active == true)
            .ToList()
            .ForEach(scheduler =>
            {
                // The check uses Contains on the unbracketed text, which the bracketed name added
                // below contains. For Empresa 1, Revenda 2 and connector "Conn", both use
                // "VerifServiceMonitor - 1_2 - Conn", so a second call adds no duplicate.
                if (!JobManager.AllSchedules.Any(s => s.Name.Contains($"VerifServiceMonitor - {scheduler.Empresa}_{scheduler.Revenda} - {scheduler.ConectorApolloName}")))
                {
                    // The factory is keyed by job type. The cast assumes it returns a VerifServiceMonitor
                    // for this type and throws InvalidCastException otherwise. Each scheduler gets
                    // its own job.
                    VerifServiceMonitor jobScheduleVerifServiceMonitor = (VerifServiceMonitor)job(EnumType.JobType.VerifServiceMonitor);
                    jobScheduleVerifServiceMonitor.Scheduler = scheduler;
                    // Set inside the loop, so this endpoint turns the flag on only when it
                    // registers at least one new job.
                    SchedulersServices.StartJob = true;

                    // The job runs at once and then every TimeIntervalMonitorService seconds; with
                    // an interval of 60 it runs on registration and again each minute.
                    JobManager.AddJob(jobScheduleVerifServiceMonitor, (s) => s
                     .WithName($"[ VerifServiceMonitor - {scheduler.Empresa}_{scheduler.Revenda} - {scheduler.ConectorApolloName} ]")
                     .ToRunNow().AndEvery(scheduler.IntervalToRun.TimeIntervalMonitorService).Seconds());
                }
            }
            );

            return true;
        }

        [Authorize]
        [HttpPost("Api/v1/SetRemoveVerifMonitorService")]
        public async Task<Boolean> SetRemoveVerifMonitorService()
        {
            Program.AppSettings.Schedulers.Where(x => x.Active == true)
            .ToList()
            .ForEach(scheduler =>
            {
                // Removal matches the exact bracketed name built by the add endpoint, so a job
                // named any other way stays scheduled.
                if (JobManager.AllSchedules.Any(s => s.Name.Equals($"[ VerifServiceMonitor - {scheduler.Empresa}_{scheduler.Revenda} - {scheduler.ConectorApolloName} ]")))
                {
                    JobManager.RemoveJob($"[ VerifServiceMonitor - {scheduler.Empresa}_{scheduler.Revenda} - {scheduler.ConectorApolloName} ]");
                }
                // The flag is cleared for each active scheduler whether or not a job was removed,
                // so with at least one active scheduler the status query reports false afterwards.
                SchedulersServices.StartJob = false;
            }
            );

            return true;
        }

        [Authorize]
        [HttpGet("Api/v1/GetStartJobMonitorService")]
        public async Task<ActionResult<Boolean>> GetStartJobMonitorService()
        {
            // With no monitor schedule the status is false whatever StartJob holds; otherwise the
            // shared flag is reported as it stands.
            var hasMonitorService = JobManager.AllSchedules.Where(s => s.Name != null && s.Name.ToLower().Contains("verifservicemonitor")).FirstOrDefault();

            if (hasMonitorService != null)
                return Ok(SchedulersServices.StartJob);

            return Ok(false);
        }

        [Authorize]
        [HttpPost("Api/v1/SetAddConfigMonitorService")]
        public async Task<ActionResult<Boolean>> SetAddConfigMonitorService([FromBody] SetConfigMonitorServiceRequest request)
        {
            try
            {
                // Any exception from SchedulersServices is caught below and reported as false, the
                // same reply as a failed add.
                var added = SchedulersServices.AddSchedulers(request.lstSchedulers);

                if (added)
                    return Ok(added);
                else
                    return Ok(false);
            }
            catch
            {
                return Ok(false);
            }
        }

        [Authorize]
        [HttpPost("Api/v1/SetRemoveConfigMonitorService")]
        public async Task<ActionResult<Boolean>> SetRemoveConfigMonitorService([FromBody] SetConfigMonitorServiceRequest request)
        {
            try
            {
                // Follows the add endpoint's pattern: a false result and an exception both come
                // back as false.
                var removed = SchedulersServices.RemoveSchedulers(request.lstSchedulers);
                if (removed)
                    return Ok(removed);
                else
                    return Ok(false);
            }
            catch
            {
                return Ok(false);
            }
        }

        [Authorize]
        [HttpPost("Api/v1/GetJobVerifMonitorMongoDB")]
        public async Task<ActionResult<Boolean>> GetJobVerifMonitorMongoDB([FromBody] GetJobVerifMonitorMongoDBRequest request)
        {
            try
            {
                // An exception here yields false, the same reply as a false result.
                var jobRunning = SchedulersServices.GetJobVerifMonitorMongoDB(request);
                if (jobRunning)
                    return Ok(jobRunning);
                else
                    return Ok(false);
            }
            catch
            {
                return Ok(false);
            }
        }

        [Authorize]
        [HttpPost("Api/v1/SystemUpdate")]
        public async Task<ActionResult<SystemUpdateResponse>> SystemUpdate([FromBody] SystemUpdateRequest request)
        {
            // Uses the same setting lookup as GetServiceMonitor, so the update reaches the service
            // only for a scheduler that matches the request and that IsClientOf accepts for the
            // caller.
            var setting = Program.AppSettings.Schedulers.Where(x => x.ConectorApolloName.ToLower().Equals(request.ConectorApolloName.ToLower()) &&
                                                                        x.Empresa == request.Empresa &&
                                                                        x.Revenda == request.Revenda &&
                                                                        Program.IsClientOf(User, x)).FirstOrDefault();
            request.AppClientSetting = setting;

            if (setting != null)
            {
                var result = await _serviceMonitorService.SystemUpdate(request);

                if (result != null)
                    return Ok(result);
            }

            // No matching setting and a null service result both yield an empty
            // SystemUpdateResponse.
            return Ok(new SystemUpdateResponse());
        }
    }
}
