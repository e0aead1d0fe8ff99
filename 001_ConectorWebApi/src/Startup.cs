/*
 * Configures the ASP.NET Core host: its services in ConfigureServices and its request pipeline in
 * Configure. JWT bearer authentication uses a symmetric key from Program.TokenConfig.Secret, and
 * the audience and issuer come from the TokenClients section. A policy named Bearer requires an
 * authenticated user. It also registers Swagger, CORS, controllers and a log4net-based ISDKLogger.
 * It adds the data context, unit of work, repositories and services, plus the three monitor jobs
 * with a factory that maps a JobType to a job instance.
 */
using System;
using ConectorWebApi.Domain.Interface;
using ConectorWebApi.Domain.Service;
using ConectorWebApi.Entity.Enum;
using ConectorWebApi.Entity.Model.Auth;
using ConectorWebApi.Entity.Model.Log;
using ConectorWebApi.Model.Interface;
using ConectorWebApi.Repository.Context;
using ConectorWebApi.Repository.Interface;
using ConectorWebApi.Repository.Repository;
using ConectorWebApi.Repository.UoW;
using ConectorWebApi.Schedulers;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging.Log4Net;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.Tokens;
using Swashbuckle.AspNetCore.SwaggerUI;
using System.Text;
using ConectorWebApi.Services;
using Microsoft.OpenApi.Models;

namespace ConectorWebApi
{
    public class Startup
    {
        public Startup(IConfiguration configuration) => Configuration = configuration;
        public IConfiguration Configuration { get; }

        public Logging LoggingConfig { get; set; }

        public void ConfigureServices(IServiceCollection services)
        {
            // Program.TokenConfig must already be loaded when ConfigureServices runs. Its Secret
            // is read here and again for the validation key below.
            var signingConfigurations = new SigningConfigurationsService(Program.TokenConfig.Secret);
            services.AddSingleton(signingConfigurations);

            var tokenConfigurations = new TokenClients();
            // Binds the TokenClients section onto a new instance; keys missing from configuration
            // leave their properties at their defaults.
            new ConfigureFromConfigurationOptions<TokenClients>(Configuration.GetSection("TokenClients")).Configure(tokenConfigurations);
            services.AddSingleton(tokenConfigurations);

            // Get returns null when the Logging section does not exist, and AddSingleton then
            // throws on the null instance.
            LoggingConfig = Configuration.GetSection("Logging").Get<Logging>();
            services.AddSingleton(LoggingConfig);

            services.AddCors();
            services.AddControllers();

            // ASCII encoding turns each character into one byte, so the key has as many bytes as
            // the secret has characters. Non-ASCII characters become '?'.
            var key = Encoding.ASCII.GetBytes(ConectorWebApi.Program.TokenConfig.Secret);

            services.AddAuthentication(authOptions =>
            {
                authOptions.DefaultAuthenticateScheme = "Bearer";
                authOptions.DefaultChallengeScheme = "Bearer";
            })
            .AddJwtBearer(bearerOptions =>
            {
                var paramsValidation = bearerOptions.TokenValidationParameters;
                paramsValidation.IssuerSigningKey = new SymmetricSecurityKey(key);

                paramsValidation.ValidAudience = tokenConfigurations.Audience;

                paramsValidation.ValidIssuer = tokenConfigurations.Issuer;

                paramsValidation.ValidateIssuerSigningKey = true;

                // Verifica se um token recebido ainda é válido
                paramsValidation.ValidateLifetime = true;

                // Tempo de tolerância para a expiração de um token (utilizado
                // caso haja problemas de sincronismo de horário entre diferentes
                // computadores envolvidos no processo de comunicação)
                paramsValidation.ClockSkew = TimeSpan.Zero;


            });

            services.AddAuthorization(auth =>
            {
                // The policy requires the Bearer scheme and an authenticated user. It applies only
                // to endpoints that name it in an Authorize attribute.
                auth.AddPolicy("Bearer", new AuthorizationPolicyBuilder()
                    .AddAuthenticationSchemes("Bearer")
                    .RequireAuthenticatedUser().Build());
            });

            services.AddSwaggerGen(c => c.SwaggerDoc("v1",
             new OpenApiInfo
             {
                 Version = "v1",
                 Title = "ConectorWebApi",
                 Description = "Conector Web para Externar informações"
             }));
            // Both the web API's and the connector's CanonicalModel appear in the models, so schema
            // ids are full type names.
            services.ConfigureSwaggerGen(c => c.CustomSchemaIds(t => t.FullName));


            RegisterServices(services);

            // The factory runs on first resolution, so Program.AppSettings must be loaded by then.
            // The logger is created with an empty category name.
            services.AddSingleton<ISDKLogger>(x => (new Log4NetLoggerProvider("log4net.config", Program.AppSettings.ApplicationName)).CreateLogger(""));

        }

        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            app.UseSwagger();
            // An empty RoutePrefix serves the Swagger UI at the site root, and the JSON endpoint
            // path is resolved relative to it.
            app.UseSwaggerUI(c =>
            {
                c.SwaggerEndpoint("./swagger/v1/swagger.json", "ConectorWebApi");
                c.RoutePrefix = string.Empty;
            });

            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }
            // The order matters. Routing must come before CORS, authentication and authorization,
            // and those must come before UseEndpoints, so the selected endpoint and its policy are
            // known when authorization runs.
            app.UseRouting();

