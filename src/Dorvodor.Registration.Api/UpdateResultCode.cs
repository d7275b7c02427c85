/*
 * Outcome codes for an update attempt; Success is zero, the default value.
 */
namespace Dorvodor.Registration.Api
{
	public enum UpdateResultCode
	{
		Success = 0,
		NotConnected = 1,
		Fail = 2
	}
}
