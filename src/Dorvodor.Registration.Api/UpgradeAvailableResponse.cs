/*
 * Holds the user's two choices about an offered upgrade, both set once by the constructor.
 */
namespace Dorvodor.Registration.Api
{
    public class UpgradeAvailableResponse
    {
        public UpgradeAvailableResponse(bool doNotShowAgain, bool remindLater)
        {
            DoNotShowAgain = doNotShowAgain;
            RemindLater = remindLater;
        }

        public bool DoNotShowAgain { get; private set; } = false;

        public bool RemindLater { get; private set; } = false;
    }
}
