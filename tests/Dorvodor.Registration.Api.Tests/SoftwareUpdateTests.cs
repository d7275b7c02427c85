/*
 * Tests drive a software update presenter from start to finish through a fake view that records
 * what the presenter tells it. Each update test makes a new app id at a given version and a
 * temporary folder holding one installer. RunUpdate then serves that folder from a host and raises
 * the view's start event. The test waits on the view's Finished signal, which the view sets on
 * whichever call ends the run for that case. Assertions then read the recorded call names, the
 * last results, the progress and the saved settings file.
 */
using Dorvodor.Registration.Api.Model.Serializable;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xunit;

namespace Dorvodor.Registration.Api.Tests
{
    public class SoftwareUpdateTests
    {
        /// <summary>
        /// Every wait in these tests is capped at this span, and a wait that times out fails its
        /// Assert.True.
        /// </summary>
        static readonly TimeSpan Patience = TimeSpan.FromSeconds(30);

        /// <summary>
        /// The tests pair a file name such as SampleProduct-2.0.0.sh with an expected version of
        /// 2.0.0, for the product name that InitializeNewApp writes.
        /// </summary>
        static string InstallersFolder(string fileName, string content)
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(folder, fileName), content);
            return folder;
        }

        /// <summary>
        /// The presenter is not stored; the test reaches it only through the view's events. The
        /// host is disposed only after Finished is set or the wait times out, so it stays up for
        /// the whole run.
        /// </summary>
        static TestUpdateView RunUpdate(string installersFolder, TestUpdateView view)
        {
            new SoftwareUpdatePresenter(view);
            using (TestSupport.StartHost(installersFolder))
            {
                view.Start();
                Assert.True(view.Finished.Wait(Patience));
            }
            return view;
        }

        [Fact]
        public void AnUpgradeIsFoundDownloadedAndItsInstallerStarted()
        {
            // The app is at 1.0.0 and the installer is 2.0.0, a new major version. The time before
            // the run is the lower bound for LastUpdateCheckTicks later on.
            var appId = TestSupport.InitializeNewApp("1.0.0");
            var before = DateTime.Now;
            var installers = InstallersFolder("SampleProduct-2.0.0.sh", "#!/bin/sh\necho ran > \"$0.trace\"\n");

            var view = RunUpdate(installers, new TestUpdateView());

            var upgrade = view.Results.Upgrade;
            Assert.Equal(UpdateResultCode.Success, view.Results.ResultCode);
            Assert.Equal(new Version(2, 0, 0), upgrade.Version);
            Assert.True(upgrade.AvailableOnMyServer);
            Assert.Contains("InformUpgradeResult", view.Calls);
            Assert.Equal(100, view.Progress);
            Assert.Contains("InformDownloadComplete", view.Calls);
            Assert.True(view.InstallStarted);
            Assert.True(SoftwareUpdateAccess.Instance.InstallHasStarted);
            // The installer runs on its own, so the trace file is polled for rather than checked
            // once.
            Assert.True(SpinWait.SpinUntil(() => File.Exists(upgrade.DownloadPath + ".trace"), Patience));
            Assert.InRange(new DateTime(TestSupport.Read<FieldsSettings>(appId, "Settings.xml").LastUpdateCheckTicks), before, DateTime.Now);
            Assert.True(RegistrationAccess.Product.RecentlyCheckedForUpdates);
        }

        [Fact]
        public void ADeclinedUpgradeIsRecordedAndNotDownloaded()
        {
            var appId = TestSupport.InitializeNewApp("1.0.0");
            var installers = InstallersFolder("SampleProduct-2.0.0.sh", "#!/bin/sh\n");

            // Both answer flags are set, so InformUpgradeResult sets Finished at once and nothing
            // is downloaded.
            var view = RunUpdate(installers, new TestUpdateView { UpgradeAnswer = new UpgradeAvailableResponse(true, true) });

            // nothing tells the view when the answer is saved: wait for the settings file to hold it
            FieldsSettings settings = null;
            // A read that throws IOException counts as not saved yet, and the poll tries again.
            Assert.True(SpinWait.SpinUntil(() =>
            {
                try { settings = TestSupport.Read<FieldsSettings>(appId, "Settings.xml"); }
                catch (IOException) { return false; }
                return settings.RemindUpgradeLater;
            }, Patience));
            // The saved value is the major part of the declined 2.0.0.
            Assert.Equal(2, settings.DoNotShowUpgradeMajorVersion);
            Assert.DoesNotContain("ShowDownload", view.Calls);
        }

        [Fact]
        public void NothingNewerStartsNoDownload()
        {
            // The installed version equals the installer's version, so no update is offered and
            // the result is Fail.
            TestSupport.InitializeNewApp("2.0.0");
            var installers = InstallersFolder("SampleProduct-2.0.0.sh", "#!/bin/sh\n");

            var view = RunUpdate(installers, new TestUpdateView());

            Assert.Equal(UpdateResultCode.Fail, view.Results.ResultCode);
            Assert.Null(view.Results.Update);
            Assert.DoesNotContain("ShowDownload", view.Calls);
        }

        [Fact]
        public void WithoutTheUpdateCheckingAppTheResultsSayNotConnected()
        {
            // No host is started, so the check can't connect, and UpdateControls gets results with
            // neither an update nor an upgrade.
            TestSupport.InitializeNewApp();
            var view = new TestUpdateView();
            new SoftwareUpdatePresenter(view);

            view.Start();

            Assert.True(view.Finished.Wait(Patience));
            Assert.Equal(UpdateResultCode.NotConnected, view.Results.ResultCode);
        }

        [Fact]
        public void CancelDuringTheDownloadEndsInDownloadFailedAndNoInstall()
        {
            TestSupport.InitializeNewApp("1.0.0");
            // The installer is 4 MiB (4 * 1024 * 1024 bytes), so the first progress report comes
            // before 100. Going from 1.0.0 to 1.5.0 is expected under Results.Update.
            var installers = InstallersFolder("SampleProduct-1.5.0.sh", new string('#', 4 * 1024 * 1024));

            var view = RunUpdate(installers, new TestUpdateView { CancelOnProgress = true });

            Assert.NotNull(view.Results.Update);
            Assert.Contains("InformDownloadFailed", view.Calls);
            Assert.True(view.Progress < 100);
            Assert.DoesNotContain("InformInstallStarted", view.Calls);
        }

        [Fact]
        public void CancelWithNothingRunningClosesTheViewAndThePresenterLeavesIt()
        {
            // There is no app, no host and no update running; only the cancel event is raised.
            var view = new TestUpdateView();
            new SoftwareUpdatePresenter(view);

            view.Cancel();

            Assert.Contains("CloseView", view.Calls);
            // Closing the view must leave no handler on any of its four events.
            Assert.False(view.HasSubscribers);
        }
    }

    /// <summary>
    /// A caller's view that records what the presenter tells it; it closes itself when told to.
    /// </summary>
    class TestUpdateView : ISoftwareUpdateView
    {
        /// <summary>
        /// Record locks this list, because the presenter may call the view from more than one
        /// thread.
        /// </summary>
        public readonly List<string> Calls = new List<string>();
        public readonly ManualResetEventSlim Finished = new ManualResetEventSlim();
        /// <summary>
        /// Neither flag is set by default, so an offered upgrade goes on to download.
        /// </summary>
        public UpgradeAvailableResponse UpgradeAnswer = new UpgradeAvailableResponse(false, false);
        public bool CancelOnProgress;
        public UpdateResults Results;
        public int Progress;
        public bool InstallStarted;

        public event EventHandler DisconnectEventsEvent;
        public event EventHandler CancelEvent;
        public event EventHandler StartUpdateEvent;
        public event EventHandler Closed;

        public bool HasSubscribers => DisconnectEventsEvent != null || CancelEvent != null || StartUpdateEvent != null || Closed != null;

        public void Start() => StartUpdateEvent?.Invoke(this, EventArgs.Empty);
        public void Cancel() => CancelEvent?.Invoke(this, EventArgs.Empty);

        void Record(string call)
        {
            lock (Calls) Calls.Add(call);
        }

        public void ShowView() => Record(nameof(ShowView));
        public void ShowUpdateAction() => Record(nameof(ShowUpdateAction));
        public void ShowDownload() => Record(nameof(ShowDownload));
        public void InformCheckingForUpdate() => Record(nameof(InformCheckingForUpdate));
        public void InformCheckingForUpgrade() => Record(nameof(InformCheckingForUpgrade));
        public void InformConnecting() => Record(nameof(InformConnecting));
        public void PromptToInstallUpdates() => Record(nameof(PromptToInstallUpdates));
        public void InformDownloadComplete() => Record(nameof(InformDownloadComplete));
        public void UpdateButtons(ButtonConfig buttonConfig) => Record(nameof(UpdateButtons));

        /// <summary>
        /// Only results with neither an update nor an upgrade end the run here, as when the check
        /// fails or finds nothing.
        /// </summary>
        public void UpdateControls(UpdateResults updateResults)
        {
            Record(nameof(UpdateControls));
            Results = updateResults;
            if (updateResults.Update == null && updateResults.Upgrade == null) Finished.Set();
        }

        public UpgradeAvailableResponse InformUpgradeResult(UpdateResults result, bool forced)
        {
            Record(nameof(InformUpgradeResult));
            if (UpgradeAnswer.DoNotShowAgain || UpgradeAnswer.RemindLater) Finished.Set();
            return UpgradeAnswer;
        }

        public void UpdateProgress(int progress)
        {
            // Progress is kept as a field and is not added to Calls.
            Progress = progress;
            // The cancel event is raised from inside the presenter's own progress callback.
            if (CancelOnProgress) Cancel();
        }

        public void InformDownloadFailed()
        {
            Record(nameof(InformDownloadFailed));
            Finished.Set();
        }

        public void InformInstallStarted(bool startedSuccessfully, string message)
        {
            Record(nameof(InformInstallStarted));
            InstallStarted = startedSuccessfully;
            Finished.Set();
        }

        public void CloseView()
        {
            Record(nameof(CloseView));
            // Raising Closed lets the presenter drop its handlers, which HasSubscribers then
            // shows.
            Closed?.Invoke(this, EventArgs.Empty);
        }
    }
}
