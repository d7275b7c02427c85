/*
 * Lists activation states with fixed integer values; Valid is zero.
 */
namespace Dorvodor.Registration.Api
{
	public enum ActivationStatus
	{
		Valid = 0,
		NotValid = 1,
		WarningCheckin = 2,
		WarningSubscription = 3,
		Expired = 4
	}
}
