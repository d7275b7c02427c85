namespace Dorvodor.Registration.Api
{
    public class UpgradeAvailableResponse
    {
        public bool DoNotShowAgain { get; private set; } = false;

        public bool RemindLater { get; private set; } = false;
    }
}
