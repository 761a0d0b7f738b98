/*
 * A popup whose open and close just activate or deactivate its own game object.
 */
using UnityEngine;

public class DriverNoticePopup : PopupUtil
{
    public override void closePopup()
    {
        gameObject.SetActive(false);
    }

    public override void openPopup()
    {
        this.gameObject.SetActive(true);
    }
}
