using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ion.Cloud.Service;
using Ion.Tools.Results;
using Manager.AppUtility;
using Microsoft.Extensions.DependencyInjection;
using RenleMex;
using RenleMex.Events;
using RenleMex.Services.Cache;
using Serilog;

namespace Manager.Cloud
{
    /// <summary>
    /// The program's link to the cloud for the session: the session's cloud service, the file cache
    /// that cloud files are opened from and saved through, and a sync pass over the cache every
    /// half minute while signed in with the API key of the settings. The states and the activity
    /// log follow the cloud events, whoever publishes them.
    /// </summary>
    public static class CloudAgent
    {
        /// <summary>
        /// The state names some windows compare CloudStatus with.
        /// </summary>
        public static class Status
        {
            public const CloudStatus Unknown = CloudStatus.Unknown;
        }

        private static readonly TimeSpan SyncInterval = TimeSpan.FromSeconds(30);

        private static readonly object syncObject = new object();
        private static ICloudService cloudService;
        private static CacheService cache;
        private static CancellationTokenSource canceller;

        static CloudAgent()
        {
            Event.Get<CloudStatusChanged>().Subscribe(e => CloudStatus = e.Payload);
            Event.Get<SyncAgentStatusChanged>().Subscribe(e => SyncAgentStatus = e.Payload);
            Event.Get<FileStatusChanged>().Subscribe(e => ActivityLog.Set(e.Payload.Item2, e.Payload.Item3));
            Event.Get<FileSyncError>().Subscribe(e => ActivityLog.Set(e.Payload.Item2, FileStatus.Error));
        }

        /// <summary>
        /// The cloud service registered for the session (ApplicationInfoBase.ConfigureServices).
        /// </summary>
        public static ICloudService CloudService
        {
            get
            {
                lock (syncObject)
                {
                    return cloudService ?? (cloudService = ApplicationInfoBase.Current.ServiceProvider.GetRequiredService<ICloudService>());
                }
            }
        }

        /// <summary>
        /// The file cache in the CloudCache folder of the program's data folder.
        /// </summary>
        public static CacheService Cache
        {
            get
            {
                lock (syncObject)
                {
                    return cache ?? (cache = new CacheService(CloudService, new CacheOptions { CacheDirectoryPath = Path.Combine(Constants.ApplicationDataFolder, "CloudCache") }));
                }
            }
        }

        public static CloudActivityLog ActivityLog { get; } = new CloudActivityLog();

        public static CloudStatus CloudStatus { get; private set; } = CloudStatus.Unknown;

        public static SyncAgentStatus SyncAgentStatus { get; private set; } = SyncAgentStatus.Idle;

        /// <summary>
        /// Signed in and the cloud answered at the last check.
        /// </summary>
        public static bool IsConnected => CloudStatus != CloudStatus.Unknown && CloudStatus != CloudStatus.Offline && CloudStatus != CloudStatus.Disconnected;

        /// <summary>
        /// Stops the running sync, signs in again with the API key of the settings and starts
        /// syncing; without a key, or when the key is refused, the agent stays Disconnected.
        /// </summary>
        public static void Restart()
        {
            CancellationToken token;
            lock (syncObject)
            {
                canceller?.Cancel();
                canceller = new CancellationTokenSource();
                token = canceller.Token;
            }

            Task.Run(() => Run(ApplicationSettings.ApplicationSettingsPOCO.CloudPwd, token));
        }

        /// <summary>
        /// Signs in with the key; the session keeps the sign-in.
        /// </summary>
        public static async Task<Result> IsValidApiKey(string apiKey)
        {
            var login = await CloudService.Login(apiKey, true);
            return login.IsFailed ? new Result().WithReasons(login.Reasons) : Result.Ok();
        }

        private static async Task Run(string apiKey, CancellationToken cancellationToken)
        {
            try
            {
                if (string.IsNullOrEmpty(apiKey) || (await IsValidApiKey(apiKey)).IsFailed)
                {
                    Event.Publish(new CloudStatusChanged(CloudStatus.Disconnected));
                    return;
                }

                while (!cancellationToken.IsCancellationRequested)
                {
                    Cache.Synchronize(cancellationToken);
                    await Task.Delay(SyncInterval, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Restarted or stopped.
            }
            catch (Exception e)
            {
                Log.Error(e, "Cloud agent stopped");
                Event.Publish(new SyncAgentStatusChanged(SyncAgentStatus.Error));
            }
        }
    }
}
