/*
 * Button layouts passed to UpdateButtons, with None at zero.
 */
namespace Dorvodor.Registration.Api
{
	public enum ButtonConfig
	{
		None = 0,
		YesNo = 1,
		OK = 2,
		Cancel = 3
	}
}
