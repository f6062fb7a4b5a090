/*
 * Checks whether a newer version exists and fetches its setup program. VersionReader.IsUpdate
 * compares version.zip under BaseUrl with the copy under AlternativeUrl. CheckForUpdate needs
 * CreateWebClient to have run first, and it records BaseUrl and lastCheckTime. The
 * connection-status handler relies on both of those later. An Offline status starts a 60-second
 * timer that runs DownloadSetupIfNecessary. A later non-Offline status re-checks and raises one
 * UpdateNotificationEvent. BaseUrl, lastCheckTime, isDownloading and wasOffline are static, so
 * every instance shares them.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using NLog;
using Client.UIX.Properties;
using GarsaVik.Model.Client.Login.Enums;
using Model;
using Model.Client;

namespace Client.UIX
{
    internal sealed class UpdateService : IUpdateService, IDisposable
    {
        public const string versionList = "version.zip";
        public const string SetupFileNamePattern = "garsaVikMarketplace_Setup_VERSIONNUMBER.exe";

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        private static readonly object syncRoot = new object();
        private static readonly int retryIntervalSeconds = 60;
        /// <summary>
        /// Stays at MinValue until CheckForUpdate runs, and the reconnect path does nothing before
        /// that.
        /// </summary>
        private static DateTime lastCheckTime = DateTime.MinValue;

        private readonly Model.IEventManager eventAggregator;
        private WebClient webClient;
        private Timer retryTimer;
        private static bool isDownloading;
        private static bool wasOffline;
        /// <summary>
        /// Per instance, this keeps the reconnect path from raising the notification more than
        /// once.
        /// </summary>
        private bool notificationSent;

        public static string BaseUrl { get; private set; }

        public static string AlternativeUrl { get; private set; }

        public UpdateService(Model.IEventManager eventAggregator, string alternativeUrl)
        {
            this.eventAggregator = eventAggregator;
            // The same handler is later passed to ResolveAddin in Dispose.
            this.eventAggregator.ShowPane<Model.Client.ConnectionStatusChanged>(this.OnConnectionStatusChanged);
            AlternativeUrl = alternativeUrl;
        }

        private void OnConnectionStatusChanged(Model.Client.ConnectionStatusChanged message)
        {
            if (message.variableCount == ConnectionStatus.Offline)
            {
                wasOffline = true;
                if (this.retryTimer == null)
                {
                    // Both the due time and the period are 60 * 1000 = 60000 ms, so the first tick
                    // comes a minute after going offline and then every minute.
                    this.retryTimer = new Timer(OnRetryTimer, null, UpdateService.retryIntervalSeconds * 1000, UpdateService.retryIntervalSeconds * 1000);

                    UpdateService.logger.Trace(Resources.Connecting);
                    return;
                }
            }

            if (this.retryTimer != null)
            {
                this.retryTimer.Dispose();
                this.retryTimer = null;
            }

            // Reached only on a non-Offline status that follows an Offline one.
            if (message.variableCount != ConnectionStatus.Offline && wasOffline)
            {
                if (lastCheckTime != DateTime.MinValue)
                {
                    // The flag is cleared only once a check time exists, so the next status
                    // message can still try here if CheckForUpdate has not yet run.
                    wasOffline = false;

                    // For example, a last check 90 seconds ago passes (90 >= 60). One 30 seconds
                    // ago is skipped, and wasOffline is already false, so this reconnect never
                    // re-checks.
                    if ((DateTime.Now - lastCheckTime).TotalSeconds >= retryIntervalSeconds)
                    {
                        if (!string.IsNullOrEmpty(BaseUrl))
                        {
                            string versionUrl = string.Format("{0}{1}", BaseUrl, UpdateService.versionList);
                            string localVersionPath = string.Format("{0}{1}", AlternativeUrl, UpdateService.versionList);
                            bool? newVersionDownloaded;
                            Version newVersion;
                            newVersionDownloaded = VersionReader.IsUpdate(out newVersion, ref versionUrl, ref localVersionPath);
                            // The comparison with true skips both false and null results from
                            // IsUpdate.
                            if (newVersionDownloaded == true && !this.notificationSent)
                            {
                                eventAggregator.SearchStream<Model.Client.UpdateNotificationEvent>(new UpdateNotificationEvent(NotificationUpdate.None));

                                notificationSent = true;
                            }
                        }
                    }
                }
            }
        }

        private static void DownloadSetupIfNecessary()
        {
            // An unlocked early exit lets timer ticks return cheaply while a check runs. The flag
            // is tested again inside the lock because two ticks can pass this test at once.
            if (UpdateService.isDownloading)
            {
                return;
            }

            lock (syncRoot)
            {
                if (UpdateService.isDownloading)
                {
                    return;
                }

                UpdateService.isDownloading = true;

                try
                {
                    string versionUrl = string.Format("{0}{1}", BaseUrl, versionList);
                    string localVersionPath = string.Format("{0}{1}", AlternativeUrl, versionList);
                    Version newVersion;
                    bool? newVersionDownloaded;
                    newVersionDownloaded = VersionReader.IsUpdate(out newVersion, ref versionUrl, ref localVersionPath);
                    if (newVersionDownloaded == true)
                    {
                        PluginMain.versionList = true;
                        MenuTreeClientScope.ClearSymbol(FunctionTreeTreeNodeEditor.FreeDatabase(ResourceTreeTreeNodeEditor.FreeDatabase()));
                    }
                }
                catch (Exception ex)
                {
                    logger.Error("DownloadGarsaVikMarketplaceSetupIfNecessary error", ex);
                }

                // This sits after the catch, so a throwing IsUpdate still clears the flag and the
                // next tick can retry.
                UpdateService.isDownloading = false;
            }
        }

        private static void DeleteFileIfExists(string path)
        {
            if (!File.Exists(path))
            {
                return;
            }

            // File.Delete refuses a read-only file, so its attributes are reset first.
            File.SetAttributes(path, FileAttributes.Normal);
            File.Delete(path);
        }

        public WebClient CreateWebClient()
        {
            this.webClient = new WebClient();

            return this.webClient;
        }

        /// <summary>
        /// BaseUrl is plain string concatenation, so url needs its trailing separator: "updates/"
        /// becomes "updates/version.zip". Only on true are version and url rewritten, url to that
        /// version.zip address. Null from IsUpdate is passed through unchanged.
        /// </summary>
        public bool? CheckForUpdate(ref string url, ref Version version)
        {
            if (this.webClient == null)
            {
                throw new Exception("CheckDownload must be called first!");
            }

            if (string.IsNullOrEmpty(url))
            {
                throw new Exception("Empty url");
            }

            UpdateService.BaseUrl = url;

            string versionUrl = string.Format("{0}{1}", BaseUrl, UpdateService.versionList);

            string localVersionPath = string.Format("{0}{1}", AlternativeUrl, UpdateService.versionList);

            Version newVersion;
            bool? result;
            result = VersionReader.IsUpdate(out newVersion, ref versionUrl, ref localVersionPath);

            // This is set for every result, giving the reconnect handler its 60-second reference
            // point.
            lastCheckTime = DateTime.Now;
            if (result == true)
            {
                version = newVersion;
                url = versionUrl;
                return true;
            }

            if (result == null)
            {
                return null;
            }

            return false;
        }

        public void OpenQueue(string url, Version version)
        {
            string versionText = version.ToString();
            // For example, version 2.1.0 gives "garsaVikMarketplace_Setup_2.1.0.exe".
            string setupFileName = UpdateService.SetupFileNamePattern.Replace("VERSIONNUMBER", versionText);

            string tempFile = ViewEditorTreeNodeEditor.FreeDatabase(ToolboxResolverClientScope.FreeDatabase(), setupFileName);
            DeleteFileIfExists(tempFile);

            // This expects the version.zip URL that CheckForUpdate wrote back, and removing the
            // file name leaves the folder the setup file is fetched from.
            string baseUrl = url.Replace(UpdateService.versionList, "");

            // Uses the client from CreateWebClient. The target path is also passed as the user
            // token, so completion handlers can find the downloaded file.
            this.webClient.DownloadFileAsync(new Uri(string.Format("{0}{1}", baseUrl, setupFileName)), tempFile, tempFile);
        }

        public void Dispose()
        {
            eventAggregator.ResolveAddin<Model.Client.ConnectionStatusChanged>(OnConnectionStatusChanged);
        }

        /// <summary>
        /// The timer callback runs on a thread-pool thread, which is why DownloadSetupIfNecessary
        /// guards itself with the lock.
        /// </summary>
        private static void OnRetryTimer(object state)
        {
            UpdateService.DownloadSetupIfNecessary();
        }
    }
}
