/*
 * Lists the modes a share dialog can be requested in.
 */
namespace NativeDialogModes
{
	public enum ShareDialogMode
	{
		AUTOMATIC,
		NATIVE,
		WEB,
		FEED
	}
}
