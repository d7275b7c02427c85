// The example: calls Dorvodor.Registration.Api the way an application would (see README.md).
// Usage: Example <app id> <version> <product key> <activation code>
using Dorvodor.Registration.Api;
using System;
using System.Threading;

static class Program
{
    static int Main(string[] args)
    {
        // The first two arguments are parsed before anything else; a non-numeric app id or a
        // malformed version throws here, outside the try below, and fewer arguments throw
        // IndexOutOfRangeException where each index is first read.
        RegistrationAccess.Initialize(int.Parse(args[0]), Version.Parse(args[1]));
        // The handlers are attached before any call below so that events raised by those calls get
        // printed; the RegisteredCompleted and DeactivatedCompleted handlers read the static
        // result properties at the moment the event fires, not their event arguments.
        RegistrationAccess.ConnectedCompleted += (sender, e) => Console.WriteLine("event ConnectedCompleted");
        RegistrationAccess.RegisteredCompleted += (sender, e) => Console.WriteLine($"event RegisteredCompleted: {RegistrationAccess.RegistrationResultProperty}");
        RegistrationAccess.ValidatedCompleted += (sender, e) => Console.WriteLine($"event ValidatedCompleted: {e.Status}");
        RegistrationAccess.DeactivatedCompleted += (sender, e) => Console.WriteLine($"event DeactivatedCompleted: DeactivationResult {RegistrationAccess.DeactivationResult}");
        // Only this first query is guarded: if it throws, its message is printed and the exit code
        // is 1, while exceptions from every later call escape Main.
        try
        {
            Console.WriteLine($"ConfirmRegistrationValid: {RegistrationAccess.ConfirmRegistrationValid()}");
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
            return 1;
        }

        var product = RegistrationAccess.Product;
        Console.WriteLine($"Product: {product.Name} {product.Version}, app id {product.Id}");
        Console.WriteLine($"ToolId: {RegistrationAccess.ToolId}");
        Console.WriteLine($"AppDataPath: {RegistrationAccess.AppDataPath}");
        Console.WriteLine($"ProductKeyLength: {RegistrationAccess.ProductKeyLength}");
        Console.WriteLine($"RegistrationWebsite: {RegistrationAccess.RegistrationWebsite}");
        Console.WriteLine($"RecoverUsername: {RegistrationAccess.RecoverUsername}");
        Console.WriteLine($"RecoverPassword: {RegistrationAccess.RecoverPassword}");
        Console.WriteLine($"CreateAccount: {RegistrationAccess.CreateAccount}");
        Console.WriteLine($"RunningOnVM: {RegistrationAccess.RunningOnVM}");
        Console.WriteLine($"ClientChallengCode: {RegistrationAccess.ClientChallengCode}");
        Console.WriteLine($"ClockErrorAtStartup: {RegistrationAccess.ClockErrorAtStartup}");
        Console.WriteLine($"LicenseExpired: {RegistrationAccess.LicenseExpired}");

        // The key is set before RegisterProduct and the activation-code checks, which then run one
        // after another in this order.
        product.Key = args[2];
        Console.WriteLine($"Product key set: {product.ProductKeyFormatted}");
        RegistrationAccess.RegisterProduct();
        Console.WriteLine($"RegisterProduct: {RegistrationAccess.RegistrationResultProperty}");
        Console.WriteLine($"IsActivationCodeValid: {RegistrationAccess.IsActivationCodeValid(args[3])}");
        Console.WriteLine($"ValidateActivationCode: {RegistrationAccess.ValidateActivationCode()}");
        Console.WriteLine($"ValidateActivationCodeAgainstToolId: {RegistrationAccess.ValidateActivationCodeAgainstToolId()}");
        // Nothing here waits for this call; its outcome shows only through the ValidatedCompleted
        // handler attached above.
        RegistrationAccess.ValidateRegistrationAsync();
        RegistrationAccess.RenewActivationCode();
        // A null status is printed as none.
        Console.WriteLine($"RenewActivationCode: LicenseActivationStatus {RegistrationAccess.LicenseActivationStatus?.ToString() ?? "none"}");
        Console.WriteLine($"ReleaseSoftwareLicense: {RegistrationAccess.ReleaseSoftwareLicense()}");
        RegistrationAccess.DeactivateSoftwareLicense();
        Console.WriteLine($"AttemptToClearClockTamper: {RegistrationAccess.AttemptToClearClockTamper()}");

        var view = new ConsoleUpdateView();
        // The presenter is created and not kept; the update flow is driven only through the view's
        // events.
        new SoftwareUpdatePresenter(view);
        view.StartUpdate();
        // Blocks with no timeout until UpdateControls with nothing offered, InformDownloadFailed
        // or InformInstallStarted sets Finished, so Main hangs if none of them is ever called.
        view.Finished.Wait();
        // Runs only after the update flow ends; an exception earlier on skips it.
        RegistrationAccess.Cleanup();
        return 0;
    }
}

