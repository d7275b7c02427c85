/*
 * Connects an update view to handler methods. Construction stores the view, captures the current
 * synchronization context and subscribes to all four view events; the cancel and in-progress flags
 * start false.
 */
using System.Threading;

namespace Dorvodor.Registration.Api
{
	public partial class SoftwareUpdatePresenter
	{
		public SoftwareUpdatePresenter(ISoftwareUpdateView view)
		{
			this.view = view;
			// This is null when the constructing thread has no context installed.
			this.synchronizationContext = SynchronizationContext.Current;
			this.cancelRequested = false;
			this.updateInProgress = false;
			this.view.DisconnectEventsEvent += this.OnDisconnectEvents;
			this.view.CancelEvent += this.OnCancel;
			this.view.StartUpdateEvent += this.OnStartUpdate;
			this.view.Closed += this.OnClosed;
		}

		private readonly ISoftwareUpdateView view;

		private readonly SynchronizationContext synchronizationContext;

		private bool cancelRequested;

		private bool updateInProgress;
	}
}
