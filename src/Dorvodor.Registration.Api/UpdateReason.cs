namespace Dorvodor.Registration.Api
{
    public enum UpdateReason
    {
        None = 0,
        Update = 1,
        Upgrade = 2
    }
}
