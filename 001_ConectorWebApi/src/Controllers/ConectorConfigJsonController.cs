/*
 * Reads and writes a connector's JSON configuration through IConectorConfigJsonService. Each
 * action resolves the caller's scheduler entry from Program.AppSettings using the connector name,
 * Empresa and Revenda. It attaches that entry, which may be null, to the request as
 * AppClientSetting and forwards the request to the service. Both actions catch every exception and
 * still answer 200 OK: the read returns a null body and the write returns false.
 */
using ConectorWebApi.Domain.Interface;
using ConectorWebApi.Entity.Model;
using ConectorWebApi.Model.Interface;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace ConectorWebApi.Controllers
{
    [ApiController]
    public class ConectorConfigJsonController : ControllerBase
    {
        private readonly ILogger<ConectorConfigJsonController> _logger;
        private readonly IConectorConfigJsonService _configJsonConectorService;

        public ConectorConfigJsonController(ILogger<ConectorConfigJsonController> logger,
            IConectorConfigJsonService configJsonConectorService)
        {
            _logger = logger;
            _configJsonConectorService = configJsonConectorService;
        }

        [HttpPost]
        [Route("Api/v1/GetConfigJsonConector")]
        [Authorize]
        public async Task<IActionResult> GetConfigJsonConector([FromBody] GetConfigJsonConectorRequest request)
        {
            try
            {
                GetConfigJsonConectorResponse response = new GetConfigJsonConectorResponse();

                // Matches the connector name case-insensitively but Empresa and Revenda exactly,
                // and only those of the token's client; a null ConectorApolloName throws here and
                // lands in the catch. With no match, config is null and is still passed on.
                var config = (Program.AppSettings.Schedulers.Where(x => x.ConectorApolloName.ToLower().Equals(request.ConectorApolloName.ToLower()) && x.Empresa == request.Empresa && x.Revenda == request.Revenda && Program.IsClientOf(User, x)).FirstOrDefault());

                // The whole scheduler entry is handed over, not just its database settings; the
                // service decides what to do when it is null.
                request.AppClientSetting = config;

                var result = await _configJsonConectorService.GetConfigJsonConector(request);

                return Ok(result);
            }
            catch (Exception e)
            {
                // Any exception, from the lookup or from the service, becomes 200 OK with a null
                // body, and the exception is neither logged nor rethrown.
                return Ok(null);
            }
        }

        [HttpPost]
        [Route("Api/v1/SetConfigJsonConector")]
        [Authorize]
        public async Task<IActionResult> SetConfigJsonConector([FromBody] SetConfigJsonConectorRequest request)
        {
            try
            {
                // This uses the same lookup as GetConfigJsonConector, so a write can only target
                // an entry accepted by Program.IsClientOf for the calling user.
                var config = (Program.AppSettings.Schedulers.Where(x => x.ConectorApolloName.ToLower().Equals(request.ConectorApolloName.ToLower()) && x.Empresa == request.Empresa && x.Revenda == request.Revenda && Program.IsClientOf(User, x)).FirstOrDefault());

                request.AppClientSetting = config;

                // The service's return value is sent back unchanged as the success result.
                var response = await _configJsonConectorService.SetConfigJsonConector(request);

                return Ok(response);
            }
            catch (Exception e)
            {
                // Any failure, including a null connector name, is reported as 200 OK with false
                // instead of an error status.
                return Ok(false);
            }
        }

    }
}
