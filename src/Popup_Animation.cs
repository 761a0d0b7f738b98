/// <summary>
/// Popup indexes passed to playnowscript.OpenPopup_safely.
/// </summary>
public static class Popup_Animation
{
	public const int SETTING_POPUP = Parameters.SETTING_POPUP;
}
