/*
 * Named locations with fixed integer values; None is zero, so it is the default.
 */
namespace Dorvodor.Registration.Api
{
	public enum Location
	{
		None = 0,
		Server = 1,
		Disk = 2,
		Component = 3
	}
}
