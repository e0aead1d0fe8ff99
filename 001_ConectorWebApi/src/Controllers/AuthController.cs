/*
 * Issues a signed JWT to a client whose user and password match an entry in the injected
 * TokenClients list. The POST action finds the matching entry, builds an identity carrying a
 * unique token id and the user name, and signs a token valid for the configured number of seconds
 * with the injected signing credentials. On success it returns that entry's empresa, revenda and
 * conector values with the token's creation and expiration times; otherwise it returns a failure
 * object.
 */
using ConectorWebApi.Domain.Service;
using ConectorWebApi.Entity.Model;
using ConectorWebApi.Entity.Model.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Microsoft.IdentityModel.Tokens;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;
using System.Security.Principal;

namespace ConectorWebApi.Controllers
{
    [ApiController]
    public class AuthController : ControllerBase
    {
        private readonly ILogger<AuthController> _logger;
        public AuthController(ILogger<AuthController> logger)
        {
            _logger = logger;
        }

        [AllowAnonymous]
        [HttpPost]
        [Route("Api/v1/GetToken")]
        public object GetToken([FromBody] GetTokenRequest request, [FromServices] SigningConfigurationsService signingConfigurations, [FromServices] TokenClients tokenConfigurations)
        {
            bool credenciaisValidas = false;

            // Picks the first entry whose PassWordToken and UserToken both equal the request
            // values, or null when none does; its fields fill the success response.
            var _configurationApi = tokenConfigurations.TokenConfigurations.Where(x => x.PassWordToken.Equals(request.passWord) && x.UserToken.Equals(request.User)).FirstOrDefault();

            // The flag becomes true only when a match exists and both request fields are
            // non-blank, so blank credentials fail even if an entry also holds blank values.
            if (_configurationApi != null && request != null && !string.IsNullOrWhiteSpace(request.User) && !string.IsNullOrWhiteSpace(request.passWord))

                credenciaisValidas = tokenConfigurations.TokenConfigurations.Where(x => x.PassWordToken.Equals(request.passWord) && x.UserToken.Equals(request.User)).Count() > 0;

            if (credenciaisValidas)
            {

                // The Jti claim is a fresh GUID in "N" format, 32 hex digits without hyphens, so
                // every issued token gets a distinct id.
                ClaimsIdentity identity = new ClaimsIdentity(
                    new GenericIdentity(request.User, "Login"),
                    new[] {
                    new Claim(JwtRegisteredClaimNames.Jti, Guid.NewGuid().ToString("N")),
                        new Claim(JwtRegisteredClaimNames.UniqueName, request.User)
                    }
                );

                // With Seconds = 3600 and creation at 10:00:00, expiration is 11:00:00; NotBefore
                // equals creation, so the token is usable at once.
                DateTime dataCriacao = DateTime.Now;
                DateTime dataExpericao = dataCriacao +
                    TimeSpan.FromSeconds(tokenConfigurations.Seconds);
                var handler = new JwtSecurityTokenHandler();
                var securityToken = handler.CreateToken(new SecurityTokenDescriptor
                {
                    Issuer = tokenConfigurations.Issuer,
                    Audience = tokenConfigurations.Audience,
                    SigningCredentials = signingConfigurations.SigningCredentials,
                    Subject = identity,
                    NotBefore = dataCriacao,
                    Expires = dataExpericao
                });
                // WriteToken turns the signed token into the compact header.payload.signature
                // string sent to the client.
                var token = handler.WriteToken(securityToken);

                return new
                {
                    empresa = _configurationApi.Empresa,
                    revenda = _configurationApi.Revenda,
                    conector = _configurationApi.ConectorApolloName,
                    authenticated = true,
                    create = dataCriacao.ToString("yyyy-MM-dd HH:mm:ss"),
                    expiration = dataExpericao.ToString("yyyy-MM-dd HH:mm:ss"),
                    token = token,
                    message = "OK"
                };
            }
            else
            {
                // The failure object is returned with HTTP 200 like the success one, so clients
                // must read authenticated to tell the two apart.
                return (new

                {
                    authenticated = false,
                    message = "Falha ao autenticar"
                });

            }
        }
    }
}