/// <summary>
/// A view for the update presenter that prints every call it receives.
/// </summary>
class ConsoleUpdateView : ISoftwareUpdateView
{
    /// <summary>
    /// Set by the three calls that end the update flow and never reset, so one view serves a single
    /// run.
    /// </summary>
    public readonly ManualResetEventSlim Finished = new ManualResetEventSlim();

    public event EventHandler DisconnectEventsEvent;
    public event EventHandler CancelEvent;
    public event EventHandler StartUpdateEvent;
    public event EventHandler Closed;

    /// <summary>
    /// With no subscriber the invoke does nothing and Finished is never set.
    /// </summary>
    public void StartUpdate() => StartUpdateEvent?.Invoke(this, EventArgs.Empty);

    static void Say(string call) => Console.WriteLine($"view: {call}");

    public void ShowView() => Say(nameof(ShowView));
    public void ShowUpdateAction() => Say(nameof(ShowUpdateAction));
    public void ShowDownload() => Say(nameof(ShowDownload));
    public void InformCheckingForUpdate() => Say(nameof(InformCheckingForUpdate));
    public void InformCheckingForUpgrade() => Say(nameof(InformCheckingForUpgrade));
    public void InformConnecting() => Say(nameof(InformConnecting));
    public void PromptToInstallUpdates() => Say(nameof(PromptToInstallUpdates));
    public void UpdateProgress(int progress) => Say($"{nameof(UpdateProgress)} {progress}");
    public void InformDownloadComplete() => Say(nameof(InformDownloadComplete));
    public void UpdateButtons(ButtonConfig buttonConfig) => Say($"{nameof(UpdateButtons)} {buttonConfig}");

    public void UpdateControls(UpdateResults updateResults)
    {
        // An upgrade is preferred when both are offered; with Upgrade null and Update set, the
        // update is shown. Only when neither is present does the flow count as finished.
        var offered = updateResults.Upgrade ?? updateResults.Update;
        Say($"{nameof(UpdateControls)} {updateResults.ResultCode}, offered: {(offered == null ? "nothing" : offered.Name + " " + offered.Version)}");
        if (offered == null) Finished.Set();
    }

    /// <summary>
    /// Expects result.Upgrade to be non-null, reading its name and version without a check; the
    /// same response, with both flags false, is returned on every call.
    /// </summary>
    public UpgradeAvailableResponse InformUpgradeResult(UpdateResults result, bool forced)
    {
        Say($"{nameof(InformUpgradeResult)} {result.Upgrade.Name} {result.Upgrade.Version}: answering install it now");
        return new UpgradeAvailableResponse(false, false);
    }

    public void InformDownloadFailed()
    {
        Say(nameof(InformDownloadFailed));
        // A failed download ends the wait in Main.
        Finished.Set();
    }

    public void InformInstallStarted(bool startedSuccessfully, string message)
    {
        Say($"{nameof(InformInstallStarted)} {startedSuccessfully}, {message}");
        // Ends the wait whether or not the install started.
        Finished.Set();
    }

    public void CloseView()
    {
        Say(nameof(CloseView));
        // Raises Closed but does not set Finished, so closing alone does not release Main.
        Closed?.Invoke(this, EventArgs.Empty);
    }
}
