using System;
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

        public void ConfigureServices()
        {
            services.AddLogging();
        }

        public void Initialize()
        {
            ServiceProvider = services.BuildServiceProvider();
        }
    }
}
