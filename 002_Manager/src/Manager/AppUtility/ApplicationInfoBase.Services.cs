using System;
using Ion.Cloud.Auth;
using Ion.Cloud.Auth.Models;
using Ion.Cloud.Auth.Models.Contracts;
using Ion.Cloud.Service;
using Ion.Cloud.Service.Models.Configuration;
using Ion.Cloud.Service.Models.HttpResolver;
using Ion.Tools.IonLogger;
using Ion.Tools.Telemetry;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Manager.AppUtility
{
    /// <summary>
    /// The services that the windows take from ServiceProvider. Program calls ConfigureServices
    /// and then Initialize at start.
    /// </summary>
    public abstract partial class ApplicationInfoBase
    {
        private readonly IServiceCollection services = new ServiceCollection();

        /// <summary>
        /// Built by Initialize from the services that ConfigureServices registered.
        /// </summary>
        public IServiceProvider ServiceProvider { get; private set; }

        /// <summary>
        /// Telemetry events (install, update) are queued only when statistics are sent.
        /// </summary>
        public bool SendTelemetry => UpdateStatistics;

        /// <summary>
        /// Logging, the telemetry queue, the program's logger, and one cloud service for the session
        /// with its auth service (which keeps the sign-in), addressed by SrvConf/ServerCfg.json.
        /// </summary>
        public void ConfigureServices()
        {
            services.AddLogging();
            services.AddSingleton<ITelemetryQueue, TelemetryQueue>();
            services.AddSingleton<IIonLogger>(_ => ExceptionHandler.Logger.IonLogger);
            services.AddSingleton<IAuthService>(p => AuthService.CreateInstance(new AuthConfigData(ServerCfg.SrvConfig.AuthUrl, ServerCfg.SrvConfig.ClientId), p.GetRequiredService<IIonLogger>()));
            services.AddSingleton<ICloudService>(p => new CloudService(new HttpResolver(new DmsWsAppConfig(ServerCfg.SrvConfig.ApiUrl)), p.GetRequiredService<IAuthService>()));
        }

        public void Initialize()
        {
            ServiceProvider = services.BuildServiceProvider();
        }
    }
}
