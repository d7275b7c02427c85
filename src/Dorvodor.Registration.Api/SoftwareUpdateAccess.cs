/*
 * Runs the software update steps for the current product. It asks the update checking app, through
 * a pipe client, for an offered installer, and records the check time and the user's answer in the
 * product's settings file. It also downloads an installer into a cache with cancellation, and
 * starts it as a process. CheckForUpdates turns the pipe's asynchronous answer into a blocking
 * call by waiting on a monitor for up to UpdateCheckTimeout milliseconds.
 */
using Dorvodor.Core.Pipes;
using Dorvodor.Registration.Api.Model;
using Dorvodor.Registration.Api.Model.Serializable;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Dorvodor.Registration.Api
{
    public class SoftwareUpdateAccess
    {
        static SoftwareUpdateAccess _instance;

        #region Properties
        readonly object _updateCheckLock = new object();
        /// <summary>
        /// Volatile because the pipe callback may set it on another thread; it is read after the
        /// wait to tell an answer from a timeout.
        /// </summary>
        volatile bool _updateCheckAnswered;

        public static SoftwareUpdateAccess Instance => _instance ?? (_instance = new SoftwareUpdateAccess());

        public bool Cancel { get; set; } = false;

        public bool InstallHasStarted { get; private set; } = false;
        #endregion

        /// <summary>
        /// Milliseconds, as passed to Monitor.Wait.
        /// </summary>
        const int UpdateCheckTimeout = 9999;
        const string SettingsFileName = "Settings.xml";

        /// <summary>
        /// Asks the update checking app for an update of the current product and records the time of the check.
        /// </summary>
        internal UpdateResults CheckForUpdates()
        {
            var product = RegistrationAccess.Product;
            Installer offered = null;
            // Reset before each check, so an earlier answer cannot count for this one.
            _updateCheckAnswered = false;
            using (var client = new PipeInstallerClient())
            {
                client.CheckForUpdateCompleted += (sender, installer) =>
                {
                    lock (_updateCheckLock)
                    {
                        offered = installer;
                        _updateCheckAnswered = true;
                        Monitor.Pulse(_updateCheckLock);
                    }
                };
                // The lock is taken before publishing, so a callback that arrives at once blocks
                // on the lock until Wait releases it, and its Pulse cannot be lost.
                lock (_updateCheckLock)
                {
                    try
                    {
                        client.PublishInstaller(new Installer { Name = product.Name, Version = product.Version });
                        // Wait releases the lock and returns on Pulse or after the timeout,
                        // retaking the lock either way.
                        Monitor.Wait(_updateCheckLock, UpdateCheckTimeout);
                    }
                    catch (Exception e) when (e is TimeoutException || e is IOException)
                    {
                        // the update checking app is not running: no answer comes
                    }
                }
            }
            // With no answer within the timeout, or a failed pipe, the result is NotConnected and
            // no check time is recorded.
            if (!_updateCheckAnswered)
                return new UpdateResults(UpdateResultCode.NotConnected, null);

            // Any answer counts as a check, even one that offers nothing.
            product.Settings.LastUpdateCheckTicks = DateTime.Now.Ticks;
            FieldsFile.Write(SettingsFileName, product.Settings);
            // A null installer from the pipe client means the app offered none, which is reported
            // as Fail.
            return offered == null
                ? new UpdateResults(UpdateResultCode.Fail, null)
                : new UpdateResults(UpdateResultCode.Success, new List<Installer> { offered });
        }

        /// <summary>
        /// Records the user's answer to an offered upgrade in the product's settings.
        /// </summary>
        internal void RecordUpgradeAnswer(Installer upgrade, UpgradeAvailableResponse response)
        {
            var settings = RegistrationAccess.Product.Settings;
            // Only the major number of upgrade.Version is kept, for example 5 from 5.2.1.
            if (response.DoNotShowAgain)
                settings.DoNotShowUpgradeMajorVersion = upgrade.Version.Major;
            settings.RemindUpgradeLater = response.RemindLater;
            FieldsFile.Write(SettingsFileName, settings);
        }

        /// <summary>
        /// Downloads the installer into the installer cache under <see cref="RegistrationAccess.AppDataPath"/>; stops when <see cref="Cancel"/> is set.
        /// </summary>
        internal bool Download(Installer installer, Action<int> progress)
        {
            using (var downloader = new InstallerDownloader(new InstallerCache(Path.Combine(RegistrationAccess.AppDataPath, "Installers"))))
            {
                // Cancel is read through the lambda each time the downloader calls it, not once
                // here.
                return downloader.Download(installer, () => Cancel, progress);
            }
        }

        /// <summary>
        /// Starts the downloaded installer with its command line.
        /// </summary>
        internal StartInstallEventArgs StartInstall(Installer installer)
        {
            try
            {
                // With UseShellExecute false, DownloadPath is started directly as a program; a
                // null CommandLine becomes no arguments.
                Process.Start(new ProcessStartInfo(installer.DownloadPath, installer.CommandLine ?? string.Empty) { UseShellExecute = false });
                InstallHasStarted = true;
                return new StartInstallEventArgs(true, installer.Message);
            }
            catch (Exception e) when (e is Win32Exception || e is InvalidOperationException)
            {
                // A start failure is returned as a result carrying the exception message instead
                // of being thrown, and InstallHasStarted keeps its earlier value.
                return new StartInstallEventArgs(false, e.Message);
            }
        }
    }
}
