/*
 * Numbers the two kinds of offered change: Update is 1, Upgrade 2.
 */
namespace Dorvodor.Registration.Api
{
    public enum UpdateReason
    {
        Update = 1,
        Upgrade = 2
    }
}
