/*
 * Defines the update dialog's view contract. The view raises four events, and
 * SoftwareUpdatePresenter subscribes to all of them in its constructor. The remaining methods show
 * each stage of connecting, checking, downloading and installing.
 */
using System;

namespace Dorvodor.Registration.Api
{
	public interface ISoftwareUpdateView
	{
		event EventHandler DisconnectEventsEvent;

		event EventHandler CancelEvent;

		event EventHandler StartUpdateEvent;

		event EventHandler Closed;

		void ShowView();

		void ShowUpdateAction();

		void ShowDownload();

		void InformDownloadFailed();

		void InformInstallStarted(bool startedSuccessfully, string message);

		void InformCheckingForUpdate();

		void InformCheckingForUpgrade();

		/// <summary>
		/// The only member that returns a value, handing back an UpgradeAvailableResponse after the
		/// result is shown.
		/// </summary>
		UpgradeAvailableResponse InformUpgradeResult(UpdateResults result, bool forced);

		void InformConnecting();

		void UpdateControls(UpdateResults updateResults);

		void CloseView();

		void PromptToInstallUpdates();

		void UpdateProgress(int progress);

		void InformDownloadComplete();

		void UpdateButtons(ButtonConfig buttonConfig);
	}
}
