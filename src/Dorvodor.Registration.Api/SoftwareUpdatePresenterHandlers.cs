/*
 * Runs one software update in response to the view's events. OnStartUpdate hands RunUpdate to a
 * pool thread, which checks for updates, may ask about an upgrade, then downloads and starts the
 * chosen installer, passing every view call through Report. The updateInProgress and
 * cancelRequested flags are shared between that thread and the event handlers. OnCancel therefore
 * either sets the access object's Cancel flag while a run is going or closes the view when none
 * is.
 */
using System;
using System.Threading.Tasks;

namespace Dorvodor.Registration.Api
{
	public partial class SoftwareUpdatePresenter
	{
		private void OnStartUpdate(object sender, EventArgs e)
		{
			// A start that arrives during a run is ignored. The flag is cleared only in the
			// finally block, so a run that throws still allows a later start.
			if (this.updateInProgress)
			{
				return;
			}
			this.updateInProgress = true;
			this.cancelRequested = false;
			// Resets the shared cancel flag that a cancel during an earlier run left set.
			SoftwareUpdateAccess.Instance.Cancel = false;
			Task.Run(() =>
			{
				try
				{
					this.RunUpdate();
				}
				finally
				{
					this.updateInProgress = false;
				}
			});
		}

		/// <summary>
		/// Checks for an update, asks about an offered upgrade, downloads the installer chosen and starts it.
		/// </summary>
		private void RunUpdate()
		{
			SoftwareUpdateAccess access = SoftwareUpdateAccess.Instance;
			this.Report(() => this.view.InformCheckingForUpdate());
			UpdateResults results = access.CheckForUpdates();
			this.Report(() => this.view.UpdateControls(results));

			var installer = results.Update;
			if (results.Upgrade != null)
			{
				UpgradeAvailableResponse response = null;
				// Report runs the lambda before it returns, either by a direct call or through
				// Send, so response is already assigned when the next line reads it.
				this.Report(() => response = this.view.InformUpgradeResult(results, false));
				access.RecordUpgradeAnswer(results.Upgrade, response);
				// The choice moves from the update to the upgrade only when the answer neither
				// hides the offer nor asks for a reminder.
				if (!response.DoNotShowAgain && !response.RemindLater)
				{
					installer = results.Upgrade;
				}
			}
			// Cancellation is checked here, before the download starts. After this point only the
			// access object's Cancel flag can stop the run.
			if (installer == null || this.cancelRequested)
			{
				return;
			}

			this.Report(() => this.view.ShowDownload());
			if (!access.Download(installer, progress => this.Report(() => this.view.UpdateProgress(progress))))
			{
				this.Report(() => this.view.InformDownloadFailed());
				return;
			}
			this.Report(() => this.view.InformDownloadComplete());

			StartInstallEventArgs started = access.StartInstall(installer);
			this.Report(() => this.view.InformInstallStarted(started.StartedSuccessfully, started.Message));
		}

		/// <summary>
		/// Reports to the view through its synchronization context when there is one.
		/// </summary>
		private void Report(Action report)
		{
			if (this.synchronizationContext == null)
			{
				report();
			}
			else
			{
				// Send waits until the context has run the call, so view updates keep their order
				// and run on the view's thread.
				this.synchronizationContext.Send(_ => report(), null);
			}
		}

		private void OnCancel(object sender, EventArgs e)
		{
			this.cancelRequested = true;
			if (this.updateInProgress)
			{
				SoftwareUpdateAccess.Instance.Cancel = true;
			}
			else
			{
				// With no run going there is nothing to stop, so cancelling closes the view.
				this.view.CloseView();
			}
		}

		private void OnClosed(object sender, EventArgs e)
		{
			this.OnDisconnectEvents(sender, e);
		}

		private void OnDisconnectEvents(object sender, EventArgs e)
		{
			this.view.DisconnectEventsEvent -= this.OnDisconnectEvents;
			this.view.CancelEvent -= this.OnCancel;
			this.view.StartUpdateEvent -= this.OnStartUpdate;
			this.view.Closed -= this.OnClosed;
		}
	}
}
