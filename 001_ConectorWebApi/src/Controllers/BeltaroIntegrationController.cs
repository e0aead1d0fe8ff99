/*
 * Exposes two authorized POST actions for the same connector data: one returns integration records
 * and the other returns their status list. Each action first finds the scheduler entry in
 * Program.AppSettings that matches the request's connector name, Empresa and Revenda and belongs
 * to the calling user. It then stores that entry's MongoDbSettings on the request and calls the
 * matching IBeltaroIntegrationService method. The service result is returned as 200 OK; when no
 * entry or no settings are found, an empty list is returned instead. Entry and exit are logged
 * around each action, and exceptions are not caught, so they propagate after the exit log.
 */
using ConectorWebApi.Domain.Interface;
using ConectorWebApi.Entity.Model;
using MelbeVio.ServiceBus.SQLLite.Repository.Entities;
using ConectorWebApi.Model.Interface;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ConectorWebApi.Controllers
{
    [ApiController]
    public class BeltaroIntegrationController : ControllerBase
    {
        private readonly ILogger<BeltaroIntegrationController> _logger;
        private readonly IBeltaroIntegrationService _beltaroIntegrationService;
        private readonly IUnitOfWork _uow;

        public BeltaroIntegrationController(ILogger<BeltaroIntegrationController> logger,
            IBeltaroIntegrationService beltaroIntegrationService,
            IUnitOfWork uow
            )
        {
            _logger = logger;
            _beltaroIntegrationService = beltaroIntegrationService;
            _uow = uow;
        }

        [HttpPost]
        [Route("Api/v1/GetBeltaroIntegration")]
        [Authorize]
        public async Task<ActionResult<List<BeltaroIntegration>>> GetBeltaroIntegration([FromBody] GetBeltaroIntegrationRequest request)
        {
            // This entry log and the exit log in the finally below bracket every call, so a
            // missing exit line means the exception escaped elsewhere.
            _logger.LogInformation($"Entrou GetBeltaroIntegration  - Empresa:{request.Empresa} e  Revenda:{request.Revenda} - Canonimodel: {request.Canonical}");
            // try/finally without catch: the exit line is logged whether the action returns or
            // throws, and any exception still propagates to the caller.
            try
            {
                IEnumerable<BeltaroIntegration> response = new List<BeltaroIntegration>();

                // Name comparison ignores case; Empresa and Revenda must match exactly and be the
                // token's client's. First match wins if several entries share the key.
                var config = (Program.AppSettings.Schedulers.Where(x => x.ConectorApolloName.ToLower().Equals(request.ConectorApolloName.ToLower()) && x.Empresa == request.Empresa && x.Revenda == request.Revenda && Program.IsClientOf(User, x)).FirstOrDefault());

                // The service receives the database settings only through this property; a null
                // here means no usable entry was found for this caller.
                request.MongoDbSettings = config?.MongoDbSettings;


                // The service is called only for a matched entry that carries MongoDbSettings;
                // otherwise the empty list at the end is returned.
                if (request.MongoDbSettings != null)
                {
                    var tasks = new List<Task<List<BeltaroIntegration>>>();
                    var task = _beltaroIntegrationService.GetBeltaroIntegrationService(request);
                    tasks.Add(task);

                    await (Task.WhenAll(tasks.ToArray()));

                    // The task is already complete after WhenAll, so this continuation just
                    // assigns the result and logs how many records came back.
                    await task.ContinueWith((x =>
                    {
                        response = x.Result;
                        _logger.LogInformation($"GetBeltaroIntegration - Empresa:{request.Empresa} e  Revenda:{request.Revenda} - Canonimodel: {request.Canonical} QtdData: {response.Count()}");
                    }), System.Threading.CancellationToken.None, TaskContinuationOptions.RunContinuationsAsynchronously, TaskScheduler.Current);

                    // A null result from the service falls through to the empty-list return below.
                    if (response != null)
                    {
                        return Ok(response);
                    }
                }

                return Ok(new List<BeltaroIntegration>());
            }
            finally
            {
                _logger.LogInformation($"Saindo GetBeltaroIntegration  - Empresa:{request.Empresa} e  Revenda:{request.Revenda} - Canonimodel: {request.Canonical}");
            }
        }

        /// <summary>
        /// Both routes bind to this action, so GetBeltaroIntegrationCount returns the full status
        /// list, not a number.
        /// </summary>
        [HttpPost]
        [Route("Api/v1/GetBeltaroIntegrationCount")]
        [HttpPost]
        [Route("Api/v1/GetBeltaroIntegrationStatus")]
        [Authorize]
        public async Task<ActionResult<List<BeltaroIntegrationStatus>>> GetBeltaroIntegrationStatus([FromBody] GetBeltaroIntegrationStatusRequest request)
        {
            // Empresa and Revenda are logged here without Canonical, because the status request is
            // only scoped by connector, Empresa and Revenda.
            _logger.LogInformation($"Entrou GetBeltaroIntegrationStatus  - Empresa:{request.Empresa} e  Revenda:{request.Revenda}");

            try
            {
                IEnumerable<BeltaroIntegrationStatus> response = new List<BeltaroIntegrationStatus>();


                // This uses the same lookup as GetBeltaroIntegration: the name is compared
                // case-insensitively, Empresa and Revenda must match exactly, Program.IsClientOf
                // must accept the entry for User, and the first match wins.
                var config = (Program.AppSettings.Schedulers.Where(x => x.ConectorApolloName.ToLower().Equals(request.ConectorApolloName.ToLower()) && x.Empresa == request.Empresa && x.Revenda == request.Revenda && Program.IsClientOf(User, x)).FirstOrDefault());

                request.MongoDbSettings = config?.MongoDbSettings;


                // Without a matched entry or MongoDbSettings, the service is skipped and an empty
                // status list is returned.
                if (request.MongoDbSettings != null)
                {
                    var tasks = new List<Task<List<BeltaroIntegrationStatus>>>();
                    var task = _beltaroIntegrationService.GetBeltaroIntegrationStatusService(request);
                    tasks.Add(task);

                    await (Task.WhenAll(tasks.ToArray()));

                    // A fault would already have thrown at WhenAll, so the continuation only
                    // copies the result and logs its item count.
                    await task.ContinueWith((x =>
                     {
                         response = x.Result;

                         _logger.LogInformation($"GetBeltaroIntegrationStatus - Empresa:{request.Empresa} e  Revenda:{request.Revenda} QtdData: {response.Count()}");
                     }), System.Threading.CancellationToken.None, TaskContinuationOptions.RunContinuationsAsynchronously, TaskScheduler.Current);

                    if (response != null)
                    {
                        return Ok(response);
                    }
                }

                // With no configuration, either route returns an empty JSON array with status 200.
                return Ok(new List<BeltaroIntegrationStatus>());
            }
            finally
            {
                _logger.LogInformation($"Saindo GetBeltaroIntegrationStatus  - Empresa:{request.Empresa} e  Revenda:{request.Revenda}");
            }
        }
    }
}
