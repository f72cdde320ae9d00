using System;
using Ion.Cloud.Service;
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
        /// Logging, the telemetry queue, and one cloud service for the session (it keeps the
        /// sign-in), addressed by SrvConf/ServerCfg.json.
        /// </summary>
        public void ConfigureServices()
        {
            services.AddLogging();
            services.AddSingleton<ITelemetryQueue, TelemetryQueue>();
            services.AddSingleton<ICloudService>(_ => CloudService.CreateInstance());
        }

        public void Initialize()
        {
            ServiceProvider = services.BuildServiceProvider();
        }
    }
}
