/*
 * Serves one authorized POST endpoint that returns change-tracking records for a single connector
 * instance. It finds the caller's scheduler entry in Program.AppSettings by connector name,
 * Empresa and Revenda, and copies that entry's MongoDbSettings onto the request. It then passes
 * the request to IBeltaroIntegrationChangeTrackingService and returns the service's list as 200
 * OK. When no entry matches, or the service yields null, it returns an empty list, so a caller
 * never gets a not-found status.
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
    public class BeltaroIntegrationChangeTrackingController : ControllerBase
    {
        private readonly ILogger<BeltaroIntegrationChangeTrackingController> _logger;
        private readonly IBeltaroIntegrationChangeTrackingService _beltaroIntegrationChangeTrackingService;
        private readonly IUnitOfWork _uow;

        public BeltaroIntegrationChangeTrackingController(ILogger<BeltaroIntegrationChangeTrackingController> logger,
            IBeltaroIntegrationChangeTrackingService beltaroIntegrationChangeTrackingService,
            IUnitOfWork uow
            )
        {
            _logger = logger;
            _beltaroIntegrationChangeTrackingService = beltaroIntegrationChangeTrackingService;
            _uow = uow;
        }

        [HttpPost]
        [Route("Api/v1/GetBeltaroIntegrationChangeTracking")]
        [Authorize]
        public async Task<ActionResult<List<BeltaroChangeTrackingContext>>> GetBeltaroIntegrationChangeTracking([FromBody] GetBeltaroIntegrationChangeTrackingRequest request)
        {
            IEnumerable<BeltaroChangeTrackingContext> response = new List<BeltaroChangeTrackingContext>();

            // There is no try block here, so a null ConectorApolloName in the body throws from
            // ToLower and the exception leaves the action. For example, name "ABC" with Empresa 1
            // and Revenda 2 matches an entry "abc"/1/2 only if Program.IsClientOf also accepts it
            // for User.
            var config = (Program.AppSettings.Schedulers.Where(x => x.ConectorApolloName.ToLower().Equals(request.ConectorApolloName.ToLower()) && x.Empresa == request.Empresa && x.Revenda == request.Revenda && Program.IsClientOf(User, x)).FirstOrDefault());

            request.MongoDbSettings = config?.MongoDbSettings;


            // If no entry matches, or the matched entry has no MongoDbSettings, the service is
            // never called and the empty fallback is returned.
            if (request.MongoDbSettings != null)
            {
                var tasks = new List<Task<List<BeltaroChangeTrackingContext>>>();
                var task = _beltaroIntegrationChangeTrackingService.GetBeltaroIntegrationChangeTracking(request);
                tasks.Add(task);

                await (Task.WhenAll(tasks.ToArray()));

                // Task.WhenAll has already awaited the task, so a faulted call would have thrown
                // there; the continuation only copies the finished result into response.
                await task.ContinueWith((x =>
                {
                    response = x.Result;
                }), System.Threading.CancellationToken.None, TaskContinuationOptions.RunContinuationsAsynchronously, TaskScheduler.Current);

                // A null result from the service falls through to the empty-list fallback below.
                if (response != null)
                {
                    return Ok(response);
                }
            }

            // The empty fallback is typed as BeltaroIntegration, but serialises to the same empty
            // JSON array as the declared type.
            return Ok(new List<BeltaroIntegration>());
        }
    }
}