            // Any origin, method and header is accepted.
            app.UseCors(x => x.AllowAnyOrigin().AllowAnyMethod().AllowAnyHeader());
            
            app.UseAuthentication();
            app.UseAuthorization();

            app.UseEndpoints(endpoints => endpoints.MapControllers());
        }

        private void RegisterServices(IServiceCollection services)
        {
            // Scoped registrations get one instance per HTTP request. The monitor services,
            // repository and jobs below are transient, so each resolution creates a new instance.
            services.AddScoped<IMongoContext, MongoContext>();
            services.AddScoped<IUnitOfWork, UnitOfWork>();

            services.AddScoped<IBeltaroIntegrationService, BeltaroIntegrationService>();
            services.AddScoped<IBeltaroIntegrationRepository, BeltaroIntegrationRepository>();
            services.AddScoped<IBeltaroIntegrationChangeTrackingService, BeltaroIntegrationChangeTrackingService>();
            services.AddScoped<IBeltaroIntegrationChangeTrackingRepository, BeltaroIntegrationChangeTrackingRepository>();

            services.AddTransient<IServiceMonitorService, ServiceMonitorService>();
            services.AddTransient<IConectorConfigJsonService, ConectorConfigJsonService>();

            services.AddTransient<IServiceMonitorRepository, ServiceMonitorRepository>();

            // The jobs are registered as concrete types so the factory below can resolve them with
            // their constructor dependencies.
            services.AddTransient<VerifServiceMonitor>();
            services.AddTransient<VerifServiceMonitorMongoDB>();
            services.AddTransient<VerifServiceMonitorServiceConector>();
            // Resolving Func<JobType, IJob> yields a lambda that captures the provider. Each call
            // resolves a fresh transient job, and an unlisted JobType throws.
            services.AddTransient<Func<JobType, FluentScheduler.IJob>>(serviceProvider => key =>
            {
                switch (key)
                {
                    case JobType.VerifServiceMonitor:
                        return serviceProvider.GetService<VerifServiceMonitor>();
                    case JobType.VerifServiceMonitorMongoDB:
                        return serviceProvider.GetService<VerifServiceMonitorMongoDB>();
                    case JobType.VerifServiceMonitorServiceConector:
                        return serviceProvider.GetService<VerifServiceMonitorServiceConector>();
                    default:
                        throw new Exception("Not valid key");
                }
            });
        }
    }
}
